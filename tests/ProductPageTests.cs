// The product page, _Products/Product.aspx, and the cart it sends to, _Cart/CheckOut.aspx.
public class ProductPageTests
{
    [Fact]
    public void ShowsTheItemWithItsSellerCurrentPriceAndPhoto()
    {
        Browser browser = new Browser();
        string html = browser.Get("/_Products/Product.aspx?ID=1");
        // Names("h2") must yield exactly one heading, the shown item's name.
        Assert.Equal("Apron", browser.Names("h2").Single());
        Assert.Contains("<p>Cotton apron</p>", html);
        Assert.Contains("<p>R 120.00</p>", html);
        Assert.Contains(">Karoo Crafts</a>", html);
        Assert.Contains("src=\"/uploads/1/apron.png\"", html);
        // The Candle's special runs today, the Doormat's has ended.
        Assert.Contains("<p>R 60.00</p>", browser.Get("/_Products/Product.aspx?ID=3"));
        Assert.Contains("<p>R 150.00</p>", browser.Get("/_Products/Product.aspx?ID=4"));
        // Without an ID the page still returns OK, since Browser.Send asserts it, but it shows no
        // item heading.
        browser.Get("/_Products/Product.aspx");
        Assert.Empty(browser.Names("h2"));
    }

    [Fact]
    public void RelatedItemsLeaveOutTheShownAndUnpublishedItemsAndPage()
    {
        Browser browser = new Browser();
        Assert.Contains("Page 1 of 2", browser.Get("/_Products/Product.aspx?ID=1"));
        // The p tags also hold the shown item's description and price, so the filter drops those
        // and leaves only the related item names, in listed order.
        Assert.Equal(new[] { "Basket", "Candle", "Doormat", "Enamel Mug", "Flask", "Glass Jar" }, browser.Names("p").Where(n => !n.StartsWith("R ") && n != "Cotton apron"));
        Assert.Contains("Page 2 of 2", browser.Click("lbNext"));
        Assert.Contains("<p>Hammock</p>", browser.Html);
        Assert.DoesNotContain("Ironing Board", browser.Html);
        Assert.Contains("Page 1 of 2", browser.Click("lbPrev"));
        // Another product opened in between resets the shared index; Prev from the page gone back to stays in range.
        browser.Click("lbNext");
        // OpenAndGoBack restores the earlier HTML and URL, so the next postback sends this page's
        // old hidden fields after the other page has changed the session.
        browser.OpenAndGoBack("/_Products/Product.aspx?ID=2");
        Assert.Contains("Page 1 of 2", browser.Click("lbPrev"));
        // Item index 1 on page one is the Candle; the image button is pressed by posting .x and .y
        // coordinates, and its redirect goes to ID 3.
        browser.Press("rptProducts", 1, "imgbtnPhoto");
        Assert.EndsWith("/_Products/Product.aspx?ID=3", browser.Location);
    }

    [Fact]
    public void AFreshProductPageStartsItsRelatedListAtPageOne()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Click("lbNext");
        browser.Press("rptProducts", 0, "btnMoreInfo");
        // Redirects are not followed automatically, so the Location is fetched by hand.
        Assert.Contains("Page 1 of 2", browser.Get(browser.Location));
        Assert.Contains("<p>Apron</p>", browser.Html);
    }

    [Fact]
    public void CartCountsAnItemOnceAndCheckOutListsItAll()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Press("rptProducts", 2, "btnAddToCart");
        browser.Get("/_Products/Product.aspx?ID=1");
        browser.Press("rptProduct", 0, "btnCart");
        // The Candle at its special 60.00 plus the Apron at 120.00 gives 180.00.
        Assert.Equal("R 180.00", browser.Total);
        browser.Press("rptProduct", 0, "btnCart");
        // A second press of the same item leaves the total unchanged.
        Assert.Equal("R 180.00", browser.Total);
        browser.Press("rptProduct", 0, "btnViewCart");
        Assert.EndsWith("/_Cart/CheckOut.aspx", browser.Location);
        browser.Get("/_Cart/CheckOut.aspx");
        // Entries are listed in the order they were added, each with quantity 1 and today's unit
        // price.
        Assert.Equal(new[] { "Candle x 1: R 60.00", "Apron x 1: R 120.00" }, browser.Names("li"));
        Assert.Contains("Total: R 180.00", browser.Html);
    }
}
