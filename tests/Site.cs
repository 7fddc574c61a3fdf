using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser's session on the site: signs in, opens a page and calls its Ajax methods as
/// the page's AjxMthd proxy does.</summary>
public class Site
{
    static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
    string type;

    /// <summary>Signs in for a department (none: no department in the session) with a role.</summary>
    public Site(int? departmentId, string role = "Head")
    {
        if (departmentId != null)
            http.GetStringAsync("/signin.axd?DepartmentId=" + departmentId + "&Role=" + role).Wait();
    }

    public string Open(string page)
    {
        HttpResponseMessage response = http.GetAsync("/Systems/" + page).Result;
        string html = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, html);
        Match m = Regex.Match(html, @"d=\{type:'([^']+)'");
        type = m.Success ? m.Groups[1].Value : null;
        return html;
    }

    public JsonElement Call(string method, params object[] args)
    {
        var form = new List<KeyValuePair<string, string>> { new("type", type), new("method", method) };
        for (int i = 0; i < args.Length; i++)
            foreach (object v in args[i] is string[] list ? list : new[] { args[i] })
                form.Add(new("a" + i, v is bool b ? (b ? "true" : "false") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
        string body = http.PostAsync("/ajax.axd", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        JsonElement answer = JsonDocument.Parse(body).RootElement;
        Assert.True(answer.GetProperty("error").ValueKind == JsonValueKind.Null, body);
        return answer.GetProperty("value");
    }

    public string Text(string method, params object[] args) => Call(method, args).GetString();

    /// <summary>A fresh name, so that tests don't meet each other's data.</summary>
    public static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>A name as the pages store it (General.ToProperCase).</summary>
    public static string Proper(string name) => System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(name.ToLowerInvariant());
}

/// <summary>The site's database, for what this module leaves to the college's admin part
/// (departments, employees) and for checking what a job stored.</summary>
public static class Db
{
    public static object Scalar(string sql, params object[] args)
    {
        using var con = new NpgsqlConnection("Host=127.0.0.1;Username=stores;Password=stores;Database=stores");
        con.Open();
        using var cmd = new NpgsqlCommand(sql, con);
        for (int i = 0; i < args.Length; i++)
            cmd.Parameters.AddWithValue("p" + i, args[i]);
        return cmd.ExecuteScalar();
    }

    public static int Item(string type = "H") =>
        (int)Scalar("insert into hardwareitems(name, producttype) values(@p0, @p1) returning hardwareid", Site.Unique("Item"), type);

    public static void Rename(int item, string name) => Scalar("update hardwareitems set name=@p1 where hardwareid=@p0", item, name);

    public static int Supplier() =>
        (int)Scalar("insert into suppliers(suppliername, module) values(@p0, 'C') returning supplierid", Site.Unique("Supplier"));

    public static int Department(params string[] staff)
    {
        int id = (int)Scalar("insert into departments(departmentname) values(@p0) returning departmentid", Site.Unique("Dept"));
        foreach (string name in staff)
            Scalar("insert into employees(departmentid, shortname) values(@p0, @p1)", id, name);
        return id;
    }
}
