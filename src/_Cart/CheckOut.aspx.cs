/*
 * Lists each session cart entry as its name, quantity and today's unit price, then shows the
 * stored session total, which is read as kept and not summed from the listed lines.
 */
using System;
using System.Collections;
using Bralafen.DAL;

public partial class _Cart_CheckOut : System.Web.UI.Page
{
    // Lists the cart entries "id|I|quantity" that the product pages keep, with the total they kept.
    protected void Page_Load(object sender, EventArgs e)
    {
        ArrayList cart = (ArrayList)Session["ShoppingCart"];
        if (cart != null)
        {
            foreach (string entry in cart)
            {
                string[] bits = entry.Split('|');
                StockItem item = new StockItem(bits[0]);
                decimal price = item.SellingPricePerUnit;
                // A special applies only when it is set, above zero, and today falls within its
                // start and end inclusive; a null date makes the comparison false.
                if (item.SpecialPrice != null && item.SpecialPrice > 0 && item.SpecialStart <= DateTime.Today && item.SpecialEnd >= DateTime.Today)
                    price = (decimal)item.SpecialPrice;
                blCart.Items.Add(item.Name + " x " + bits[2] + ": R " + price);
            }
        }
        // Convert.ToDecimal turns a missing total into 0, which shows as "R 0.00".
        litTotal.Text = "R " + Convert.ToDecimal(Session["total"]).ToString("0.00");
    }
}
