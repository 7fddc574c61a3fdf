/// <summary>
/// Checks that issued indent units are installed as components with serial numbers, and that
/// installed units leave the pending list. It also checks that a serial number installed already
/// causes the whole batch to be refused. Install chains the indent, issue and serial-number calls
/// so that other test classes get a component with a known warranty. It opens each page before
/// calling that page's methods, since the Ajax type comes from the last page opened.
/// </summary>
public class InstallationTests
{
    /// <summary>Raises and issues an indent of a new item, and installs one unit a serial number
    /// (warranty to the given dd/MM/yyyy); returns the item's id.</summary>
    public static int Install(string warranty, params string[] serials)
    {
        var site = new Site(Db.Department("D. Staff"));
        // The first line's quantity equals the serial count, so every unit issued for it gets a
        // serial; the second line, of quantity 1, is raised but not issued.
        var (indent, item, other) = IndentTests.Raise(site, serials.Length, 1);
        site.Open("HardwareIssue.aspx");
        site.Text("ItemsIssue", indent, item + "|", serials.Length + "|", "|");
        site.Open("HardwareSerialNumbers.aspx");
        // Repeats one value per serial, each followed by '|'; with two serials, many("1800") gives
        // "1800|1800|".
        string many(string v) => string.Concat(serials.Select(_ => v + "|"));
        // Per unit the lists are: item, service contact number, installation date, warranty
        // expiry, serial, brand and service provider, matching the components columns read back in
        // the next test.
        Assert.Equal("Success", site.Text("GenerateItemCodes", indent, many(item.ToString()), many("1800"), many("14/12/2026"), many(warranty),
            string.Join("|", serials) + "|", many("Dell"), many("Dell Care")));
        return item;
    }

    [Fact]
    public void IssuedUnitsAreInstalledWithTheirSerialNumbers()
    {
        int dept = Db.Department("E. Staff");
        var site = new Site(dept);
        var (indent, item1, item2) = IndentTests.Raise(site);
        Db.Rename(item1, "Cable <2m>");
        site.Open("HardwareIssue.aspx");
        site.Text("ItemsIssue", indent, item1 + "|" + item2 + "|", "2|3|", "||");
        site.Open("HardwareSerialNumbers.aspx");
        Assert.Contains("<option value='" + indent + "'>", site.Text("GetIndentsByDepartment", dept));
        string units = site.Text("GetItems", indent);
        // Two and three units were issued, so five checkbox rows are pending, counted as the split
        // length minus one.
        Assert.Equal(5, units.Split("OnCheckBoxClick(").Length - 1);
        Assert.Contains("<td>Student</td>", units);
        Assert.Contains("<td>E. Staff</td>", units);
        Assert.Contains("<td>Cable &lt;2m&gt;</td>", units);

        string a = Site.Unique("SN"), b = Site.Unique("SN");
        Assert.Equal("Success", site.Text("GenerateItemCodes", indent, item1 + "|" + item1 + "|", "1800|1801|", "14/12/2026|15/12/2026|",
            "31/01/2028|28/02/2028|", a + "|" + b + "|", "Dell|Dell|", "Dell Care|Dell Care|"));
        // Installing two units of the first item leaves three rows pending.
        Assert.Equal(3, site.Text("GetItems", indent).Split("OnCheckBoxClick(").Length - 1);
        // The second unit keeps its own contact number and dates, and the dates come back in ISO
        // form through the text concatenation.
        Assert.Equal("2026-12-15 2028-02-28 Dell Care 1801 Dell", Db.Scalar("select installationdate||' '||warrantyexpireson||' '||serviceprovider||' '||servicecontactnumber||' '||brand from components where itemcode=@p0 and hardwareid=@p1", b, item1));
    }

    [Fact]
    public void ASerialNumberInstalledAlreadyIsRefused()
    {
        string serial = Site.Unique("SN"), other = Site.Unique("SN");
        int item = Install("31/01/2028", serial);
        var site = new Site(Db.Department());
        site.Open("HardwareSerialNumbers.aspx");
        int indent = (int)Db.Scalar("select indentid from components where itemcode=@p0", serial);
        // The second serial of this batch is installed already, and the refusal names it.
        Assert.Equal("Serial number " + serial + " is installed already", site.Text("GenerateItemCodes", indent, item + "|" + item + "|", "1|1|",
            "14/12/2026|14/12/2026|", "31/01/2028|31/01/2028|", other + "|" + serial + "|", "|", "|"));
        // The fresh first serial is not stored either, so a refusal leaves nothing of the batch.
        Assert.Equal(0L, Db.Scalar("select count(*) from components where itemcode=@p0", other));
    }
}
