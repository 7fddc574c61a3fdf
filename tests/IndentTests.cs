/// <summary>
/// Raises indents through the indent page and checks the rows stored in indents and indentitems. It
/// also checks that nothing is saved without a department in the session, and that item lists are
/// filtered by product type and HTML-encoded. Raise is shared with the issue and installation
/// tests, which build on the indent id and item ids it returns.
/// </summary>
public class IndentTests
{
    /// <summary>Raises an indent through the page for two new items: the first used by the
    /// department's first employee, the second by Student.</summary>
    public static (int indent, int item1, int item2) Raise(Site site, int qty1 = 2, int qty2 = 3)
    {
        int item1 = Db.Item(), item2 = Db.Item();
        string html = site.Open("HardwareIndent.aspx");
        // The first option value in the page's user list becomes the user of the first line, while
        // the second line uses user 0.
        string user = System.Text.RegularExpressions.Regex.Match(html, "<option value=\"(\\d+)\">").Groups[1].Value;
        // Per-line lists for items, quantities, users and remarks are pipe-terminated in line
        // order, but brands are '~'-terminated so that a brand may itself contain '|'. Here the
        // second line gets an empty brand and the remark "lab".
        string id = site.Text("SaveSystemsIndent", "20/12/2026", item1 + "|" + item2 + "|", "Dell | Inspiron~~", qty1 + "|" + qty2 + "|", user + "|0|", "|lab|");
        return (int.Parse(id), item1, item2);
    }

    [Fact]
    public void IndentIsStoredForTheSessionsDepartment()
    {
        int dept = Db.Department("A. Staff");
        var site = new Site(dept, "Staff");
        var (indent, item1, item2) = Raise(site);
        Assert.Contains("<option value=\"0\">Student</option>", site.Open("HardwareIndent.aspx"));
        Assert.Contains("<td style='display:none'>" + item1 + "</td><td><input type='checkbox' id='chk", site.Text("GetHardwareItems", true));

        // The date is sent as dd/MM/yyyy and stored as a date, and the indent carries the
        // session's department and module C.
        Assert.Equal(dept, Db.Scalar("select departmentid from indents where indentid=@p0 and indentdate='2026-12-20' and module='C'", indent));
        Assert.Equal(2L, Db.Scalar("select count(*) from indentitems where indentid=@p0", indent));
        // In PostgreSQL, || gives null if any operand is null, so coalesce guards the first line's
        // empty remark.
        Assert.Equal("Dell | Inspiron/2/A. Staff/", Db.Scalar("select brand||'/'||quantity||'/'||shortname||'/'||coalesce(indentremarks,'') from indentitems join employees on employeeid=useby where indentid=@p0 and hardwareid=@p1", indent, item1));
        Assert.Equal("/3/0/lab", Db.Scalar("select brand||'/'||quantity||'/'||useby||'/'||indentremarks from indentitems where indentid=@p0 and hardwareid=@p1", indent, item2));
    }

    [Fact]
    public void WithoutADepartmentNothingIsSaved()
    {
        var site = new Site(null);
        site.Open("HardwareIndent.aspx");
        object before = Db.Scalar("select count(*) from indents");
        // Without a department the call returns an empty string rather than an error, and the
        // count of indents stays the same.
        Assert.Equal("", site.Text("SaveSystemsIndent", "20/12/2026", Db.Item() + "|", "~", "1|", "0|", "|"));
        Assert.Equal(before, Db.Scalar("select count(*) from indents"));
    }

    [Fact]
    public void FillItemsListsTheItemsOfTheType()
    {
        int hardware = Db.Item("H"), software = Db.Item("S");
        // A name with angle brackets checks encoding: each list must show the &lt; and &gt;
        // entities and never the raw text.
        Db.Rename(hardware, "Cable <2m>");
        Db.Rename(software, "Cable <2m>");
        var site = new Site(Db.Department());
        site.Open("HardwareIndent.aspx");
        string items = site.Text("FillItems", "H");
        Assert.Contains("<table id='tblHItems' width='100%'>", items);
        Assert.Contains("<td style='display:none'>" + hardware + "</td>", items);
        Assert.DoesNotContain("<td style='display:none'>" + software + "</td>", items);
        // The S list and GetHardwareItems are checked for encoding only.
        foreach (string list in new[] { items, site.Text("FillItems", "S"), site.Text("GetHardwareItems", true) })
        {
            Assert.Contains("<td>Cable &lt;2m&gt;</td>", list);
            Assert.DoesNotContain("<2m>", list);
        }
    }
}
