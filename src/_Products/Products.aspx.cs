using System;
using System.Data;
using System.Configuration;
using System.Collections;
using Bralafen.DAL;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using SubSonic;

public partial class _Products_Products : System.Web.UI.Page
{
    private void BindList()
    {
        if ((Request.QueryString["CategoryID"] != null) || (Request.QueryString["HighCategoryID"] != null))
        {
            Query q = new Query(StockItem.Schema);
            if (Request.QueryString["CategoryID"] != null)
                q.AddWhere("LowCategoryId", Request.QueryString["CategoryID"]);
            if(Request.QueryString["HighCategoryID"] != null)
                q.AddWhere("HighCategoryId", Request.QueryString["HighCategoryID"]);

            // A missing session value converts to false, so only Page_Load's first-request flag
            // marks a freshly chosen category.
            bool first = System.Convert.ToBoolean(Session["first"]);

            q.AND("PublishItem", true);
            q.ORDER_BY("Name", "asc");

            StockItemController items = new StockItemController();
            StockItemCollection Coll = items.FetchByQuery(q);
            DataTable prods = Coll.ToDataTable();
            PagedDataSource pds = new PagedDataSource();


            pds.AllowPaging = true;
            pds.DataSource = prods.DefaultView;

            // With no matching published items, paging is skipped and the navigation links are
            // hidden.
            if (pds.Count != 0)
            {

                pds.PageSize = 6; //set this to the number of things you want displayed on the page at a time.
                //Making the element current page go back to 1 when a different category has been selected,
                //or when another page of the session left an index outside this list's pages
                if (Session["currentPage"] == null || first || (int)Session["currentPage"] < 0 || (int)Session["currentPage"] >= pds.PageCount)
                    Session["currentPage"] = 0;

                // The page index lives in the session, so it carries across postbacks and the
                // previous and next handlers.
                pds.CurrentPageIndex = (int)Session["currentPage"];

                rptProducts.DataSource = pds;
                rptProducts.DataBind();

                // Disabling the links at the ends keeps the stored page index within 0 to
                // PageCount - 1.
                lbNext.Enabled = !pds.IsLastPage;
                lbPrev.Enabled = !pds.IsFirstPage;

                // Shown one-based, so index 0 of 3 pages reads "Page 1 of 3".
                int displayPage = pds.CurrentPageIndex + 1;
                lblPage.Text = "Page " + displayPage + " of " + pds.PageCount;
                Session["first"] = false;
            }
            else
            {
                lbNext.Visible = false;
                lbPrev.Visible = false;
                lblPage.Text = "No records returned";
            }
        }
    }

