using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// Drives the site as a browser does: keeps cookies, follows redirects, and posts the page's form
/// back with its hidden inputs, text boxes, checked boxes and selected options.
/// </summary>
public sealed class Browser
{
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public Uri Url;
    public string Html;

    public Browser(Site site)
    {
        Url = site.Url;
    }

    public async Task<string> Get(string path)
    {
        return await Read(await http.GetAsync(new Uri(Url, path)));
    }

    /// <summary>
    /// The fields that the page's form posts, by name.
    /// </summary>
    public Dictionary<string, string> Form()
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input [^>]*>|<select [^>]*>.*?</select>|<textarea [^>]*>[^<]*", RegexOptions.Singleline))
        {
            Dictionary<string, string> a = Attributes(m.Value);
            string type = a.GetValueOrDefault("type", "text");
            if (m.Value.StartsWith("<select"))
            {
                Match option = Regex.Match(m.Value, "<option selected=\"selected\"[^>]*>");
                option = option.Success ? option : Regex.Match(m.Value, "<option [^>]*>");
                if (option.Success)
                {
                    form[a["name"]] = Attributes(option.Value)["value"];
                }
            }
            else if (m.Value.StartsWith("<textarea"))
            {
                form[a["name"]] = WebUtility.HtmlDecode(m.Value.Substring(m.Value.IndexOf('>') + 1).TrimStart('\r', '\n'));
            }
            else if (type == "hidden" || type == "text" || type == "password" || a.ContainsKey("checked"))
            {
                form[a["name"]] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
            }
        }
        return form;
    }

    /// <summary>
    /// Posts the form with these fields changed; a null value leaves the field out, as an unchecked box.
    /// </summary>
    public async Task<string> Post(params (string Name, string Value)[] changes)
    {
        Dictionary<string, string> form = Form();
        foreach ((string name, string value) in changes)
        {
            form[name] = value;
        }
        string action = Attributes(Regex.Match(Html, "<form [^>]*>").Value)["action"];
        FormUrlEncodedContent body = new FormUrlEncodedContent(form.Where(f => f.Value != null));
        return await Read(await http.PostAsync(new Uri(Url, action), body));
    }

    /// <summary>
    /// Posts back as the page's own __doPostBack(target, argument) does for a link, tree node or AutoPostBack control.
    /// </summary>
    public Task<string> PostBack(string target, string argument = "", params (string, string)[] changes)
    {
        return Post(changes.Concat(new[] { ("__EVENTTARGET", target), ("__EVENTARGUMENT", argument) }).ToArray());
    }

    public async Task SignIn()
    {
        await Get("Login.aspx");
        await Post(("txtName", "admin"), ("txtPassword", "admin888"), ("btnLogin", "登录"));
    }

    async Task<string> Read(HttpResponseMessage response)
    {
        Html = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
        Url = response.RequestMessage.RequestUri;
        return Html;
    }

    /// <summary>
    /// The attributes of the first tag in the text.
    /// </summary>
    static Dictionary<string, string> Attributes(string tag)
    {
        return Regex.Matches(tag.Substring(0, tag.IndexOf('>')), "([\\w:-]+)=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
    }
}
