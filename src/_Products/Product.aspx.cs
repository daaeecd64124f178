/*
 * Shows the stock item named by the ID query string, pages through the other published items of
 * its low category, and keeps a shopping cart in session state. Page_Load binds the product
 * repeater, resets Session["currentPage"] and calls BindList; the Prev and Next handlers shift
 * that index and call BindList again. Adding to the cart appends an "id|I|1" string to
 * Session["ShoppingCart"], adds the price to Session["total"] and asks the master page to refresh
 * its total. Both item-bound handlers reload each item by the id in its litItemId literal, then
 * fill in its name, its price and the URL of its first photo.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Bralafen.DAL;
using SubSonic;

public partial class _Products_Product : System.Web.UI.Page
{


    /// <summary>
    /// Loads the current item to learn its low category, then fetches every published item in that
    /// category except the current one, and binds one page of them to rptProducts.
    /// </summary>
    private void BindList()
    {
        Bralafen.DAL.StockItem stockitem = new Bralafen.DAL.StockItem(Request.QueryString["ID"]);
        Query qr = new Query(StockItem.Schema);
        qr.AddWhere(StockItem.Columns.LowCategoryId, stockitem.ItemCategoryLow.ItemCategoryLowId);
        qr.AND(StockItem.Columns.PublishItem, true);
        ArrayList ar = new ArrayList();
        ar.Add(Request.QueryString["ID"]);
        // Excluding the ID from the query string keeps the product on show out of its own related
        // list.
        qr.NOT_IN(Bralafen.DAL.StockItem.Columns.ItemId, ar);
        StockItemController qrCont = new StockItemController();
        StockItemCollection qrColl = qrCont.FetchByQuery(qr);
        DataTable ItemsTable = qrColl.ToDataTable();
        PagedDataSource pds = new PagedDataSource();

        pds.AllowPaging = true;
        pds.DataSource = ItemsTable.DefaultView;

        // With no related items, both buttons are hidden and the label shows a message in place of
        // a page count.
        if (pds.Count > 0)
        {
            lbNext.Visible = true;
            lbPrev.Visible = true;
            lblPage.Visible = true;
            // Six related items per page; with 13 items there are 3 pages and the label reads
            // "Page 1 of 3".
            pds.PageSize = 6;
            // The page index lives in the session rather than view state; Page_Load sets it back
            // to the first page for each product opened. An index outside this list's pages, as
            // the listing or another product page of the session may leave it, starts it there too.
            if (Session["currentPage"] == null || (int)Session["currentPage"] < 0 || (int)Session["currentPage"] >= pds.PageCount)
            {
                Session["currentPage"] = 0;
            }

            pds.CurrentPageIndex = (int)Session["currentPage"];


            rptProducts.DataSource = pds;
            rptProducts.DataBind();
            // Disabling Prev on the first page and Next on the last keeps the buttons from moving
            // the index past either end.
            lbNext.Enabled = !pds.IsLastPage;
            lbPrev.Enabled = !pds.IsFirstPage;
            int currentPage = pds.CurrentPageIndex + 1;
            lblPage.Text = "Page " + currentPage + " of " + pds.PageCount;
        }

        else
        {
            lbNext.Visible = false;
            lbPrev.Visible = false;
            lblPage.Text = "No records returned";
        }




    }
    /// <summary>
    /// Steps the session index back one page and rebinds; BindList moves any index outside the
    /// valid pages back to page 0.
    /// </summary>
    protected void lbPrev_Click(object sender, EventArgs e)
    {
        Session["currentPage"] = (int)Session["currentPage"] - 1;
        BindList();
    }

    /// <summary>
    /// Steps forward one page; on page 2 of 3 this stores index 2, and BindList shows "Page 3 of 3"
    /// with Next disabled.
    /// </summary>
    protected void lbNext_Click(object sender, EventArgs e)
    {
        Session["currentPage"] = (int)Session["currentPage"] + 1;
        BindList();

    }
    /// <summary>
    /// Binding runs only on the first request and only when an ID is given.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {


            if (Request.QueryString["ID"] != null)
            {
                StockItemCollection stockC = new StockItemCollection();
                stockC.Where(StockItem.Columns.ItemId, Request.QueryString["ID"]);
                stockC.Load();
                DataTable Product = stockC.ToDataTable();
                rptProduct.DataSource = Product;
                rptProduct.DataBind();
                // The index is reset before BindList, so each product opens its related list on
                // the first page.
                Session["currentPage"] = 0;
                BindList();
            }
        }



    }

    protected void btnViewCart_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Handles commands from the product repeater: "addCart" carries the item id as its argument,
    /// and "viewCart" goes to checkout.
    /// </summary>
    protected void btnCart_Click(object sender, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "addCart")
        {
            string cmdArg = e.CommandArgument.ToString();


            int ID = int.Parse(cmdArg);

            Bralafen.DAL.StockItem seStock = new Bralafen.DAL.StockItem(ID);
            decimal price;
            // The special price applies only when it is set and above zero and today lies between
            // SpecialStart and SpecialEnd, both ends included; in every other case the normal unit
            // price is used.
            if (seStock.SpecialPrice != null && seStock.SpecialPrice > 0 && seStock.SpecialStart <= DateTime.Today
                && seStock.SpecialEnd >= DateTime.Today)
                price = Convert.ToDecimal(seStock.SpecialPrice);
            else
                price = seStock.SellingPricePerUnit;

            // A cart entry packs the item id, the marker "I" and a quantity of 1, separated by
            // '|'.
            string sval = cmdArg + "|" + "I" + "|" + "1";
            ArrayList ar = (ArrayList)Session["ShoppingCart"];



            // The first addition creates the cart list, and it starts the total at zero if none
            // exists yet.
            if (ar == null)
            {
                if (Session["total"] == null)
                {
                    Session["total"] = Convert.ToDecimal(0);
                }
                Session["total"] = (decimal)Session["total"] + price;
                ((page_Internet)this.Master).UpdateTotal(); 
                
                ArrayList Cart = new ArrayList();
                Cart.Add(sval);
                Session["ShoppingCart"] = Cart;
            }
            else
            {
                // An item already in the cart under the "I" marker is not added again, and the
                // total is left as it is, so adding the same product twice counts it once.
                bool found = false;
                foreach (string str in ar)
                {
                    string[] val = str.Split('|');

                    if (val[1] == "I" && val[0] == cmdArg)
                    {
                        found = true;

                    }
                }
                if (!found)
                {
                    if (Session["total"] == null)
                    {
                        Session["total"] = Convert.ToDecimal(0);
                    }
                    Session["total"] = (decimal)Session["total"] + price;
                    ((page_Internet)this.Master).UpdateTotal(); 
                    
                    ar.Add(sval);
                    Session["ShoppingCart"] = ar;


                }
            }

        }
        else if (e.CommandName == "viewCart")
        {
            Response.Redirect("~/_Cart/CheckOut.aspx");
        }

    }
    /// <summary>
    /// The item's id is read back from the litItemId literal, and the item and its legal entity are
    /// then loaded again to fill the remaining fields.
    /// </summary>
    protected void rptProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        Literal lhID = e.Item.FindControl("litItemId") as Literal;
        Literal lhName = e.Item.FindControl("litName") as Literal;
        Literal lhDesc = e.Item.FindControl("litDescription") as Literal;
        Literal lhPrice = e.Item.FindControl("litPrice") as Literal;
        
        HyperLink hyperlinkLegal = e.Item.FindControl("hyperlinkLegal") as HyperLink;

        string ItemId = lhID.Text;
        Bralafen.DAL.StockItem stk = new Bralafen.DAL.StockItem(ItemId);
        Bralafen.DAL.LegalEntity legal = new Bralafen.DAL.LegalEntity(stk.LegalEntityId);

        hyperlinkLegal.Text = legal.Name;
       lhID.Text = stk.ItemId.ToString();
       
            lhName.Text= stk.Name.ToString();
            // This is the same special-price rule as in btnCart_Click, so the price shown is the
            // price that is added to the total.
            if (stk.SpecialPrice != null && stk.SpecialPrice > 0 && stk.SpecialStart <= DateTime.Today
                && stk.SpecialEnd >= DateTime.Today)
                lhPrice.Text = "R " + stk.SpecialPrice.ToString();
            else
          lhPrice.Text = "R " + stk.SellingPricePerUnit.ToString();
            lhDesc.Text= stk.Description.ToString();
         PhotoCollection photos = new PhotoCollection();
         
         photos.Where(Photo.Columns.ItemId, ItemId);
      photos.Load();
      
      // The loop breaks after the first photo whether or not its file exists, so only the first
      // photo can set the image.
      foreach (Bralafen.DAL.Photo pics in photos.GetList())
          {
              
            // The disk path is uploadRoot plus the item id and a backslash, mapped to the server,
            // with the filename appended; after that, every occurrence of Connect1 is replaced by
            // Connect2.
            string fn =ConfigurationSettings.AppSettings["uploadRoot"];
          
            fn = fn + pics.ItemId + "\\";
            string rootF = Server.MapPath(fn);
            rootF = rootF + pics.Filename;
            string Connect1 = ConfigurationSettings.AppSettings["Connect1"];
            string Connect2 = ConfigurationSettings.AppSettings["Connect2"];
            rootF = rootF.Replace(Connect1, Connect2);
            if (System.IO.File.Exists(rootF))
            {
                ImageButton imgP = (ImageButton)e.Item.FindControl("imgbtnPhoto");
          
                // The browser gets a URL built from the photo's stored Path, not the disk path
                // checked above.
                imgP.ImageUrl = GetRealPath(pics.Path);
                
                System.Drawing.Image image = System.Drawing.Image.FromFile(rootF);
                image.Dispose();
          
            }
            break;

          }
        

       
        
       

       }
    /// <summary>
    /// Clicking a related item's photo reopens this page for that item, and Page_Load then shows
    /// its own related list from the first page.
    /// </summary>
    protected void btnButton_Click(object sender, DataListCommandEventArgs e)
    {

        if (e.CommandName == "photoClick")
        {
            string cmdArg = e.CommandArgument.ToString();
            Response.Redirect("~/_Products/Product.aspx?ID=" + cmdArg);
        }
    }
    /// <summary>
    /// Fills each related-item cell the same way as the main product, using the same price rule;
    /// its price literal is found under the ID "LitPrice".
    /// </summary>
    protected void rptProducts_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        Literal lhID = e.Item.FindControl("litItemId") as Literal;
        Literal lhName = e.Item.FindControl("litName") as Literal;
        Literal lhPrice = e.Item.FindControl("LitPrice") as Literal;
        
        string ItemId = lhID.Text;

            Bralafen.DAL.StockItem stk = new Bralafen.DAL.StockItem(ItemId);
            Bralafen.DAL.PhotoCollection photos = new PhotoCollection();
            photos.Where("ItemId", ItemId);
            photos.Load();

            lhID.Text = stk.ItemId.ToString();
            lhName.Text = stk.Name.ToString();
            if (stk.SpecialPrice != null && stk.SpecialPrice > 0 && stk.SpecialStart <= DateTime.Today
                && stk.SpecialEnd >= DateTime.Today)
                lhPrice.Text = "R " + stk.SpecialPrice.ToString();
            else
                lhPrice.Text = "R " + stk.SellingPricePerUnit.ToString();

            foreach (Bralafen.DAL.Photo pics in photos.GetList())
          {
            string fn =ConfigurationSettings.AppSettings["uploadRoot"];

            fn = fn + pics.ItemId + "\\";
            string rootF = Server.MapPath(fn);
            rootF = rootF + pics.Filename;
            string Connect1 = ConfigurationSettings.AppSettings["Connect1"];
            string Connect2 = ConfigurationSettings.AppSettings["Connect2"];
            rootF = rootF.Replace(Connect1, Connect2);
            if (System.IO.File.Exists(rootF))
            {
                ImageButton imgP = (ImageButton)e.Item.FindControl("imgbtnPhoto");
                imgP.ImageUrl = GetRealPath(pics.Path);
               
                System.Drawing.Image image = System.Drawing.Image.FromFile(rootF);
                image.Dispose();
          
            }
            break;
          }

        }
 
    /// <summary>
    /// Turns a stored upload path into a URL by replacing every occurrence of uploadRoot with
    /// uploadURL; with a root "~/up/" and a URL "/img/", "~/up/5/a.jpg" becomes "/img/5/a.jpg", and
    /// a path without the root comes back unchanged.
    /// </summary>
    private string GetRealPath(string uploadPath)
    {
        string uploadRoot = ConfigurationSettings.AppSettings["uploadRoot"];
        string uploadURL = ConfigurationSettings.AppSettings["uploadURL"];

        uploadPath = uploadPath.Replace(uploadRoot, uploadURL);
        return uploadPath;
    }
   
}