    protected void lbPrev_Click(object sender, EventArgs e)
    {
        // Assumes BindList has already stored currentPage; the link is disabled on the first page,
        // so the index does not go below zero.
        Session["currentPage"] = (int)Session["currentPage"] - 1;
        BindList();
    }
    protected void lbNext_Click(object sender, EventArgs e)
    {
        Session["currentPage"] = (int)Session["currentPage"] + 1;
        BindList();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["first"] == null)
                Session["first"] = false;
            // Marks a fresh, non-postback request so BindList treats the listing as newly opened.
            Session["first"] = true;
            BindList();
        }
    }

    protected void imgbtnPhoto_Click(object sender, EventArgs e)
    {

    }
    protected void btnButton_Click(object sender, DataListCommandEventArgs e)
    {
        if (e.CommandName == "addToCart")
        {
            // Getting the id of the selected item. Need to convert string to an int
            string sId = e.CommandArgument.ToString();
            int Id = int.Parse(sId);

            StockItem prod = new StockItem(Id);
            decimal RealPrice;
            //This is to handle discounted items.
            if (prod.SpecialPrice != null && prod.SpecialPrice > 0 && prod.SpecialStart <= DateTime.Today && prod.SpecialEnd >= DateTime.Today)
                RealPrice = System.Convert.ToDecimal(prod.SpecialPrice);
            else
                RealPrice = prod.SellingPricePerUnit;  //this gets the actual selling price for the stock item

            //make a string 
            string newItem = e.CommandArgument.ToString();
            // Builds the cart entry "id|I|1": one unit of this stock item, in the format the loop
            // below splits on '|'.
            newItem = newItem + "|I" + "|" + 1;

            ArrayList sC;
            sC = (ArrayList)Session["ShoppingCart"];

            //Handle the first time item. Arraylist is empty
            if (Session["ShoppingCart"] == null)
            {
                // Update the total cost            
                if (Session["total"] == null)
                    Session["total"] = new decimal(0.00);

                // The running total adds the price as it is at the moment of adding, so later
                // price or special changes do not alter it.
                Session["total"] = (decimal)Session["total"] + RealPrice;  //keep a running total for the cart
                // The master page must be page_Internet for this cast to succeed; it refreshes the
                // displayed cart total.
                page_Internet m_page = (page_Internet)this.Master;
                m_page.UpdateTotal();

                ArrayList newCart = new ArrayList();
                newCart.Add(newItem);
                Session["ShoppingCart"] = newCart;
            }

            //Handle if the arrayslist isn't empry
            else
            {
                // Set to true when the item is already in the cart, in which case neither the cart
                // nor the total changes.
                bool newLine = false;

                // Check to see if the item already exists in the cart.
                //This whole section deals with making sure you can't put the same stock item into the shopping cart twice
                // Check in the arrayList
                foreach (string s in sC)
                {
                    // Each cart entry has the form "id|I|quantity", for example "42|I|1", so
                    // bits[0] is the item id and bits[1] is the kind marker.
                    string[] bits = s.Split('|');
                    // Only entries marked "I" are compared, so an entry with another marker and
                    // the same id does not block adding this item.
                    if (bits[1] == "I")
                    {
                        if (bits[0] == sId)
                            newLine = true;
                    }
                }

                //If the item is already in the shopping cart and you try add the same item again, nothing will happen.
                if (newLine == false)
                {
                    //  Update the total
                    if (Session["total"] == null)
                        Session["total"] = new decimal(0.00);

                    Session["total"] = (decimal)Session["total"] + RealPrice;
                    page_Internet m_page = (page_Internet)this.Master;
                    m_page.UpdateTotal();

                    sC.Add(newItem);
                    Session["ShoppingCart"] = sC;
                }

            }
        }

        //This is to handle the stock item's image that takes you the the individual product's page
        else if (e.CommandName == "photoClick")
        {
            string iId = e.CommandArgument.ToString();
            // CommandArgument carries the item id, passed to the detail page as ID.
            Response.Redirect("~/_Products/Product.aspx?ID=" + iId);
        }

        //This is to handle clicking the More Info button in each stock item's block.
        else if (e.CommandName == "MoreInfo")
        {
            string iId = e.CommandArgument.ToString();
            Response.Redirect("~/_Products/Product.aspx?ID=" + iId);
        }
    }


    protected void rptProducts_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        //this is to bind the literals to the aspx page from a stock item's point of view.
        Literal litItemId = e.Item.FindControl("litItemId") as Literal;
        Literal litName = e.Item.FindControl("litName") as Literal;
        Literal LitPrice = e.Item.FindControl("LitPrice") as Literal;
        Literal LitSpecialPrice = e.Item.FindControl("LitSpecialPrice") as Literal;
        Literal Literal1 = e.Item.FindControl("Literal1") as Literal;
        Literal litDescription = e.Item.FindControl("litDescription") as Literal;
        HyperLink hyperlink = e.Item.FindControl("hyperlinkProduct") as HyperLink;

        // The literal holds the item id bound from the template before it is replaced with the
        // loaded item's values.
        string iId = litItemId.Text;

        //query to get the stock item in example for the aspx page.
        StockItem prod = new StockItem(iId);
        PhotoCollection photoLink = new PhotoCollection().Where("ItemId", iId).Load();

        litItemId.Text = prod.ItemId.ToString();

        litName.Text = prod.Name.ToString();

        //for the first few words of a description
        if (litDescription.Text != null && litDescription.Text != "")
        {
            // Cuts the description to its first 20 characters; shorter text is kept whole, and
            // "..." is always added.
            if (litDescription.Text.Length > 20)
            {
                litDescription.Text = litDescription.Text.Remove(20);
            }
            litDescription.Text = litDescription.Text + "...";
            hyperlink.Visible = true;
        }
        //this makes sure to check if the special prices for items is true or not. if so it makes it visible and that takes also following in account of the special start and end dates
        //which the other checks were for.
        if (prod.SpecialPrice != null && prod.SpecialPrice > 0 && prod.SpecialStart <= DateTime.Today && prod.SpecialEnd >= DateTime.Today)
        {
            LitSpecialPrice.Text = "R " + prod.SpecialPrice.ToString();
            LitSpecialPrice.Visible = true;
            Literal1.Visible = true;
        }
            
        LitPrice.Text = "R " + prod.SellingPricePerUnit.ToString();

        //This binds the image to the DataListItem
        foreach (Bralafen.DAL.Photo photo in photoLink)
        {
            // The physical path is built as uploadRoot + ItemId + "\" + Filename, then the
            // Connect1 text is replaced by Connect2 before the file check.
            string rootpath = ConfigurationSettings.AppSettings["uploadRoot"];
            rootpath = rootpath + photo.ItemId + @"\";
           
            //now find the path
            string uploadpath = Server.MapPath(rootpath);
            uploadpath += photo.Filename;

            string Connect1 = System.Configuration.ConfigurationSettings.AppSettings["Connect1"];
            string Connect2 = System.Configuration.ConfigurationSettings.AppSettings["Connect2"];

            uploadpath = uploadpath.Replace(Connect1, Connect2);

            ImageButton imgbtnPhoto = e.Item.FindControl("imgbtnPhoto") as ImageButton;

            // The image URL is set only when the file exists on disk, so a missing file leaves the
            // button's default image.
            if (System.IO.File.Exists(uploadpath))
            {
                //get the image Path from photo
                imgbtnPhoto.ImageUrl = GetRealPath(photo.Path);
                System.Drawing.Image image = System.Drawing.Image.FromFile(uploadpath);
                image.Dispose();
            }
            // Only the first photo of the item is used.
            break;
        }
    }
    string GetRealPath(string uploadPath)
    {
        string uploadRoot = ConfigurationSettings.AppSettings["uploadRoot"];
        string uploadURL = ConfigurationSettings.AppSettings["uploadURL"];
        return uploadPath.Replace(uploadRoot, uploadURL);
    }
}
