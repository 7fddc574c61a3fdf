/// <summary>
/// Looks up a component installed with a far warranty date by its serial number on the service
/// support page, checking brand, expiry, service provider and contact, and the message for an
/// unknown serial.
/// </summary>
public class ServiceSupportTests
{
    [Fact]
    public void AComponentIsLookedUpBySerialNumber()
    {
        string serial = Site.Unique("SN");
        InstallationTests.Install("31/01/2099", serial);
        var site = new Site(Db.Department());
        site.Open("servicesupport.aspx");
        string details = site.Text("ShowComponentDetails", serial);
        Assert.Contains("<td>Dell</td></tr>", details);
        Assert.Contains("<td>31-01-2099</td></tr>", details);
        Assert.Contains("<td>Dell Care</td></tr>", details);
        Assert.Contains("<td>1800</td></tr>", details);
        Assert.Contains("Wrong serial number entered", site.Text("ShowComponentDetails", Site.Unique("unknown")));
    }
}
