using System;

public partial class page_Internet : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        UpdateTotal();
    }

    // Shows the running cart total that the pages keep in Session["total"].
    public void UpdateTotal()
    {
        lblTotal.Text = "R " + Convert.ToDecimal(Session["total"]).ToString("0.00");
    }
}
