/// <summary>
/// Checks the issue page: an indent raised for the department is offered for issue, and issuing
/// records quantities and remarks for each line. An indent stays in the pending list until every
/// line is fully issued.
/// </summary>
public class IssueTests
{
    [Fact]
    public void IndentItemsAreIssuedToTheDepartment()
    {
        int dept = Db.Department("B. Staff");
        var site = new Site(dept);
        var (indent, item1, item2) = IndentTests.Raise(site);
        site.Open("HardwareIssue.aspx");
        Assert.Contains("<option value='" + indent + "'>", site.Text("GetIndents", dept));
        // The columns are requested, issued, then the remaining quantity prefilled in the input;
        // the '.' in the pattern matches the line's index.
        Assert.Matches("<td align='right'>2</td><td align='right'>0</td><td align='right'><input type='text' id='txtqty.' value='2'", site.Text("GetIndentItems", indent, true));

        Assert.Equal("Success", site.Text("ItemsIssue", indent, item1 + "|" + item2 + "|", "2|1|", "given|part|"));
        string items = site.Text("GetIndentItems", indent, true);
        Assert.Matches("<td align='right'>2</td><td align='right'>2</td><td align='right'><input type='text' id='txtqty.' value='0'", items);
        Assert.Matches("<td align='right'>3</td><td align='right'>1</td><td align='right'><input type='text' id='txtqty.' value='2'", items);
        Assert.Equal("given", Db.Scalar("select issueremarks from indentitems where indentid=@p0 and hardwareid=@p1", indent, item1));
    }

    [Fact]
    public void OnlyIndentsWithQuantityToIssueArePending()
    {
        int dept = Db.Department("C. Staff");
        var site = new Site(dept);
        var (indent, item1, item2) = IndentTests.Raise(site);
        site.Open("HardwareIssue.aspx");
        site.Text("ItemsIssue", indent, item1 + "|" + item2 + "|", "2|2|", "||");
        Assert.Contains("<option value='" + indent + "'>", site.Text("GetIndents", dept));
        // The second line now has 2 + 1 = 3 issued, so no quantity is left and the indent drops
        // from the pending list.
        site.Text("ItemsIssue", indent, item2 + "|", "1|", "|");
        Assert.DoesNotContain("<option value='" + indent + "'>", site.Text("GetIndents", dept));
    }
}
