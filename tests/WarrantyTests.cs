/// <summary>
/// Checks the warranty listings and the maintenance contract page using components installed
/// through InstallationTests.Install. The in-warranty and out-of-warranty lists split on the expiry
/// date, the full list groups serial numbers under their item, and saving a contract puts selected
/// expired components back in warranty.
/// </summary>
public class WarrantyTests
{
    [Fact]
    public void ListsAreSplitByTheWarrantyDate()
    {
        string inside = Site.Unique("SN"), outside = Site.Unique("SN");
        // One expiry lies far ahead and one long past, so each serial belongs in exactly one list.
        InstallationTests.Install("31/01/2099", inside);
        InstallationTests.Install("01/01/2020", outside);
        var site = new Site(Db.Department());
        string warranty = site.Open("warrantyitems.aspx?type=I");
        Assert.Contains("<tr><td>" + inside + "</td><td>Dell Care</td><td>1800</td><td>31-01-2099</td></tr>", warranty);
        Assert.DoesNotContain(outside, warranty);
        string expired = site.Open("warrantyitems.aspx?type=O");
        Assert.Contains("Out-Warranty", expired);
        Assert.Contains("<tr><td>" + outside + "</td>", expired);
        Assert.DoesNotContain(inside, expired);
    }

    [Fact]
    public void SystemsItemsListsEveryInstalledComponentUnderItsItem()
    {
        string serial = Site.Unique("SN");
        int item = InstallationTests.Install("01/01/2020", serial);
        string name = (string)Db.Scalar("select name from hardwareitems where hardwareid=@p0", item);
        string page = new Site(Db.Department()).Open("warrantyitems.aspx");
        Assert.Contains("Systems Items", page);
        // Each item heads its own row, followed by one row per serial with brand, installation
        // date and warranty expiry.
        Assert.Contains("<tr><td class='subMainHead'>" + name + "</td></tr><tr><td>" + serial + "</td><td>Dell</td><td>14-12-2026</td><td>01-01-2020</td></tr>", page);
    }

    [Fact]
    public void AmcPutsOutOfWarrantyComponentsBackInWarranty()
    {
        // The third serial contains a quote, so the page must encode it as &#39; in the checkbox
        // id.
        string a = Site.Unique("SN"), b = Site.Unique("SN"), c = Site.Unique("SN'");
        InstallationTests.Install("01/01/2020", a, b, c);
        var site = new Site(Db.Department());
        string amc = site.Open("AMC.aspx");
        Assert.Contains("<input type='checkbox' id='chk" + a + "'/>", amc);
        Assert.Contains("<input type='checkbox' id='chk" + c.Replace("'", "&#39;") + "'/>", amc);
        // Only the first two serials are sent, each pipe-terminated, along with the provider,
        // contact and end date.
        Assert.Equal("Success", site.Text("SaveAMCDetails", "Wipro", "044-1", "31/03/2099", a + "|" + b + "|"));
        string warranty = site.Open("warrantyitems.aspx?type=I");
        // The contract's provider, contact and end date now show as the component's service
        // details.
        Assert.Contains("<tr><td>" + a + "</td><td>Wipro</td><td>044-1</td><td>31-03-2099</td></tr>", warranty);
        Assert.Contains("<tr><td>" + b + "</td><td>Wipro</td>", warranty);
        // Once back in warranty, a component is no longer offered on the contract page.
        Assert.DoesNotContain(a, site.Open("AMC.aspx"));
    }
}
