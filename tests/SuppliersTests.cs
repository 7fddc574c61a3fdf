/// <summary>
/// Covers the suppliers page: adding, listing, editing and deleting a supplier, storing names in
/// proper case, refusing duplicates and allowing deletion only to a head. Open signs in and opens
/// the page so that later calls carry its Ajax type. IdOf reads a supplier's hidden id from the
/// grid.
/// </summary>
public class SuppliersTests
{
    static Site Open()
    {
        var site = new Site(Db.Department());
        site.Open("Suppliers.aspx");
        return site;
    }

    static int IdOf(string grid, string name)
    {
        // The name goes into the pattern as it is, so it must contain no regex metacharacters; the
        // generated names here contain none.
        var m = System.Text.RegularExpressions.Regex.Match(grid, @"<td style='display:none'>(\d+)</td><td>" + name + "<");
        Assert.True(m.Success, grid);
        return int.Parse(m.Groups[1].Value);
    }

    [Fact]
    public void SupplierIsAddedListedEditedAndDeleted()
    {
        var site = Open();
        string name = Site.Unique("Acme");
        // Id 0 inserts. The fields map to the grid as name, city, contact person, phone, then
        // hidden address, email and web address.
        Assert.Equal("Success", site.Text("InsertUpdateSupplier", 0, name, "Chennai", "1 Main Road", "Ravi", "98400", "a@acme.in", "acme.in"));
        string grid = site.Text("GetSuppliers", true, true);
        int id = IdOf(grid, Site.Proper(name));
        Assert.Contains(Site.Proper(name) + "</td><td>Chennai</td><td>Ravi</td><td>98400</td><td style='display:none'>1 Main Road</td><td style='display:none'>a@acme.in</td><td style='display:none'>acme.in</td>", grid);

        // Passing the found id updates the same row, so IdOf still returns that id afterwards.
        Assert.Equal("Success", site.Text("InsertUpdateSupplier", id, name, "Madurai", "2 Hill Road", "Ravi", "98401", "b@acme.in", "acme.in"));
        grid = site.Text("GetSuppliers", true, true);
        Assert.Equal(id, IdOf(grid, Site.Proper(name)));
        Assert.Contains(Site.Proper(name) + "</td><td>Madurai</td><td>Ravi</td><td>98401</td><td style='display:none'>2 Hill Road</td>", grid);

        var staff = new Site(Db.Department(), "Staff");
        staff.Open("Suppliers.aspx");
        // A staff role is refused the delete, while the head's session then deletes the supplier.
        Assert.Equal("Only the head of the department can delete", staff.Text("DeleteSupplier", id));
        Assert.Equal("Success", site.Text("DeleteSupplier", id));
        Assert.DoesNotContain(Site.Proper(name), site.Text("GetSuppliers", true, true));
    }

    [Fact]
    public void NamesAreStoredInProperCaseAndADuplicateGivesExists()
    {
        var site = Open();
        string name = Site.Unique("zenith computers");
        Assert.Equal("Success", site.Text("InsertUpdateSupplier", 0, name, "north chennai", "", "ravi kumar", "1", "", ""));
        string grid = site.Text("GetSuppliers", false, false);
        Assert.Contains("<td>North Chennai</td><td>Ravi Kumar</td>", grid);
        int id = IdOf(grid, Site.Proper(name));
        // The duplicate check ignores case and replies "exists", yet resaving under the row's own
        // id succeeds.
        Assert.Equal("exists", site.Text("InsertUpdateSupplier", 0, name.ToUpper(), "", "", "x", "1", "", ""));
        Assert.Equal("Success", site.Text("InsertUpdateSupplier", id, name, "", "", "x", "1", "", ""));
    }
}
