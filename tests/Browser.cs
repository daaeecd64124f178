using System.Net;
using System.Text.RegularExpressions;

// Drives the site started by start.sh as a browser does: one session cookie, and postbacks
// that send back the page's hidden fields.
class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080")
    };
    string url;
    public string Html, Location;

    public string Get(string path)
    {
        url = path;
        return Send(new HttpRequestMessage(HttpMethod.Get, path));
    }

    // Opens path in the same session, then comes back to this page as the Back button does.
    public void OpenAndGoBack(string path)
    {
        string html = Html, current = url;
        Get(path);
        Html = html;
        url = current;
    }

    // Clicks a LinkButton of the page's content, e.g. "lbNext".
    public string Click(string link)
    {
        return Post("__EVENTTARGET", "ctl00$MainContent$" + link);
    }

    // Presses a button in item N of a list, e.g. Press("rptProducts", 2, "btnAddToCart").
    public string Press(string list, int item, string button)
    {
        string name = "ctl00$MainContent$" + list + "$ctl" + item.ToString("00") + "$" + button;
        return button == "imgbtnPhoto" ? Post(name + ".x", "1", name + ".y", "1") : Post(name, "x");
    }

    string Post(params string[] fields)
    {
        Dictionary<string, string> form = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) });
    }

    string Send(HttpRequestMessage request)
    {
        HttpResponseMessage response = client.Send(request);
        Location = response.Headers.Location?.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.StatusCode == HttpStatusCode.OK || Location != null, Html);
        return Html;
    }

    public IEnumerable<string> Names(string tag)
    {
        return Regex.Matches(Html, "<" + tag + ">([^<]+)</" + tag + ">").Select(m => m.Groups[1].Value);
    }

    public string Total => Regex.Match(Html, "id=\"ctl00_lblTotal\">([^<]*)<").Groups[1].Value;
}
