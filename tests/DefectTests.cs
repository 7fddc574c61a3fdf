/// <summary>
/// Tests the defect and repair pages end to end: each test installs components with a chosen
/// warranty end through InstallationTests.Install, calls page methods through Site and checks the
/// replies and the stored rows. Report, the shared setup, installs one component, reports it
/// defective with a fixed description and date, and looks up the new defect's id.
/// </summary>
public class DefectTests
{
    static (Site site, string serial, int id) Report(string warranty)
    {
        string serial = Site.Unique("SN");
        InstallationTests.Install(warranty, serial);
        var site = new Site(Db.Department());
        site.Open("defectivecomponent.aspx");
        // The page takes dd/MM/yyyy, so 10/12/2026 is stored as 10 December 2026 and listed back
        // as 2026-12-10.
        Assert.Equal("Success", site.Text("SaveUpdateDefective", 0, serial, "no display", "10/12/2026"));
        return (site, serial, (int)Db.Scalar("select serialno from defectivecomponents d join components c on c.componentid=d.componentid where itemcode=@p0", serial));
    }

    [Fact]
    public void DefectIsReportedListedEditedAndDeleted()
    {
        var (site, serial, id) = Report("31/01/2099");
        Assert.Contains("<tr><td>" + serial + "</td>", site.Text("getAllDefectives", true, true));
        Assert.Contains("<td>no display</td><td>2026-12-10</td>", site.Text("getAllDefectives", true, true));

        // An edit with an empty date keeps the stored one through coalesce in
        // InsertUpdateDefectiveComponent, so only the description changes.
        Assert.Equal("Success", site.Text("SaveUpdateDefective", id, serial, "flickers", ""));
        Assert.Contains("<td>flickers</td><td>2026-12-10</td>", site.Text("getAllDefectives", true, true));

        var staff = new Site(Db.Department(), "Staff");
        staff.Open("defectivecomponent.aspx");
        Assert.Equal("Only the head of the department can delete", staff.Text("delDefective", id));
        Assert.Equal("Success", site.Text("delDefective", id));
        Assert.DoesNotContain("<tr><td>" + serial + "</td>", site.Text("getAllDefectives", true, true));
    }

    [Fact]
    public void ASerialNumberThatIsNoInstalledComponentIsRefused()
    {
        var site = new Site(Db.Department());
        site.Open("defectivecomponent.aspx");
        string serial = Site.Unique("unknown");
        Assert.Equal("No component is installed with serial number " + serial, site.Text("SaveUpdateDefective", 0, serial, "dead", ""));
    }

    [Fact]
    public void RepairIsRecordedWithItsBillAndNewWarranty()
    {
        // The warranty has already ended, so the new warranty end the repair sets is a visible
        // change.
        var (site, serial, id) = Report("01/01/2020");
        Assert.Contains("<option value=\"" + id + "\">" + serial + "</option>", site.Open("componentrepairs.aspx"));
        // The reply joins problem and action with ~, and the action is still empty at this point.
        Assert.Equal("no display~", site.Text("getDefectDets", id));
        Assert.Equal("Success", site.Text("updateDefective", id, "Y", "reseated"));
        Assert.Equal("no display~reseated", site.Text("getDefectDets", id));

        Assert.Equal("Success", site.Text("reWarranty", id, serial, "HCL", "R-9", "12-Dec-2026", 1200, "99", "30-Jun-2099"));
        // The repair sets status B, whatever updateDefective set, and replaces provider, contact
        // and warranty end with those given for the repair.
        Assert.Equal("2099-06-30 HCL 99 B", Db.Scalar("select warrantyexpireson||' '||serviceprovider||' '||servicecontactnumber||' '||status from components c join defectivecomponents d on d.componentid=c.componentid where serialno=@p0", id));
        Assert.Equal("R-9 2026-12-12 1200", Db.Scalar("select billno||' '||billdate||' '||amount from repairs where serialno=@p0", id));
    }

    [Fact]
    public void CheckWarrantyIsTrueUntilTheWarrantyEnds()
    {
        string inside = Site.Unique("SN"), outside = Site.Unique("SN");
        // A warranty ending today counts as inside because CheckWarranty compares
        // warrantyexpireson>=current_date, and one that ended yesterday is outside.
        InstallationTests.Install(PageDate(DateTime.Today), inside);
        InstallationTests.Install(PageDate(DateTime.Today.AddDays(-1)), outside);
        var site = new Site(Db.Department());
        site.Open("componentrepairs.aspx");
        Assert.True(site.Call("checkStatus", inside).GetBoolean());
        Assert.False(site.Call("checkStatus", outside).GetBoolean());
        Assert.Equal("problem description and Action not found at server", site.Text("getDefectDets", 0));
    }

    static string PageDate(DateTime d) => d.ToString("dd/MM/yyyy");
}
