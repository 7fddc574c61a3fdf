/// <summary>
/// Receives goods against a saved purchase order in two bills. It checks that the order's lines
/// show received quantities summed over the bills and that the first bill's header is stored.
/// </summary>
public class ReceiptTests
{
    [Fact]
    public void GoodsAreReceivedAgainstAnOrder()
    {
        var site = new Site(Db.Department());
        var (number, _, item1, item2) = PurchaseOrderTests.Save(site);
        Db.Rename(item1, "Cable <2m>");
        string page = site.Open("systemsreceipts.aspx");
        // Each order is an option whose text is its number and whose value is the id that the Ajax
        // methods take.
        string poId = System.Text.RegularExpressions.Regex.Match(page, "<option value=\"(\\d+)\">" + number + "</option>").Groups[1].Value;
        string lines = site.Text("getPoDetsById", int.Parse(poId));
        Assert.Contains("<span  id='spnPodate'>14-12-2026</span>", lines);
        Assert.Contains("<td style='display:none'>" + item1 + "</td>", lines);
        Assert.Contains("<td >Cable &lt;2m&gt;</td>", lines);

        // This bill receives 1 of the 2 ordered for the first line and all 3 for the second, with
        // other charges last.
        Assert.Equal("Success", site.Text("savReceipt", int.Parse(poId), "B-1", "15/12/2026", 2500.5, item1 + "|" + item2 + "|", "a|b|", "Dell|HP|", "i5||", "2|3|", "1|3|", "50"));
        // The second bill adds 1 more of the first item, so both lines then show their ordered
        // quantity received in full.
        Assert.Equal("Success", site.Text("savReceipt", int.Parse(poId), "B-2", "16/12/2026", 100, item1 + "|", "a|", "Dell|", "i5|", "2|", "1|", ""));
        lines = site.Text("getPoDetsById", int.Parse(poId));
        Assert.Contains("<td style='width:10%'>2</td><td align='right'>2</td>", lines);
        Assert.Contains("<td style='width:10%'>3</td><td align='right'>3</td>", lines);
        Assert.Equal("B-1 15-12-2026 2500.5 50", Db.Scalar("select billno||' '||to_char(billdate,'DD-MM-YYYY')||' '||amount||' '||othercharges from receipts where poid=@p0 and billno='B-1'", int.Parse(poId)));
    }
}
