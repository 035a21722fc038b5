/*
 * Keeps one session in a cookie container, plus the current page's URL and HTML, so each call
 * works on the page the previous call returned. Get and Post resolve paths against that URL. Post
 * rebuilds the form from the HTML through Fields, adds the clicked button or an event target, and
 * hands it to Send. Send posts it as multipart data, follows redirects, and then updates Url,
 * Html, ContentType and Disposition. Text, RowButton and ButtonBeside read values and postback
 * targets out of Html with regular expressions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

//a browser enough for Web Forms: GETs a page, posts it back with its fields (and files), follows redirects
public class SiteClient
{
    public const string Root = "http://127.0.0.1:18080/";
    /// <summary>
    /// The site's files are four directories above the test binary, under "web"; tests check
    /// uploaded files there.
    /// </summary>
    public static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web"));
    /// <summary>
    /// Shared by every request of this client, so the session cookie from SignedIn keeps later
    /// requests signed in.
    /// </summary>
    readonly CookieContainer cookies = new CookieContainer();
    /// <summary>
    /// The final URL of the last response, after redirects; it is the base for relative paths and
    /// form actions.
    /// </summary>
    public Uri Url;
    public string Html;

    public static SiteClient SignedIn(string user = "admin", string password = "admin123")
    {
        SiteClient c = new SiteClient();
        c.Get("AdminLogin/SignIN.aspx");
        c.Post("btnSignIn", new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password } });
        return c;
    }

    public string Get(string path)
    {
        // Relative paths follow the current page: after sign-in "RecieptMaster.aspx" stays in the
        // same folder, and "../AllReport.aspx" climbs out of it.
        return Send(new Uri(Url ?? new Uri(Root), path), null, null);
    }

    //posts the page's form back; button is the clicked submit's name, or an __EVENTTARGET "target|argument"
    public string Post(string button, Dictionary<string, string> fields = null, Dictionary<string, string> files = null)
    {
        // Starting from the page's own fields posts back its hidden state along with every input.
        Dictionary<string, string> form = Fields(Html);
        if (button.Contains("|"))
        {
            // "GridView1|Page$2" sets the target GridView1 and the argument Page$2, while
            // "txtName|" sends an empty argument.
            form["__EVENTTARGET"] = button.Split('|')[0];
            form["__EVENTARGUMENT"] = button.Split('|')[1];
        }
        else
        {
            // The server needs the button's name in the form to raise its click. The pattern needs
            // type before name before value, and when it finds none the name itself is sent as the
            // value.
            Match b = Regex.Match(Html, "<input[^>]*type=\"submit\"[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*value=\"([^\"]*)\"");
            form[button] = b.Success ? WebUtility.HtmlDecode(b.Groups[1].Value) : button;
        }
        // Given fields override the page's values, and null adds nothing.
        foreach (KeyValuePair<string, string> f in fields ?? new Dictionary<string, string>()) form[f.Key] = f.Value;
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return Send(new Uri(Url, action), form, files ?? new Dictionary<string, string>());
    }

    //calls a script service method with a JSON body, in this client's session; answers the JSON
    public string Call(string path, string json)
    {
        // Script service paths resolve from Root, not from the current page.
        return Send(new Uri(new Uri(Root), path), null, null, json);
    }

    string Send(Uri url, Dictionary<string, string> form, Dictionary<string, string> files, string json = null)
    {
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
        req.CookieContainer = cookies;
        req.Proxy = null;
        // A JSON body, a multipart form or, with both null, a plain GET.
        if (json != null)
        {
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(json);
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
        }
        else if (form != null)
        {
            string boundary = "----test" + Guid.NewGuid().ToString("N");
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            MemoryStream body = new MemoryStream();
            Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            foreach (KeyValuePair<string, string> f in form)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            foreach (KeyValuePair<string, string> f in files)
            {
                // One file field may carry several paths separated by '|', each sent as its own
                // part under the same name.
                foreach (string path in f.Value.Split('|'))
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"; filename=\"" + Path.GetFileName(path) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    byte[] data = File.ReadAllBytes(path);
                    body.Write(data, 0, data.Length);
                    write("\r\n");
                }
            }
            // The closing boundary ends the body.
            write("--" + boundary + "--\r\n");
            using (Stream s = req.GetRequestStream()) body.WriteTo(s);
        }
        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse)req.GetResponse();
        }
        catch (WebException e) when (e.Response != null)
        {
            // An error status with a body becomes an exception holding the URL and the page's text
            // without tags. Errors that have no response are not caught here.
            string error = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
            throw new Exception(url + ": " + WebUtility.HtmlDecode(Regex.Replace(Regex.Match(error, "<body.*", RegexOptions.Singleline).Value, "<[^>]*>|\\s+", " ")));
        }
        using (HttpWebResponse res = response)
        using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
        {
            // The response URI reflects the redirects followed, so tests can check where a post
            // ended up.
            Url = res.ResponseUri;
            ContentType = res.ContentType;
            Disposition = res.Headers["Content-Disposition"];
            Html = r.ReadToEnd();
        }
        return Html;
    }

    /// <summary>
    /// Taken from the last response so tests can check file exports.
    /// </summary>
    public string ContentType, Disposition;

    //the form's fields as a browser sends them: inputs, checked boxes, selected options, text areas
    public static Dictionary<string, string> Fields(string html)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input([^>]*)>"))
        {
            string a = m.Groups[1].Value;
            string type = Attr(a, "type") ?? "text", name = Attr(a, "name");
            // Unnamed, submit, button, file and disabled inputs are never sent; a later input with
            // the same name replaces an earlier one.
            if (name == null || type == "submit" || type == "button" || type == "file" || a.Contains("disabled=\"disabled\"")) continue;
            if ((type == "checkbox" || type == "radio") && !a.Contains("checked=\"checked\"")) continue;
            // A checked box without a value sends "on"; other inputs without a value send "".
            form[name] = Attr(a, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            string name = Attr(m.Groups[1].Value, "name");
            MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>");
            string value = null;
            foreach (Match o in options)
            {
                // The first option's value is taken unless an option marked selected comes later,
                // e.g. placeholder 0 then selected 904 gives 904.
                if (value == null || o.Groups[1].Value.Contains("selected=\"selected\"")) value = Attr(o.Groups[1].Value, "value");
                if (o.Groups[1].Value.Contains("selected=\"selected\"")) break;
            }
            if (name != null && value != null && !m.Groups[1].Value.Contains("disabled=\"disabled\"")) form[name] = value;
        }
        foreach (Match m in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
        {
            string name = Attr(m.Groups[1].Value, "name");
            // The newline right after the opening tag is dropped, as browsers drop it.
            if (name != null) form[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        }
        return form;
    }

    static string Attr(string attrs, string name)
    {
        // Only the first match is used, HTML-decoded, and null means absent so callers can pick
        // defaults.
        Match m = Regex.Match(attrs, "\\b" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    //the name of the button of this id in the repeater row that shows this text
    public string ButtonBeside(string text, string id)
    {
        // The lazy match picks the first name ending in "$id" after the text, so the nearest
        // following button.
        return Regex.Match(Html, Regex.Escape(text) + ".*?name=\"([^\"]*\\$" + id + ")\"", RegexOptions.Singleline).Groups[1].Value;
    }

    //the name of the button showing this value in the grid row that has a cell of this text
    public string RowButton(string cell, string value)
    {
        foreach (Match row in Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline))
        {
            if (!row.Value.Contains("<td>" + cell + "</td>")) continue;
            // WebForms writes the quotes in __doPostBack as &#39;, and the target and argument are
            // captured between them.
            Match button = Regex.Match(row.Value, "value=\"" + value + "\" onclick=\"javascript:__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)");
            return button.Groups[1].Value + "|" + button.Groups[2].Value;
        }
        // Null when no row has a cell with exactly this text.
        return null;
    }

    //the text of the element with this id (a label, a span), or the value of that input
    public string Text(string id)
    {
        // The backreference needs a closing tag of the same name, so labels and spans give their
        // trimmed, decoded inner text.
        Match m = Regex.Match(Html, "<(\\w+)[^>]*id=\"" + id + "\"([^>]*)>(.*?)</\\1>", RegexOptions.Singleline);
        if (m.Success) return WebUtility.HtmlDecode(m.Groups[3].Value).Trim();
        m = Regex.Match(Html, "<input[^>]*id=\"" + id + "\"[^>]*>");
        // Inputs give their value, or "" if they have none; null when no element has this id.
        return m.Success ? Attr(m.Value, "value") ?? "" : null;
    }
}
