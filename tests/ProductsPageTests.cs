/*
 * Exercises the category listing through a Browser session: page size, which items and prices
 * show, how Next and Prev move the shared page index across requests and other pages, and how Add
 * to Cart, the photo and More Info act on a listed item.
 */
using System.Text.RegularExpressions;

// The category listing, _Products/Products.aspx, over the sample data in db/sample.sql.
public class ProductsPageTests
{
    [Fact]
    public void CategoryListsItsPublishedItemsSixToAPage()
    {
        Browser browser = new Browser();
        string html = browser.Get("/_Products/Products.aspx?CategoryID=1");
        // Six items fill page one in name order, and the two left over make page two, so 8 items
        // give Page 1 of 2.
        Assert.Equal(new[] { "Apron", "Basket", "Candle", "Doormat", "Enamel Mug", "Flask" }, browser.Names("h3"));
        Assert.Contains("Page 1 of 2", html);
        Assert.Contains("R 120.00", html);
        // Descriptions are cut to 20 characters; shorter ones are kept whole.
        Assert.Contains("Hand-woven basket of...", html);
        Assert.Contains("Cotton apron...", html);
        // The Candle's special runs today, the Doormat's has ended.
        Assert.Single(Regex.Matches(html, "Special:"));
        Assert.Contains("R 60.00", html);
        Assert.DoesNotContain("R 99.00", html);
        // Only the Apron's photo file exists; the Basket's is missing.
        Assert.Single(Regex.Matches(html, "src=\"[^\"]*uploads/"));
        Assert.Contains("src=\"/uploads/1/apron.png\"", html);
    }

    [Fact]
    public void HighCategoryEmptyCategoryAndNoQuery()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?HighCategoryID=2");
        // A high category lists the same three items that CategoryID=2 shows below.
        Assert.Equal(new[] { "Kettle", "Lamp", "Mirror" }, browser.Names("h3"));
        Assert.Contains("No records returned", browser.Get("/_Products/Products.aspx?CategoryID=3"));
        string html = browser.Get("/_Products/Products.aspx");
        Assert.Empty(browser.Names("h3"));
        // With no query, no items load and the page label stays empty.
        Assert.Contains("lblPage\"></span>", html);
    }

    [Fact]
    public void NextAndPrevPageThroughTheListing()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        Assert.Contains("Page 2 of 2", browser.Click("lbNext"));
        // The unpublished Ironing Board is left out.
        Assert.Equal(new[] { "Glass Jar", "Hammock" }, browser.Names("h3"));
        Assert.Contains("Page 1 of 2", browser.Click("lbPrev"));
        Assert.Equal("Apron", browser.Names("h3").First());
        // A product page opened in between resets the shared index; Prev from the page gone back to stays in range.
        browser.Click("lbNext");
        // The product page shares the listing's page index; going back keeps this page's old
        // hidden fields, and Prev must still land on page one.
        browser.OpenAndGoBack("/_Products/Product.aspx?ID=1");
        Assert.Contains("Page 1 of 2", browser.Click("lbPrev"));
    }

    [Fact]
    public void AnotherCategoryStartsAtPageOne()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Click("lbNext");
        // Switching category from page two shows the new category's three items on one page, so
        // the index starts again at one.
        Assert.Contains("Page 1 of 1", browser.Get("/_Products/Products.aspx?CategoryID=2"));
        Assert.Equal(new[] { "Kettle", "Lamp", "Mirror" }, browser.Names("h3"));
    }

    [Fact]
    public void AddToCartCountsAnItemOnceAtItsCurrentPrice()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Press("rptProducts", 2, "btnAddToCart");
        Assert.Equal("R 60.00", browser.Total);
        browser.Press("rptProducts", 2, "btnAddToCart");
        Assert.Equal("R 60.00", browser.Total);
        browser.Press("rptProducts", 3, "btnAddToCart");
        // Index 2 is the Candle at its special 60.00 and index 3 is the Doormat at its regular
        // 150.00, so 60 + 150 = 210.
        Assert.Equal("R 210.00", browser.Total);
    }

    [Fact]
    public void PhotoAndMoreInfoOpenTheProductPage()
    {
        Browser browser = new Browser();
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Press("rptProducts", 0, "imgbtnPhoto");
        Assert.EndsWith("/_Products/Product.aspx?ID=1", browser.Location);
        browser.Get("/_Products/Products.aspx?CategoryID=1");
        browser.Press("rptProducts", 4, "btnMoreInfo");
        // List index 4 on page one is the Enamel Mug, fifth by name, which opens ID 5; index 0,
        // the Apron, opens ID 1.
        Assert.EndsWith("/_Products/Product.aspx?ID=5", browser.Location);
    }
}
