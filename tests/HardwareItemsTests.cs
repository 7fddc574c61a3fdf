/// <summary>
/// Drives the hardware items page through its Ajax methods and checks items through their whole
/// life: creation, listing by product type, renaming, deletion, refusal of duplicates, and edit and
/// delete rights by role. Each test signs in for a new department and opens the page first, because
/// Site.Open reads the Ajax type that every later call posts.
/// </summary>
public class HardwareItemsTests
{
    [Fact]
    public void ItemIsAddedListedRenamedAndDeleted()
    {
        var site = new Site(Db.Department());
        site.Open("hardwareitems.aspx");
        string name = Site.Unique("usb mouse");
        // Id 0 creates an item, and the reply is the new id as text, which is reused below for the
        // update and the delete.
        string id = site.Text("SaveUpdateItem", 0, name, "H");
        Assert.Contains(">" + Site.Proper(name) + "<", site.Text("GetItems", "H", true, true));
        Assert.DoesNotContain(Site.Proper(name), site.Text("GetItems", "S", true, true));

        // A non-zero id updates in place, so the same id comes back and only the new proper-cased
        // name stays listed.
        Assert.Equal(id, site.Text("SaveUpdateItem", int.Parse(id), name + " pro", "H"));
        string items = site.Text("GetItems", "H", true, true);
        Assert.Contains(">" + Site.Proper(name) + " Pro<", items);
        Assert.DoesNotContain(">" + Site.Proper(name) + "<", items);

        Assert.Equal(id, site.Text("DeleteItem", int.Parse(id)));
        Assert.DoesNotContain(Site.Proper(name), site.Text("GetItems", "H", true, true));
    }

    [Fact]
    public void NameAlreadyThereForTheTypeIsRefused()
    {
        var site = new Site(Db.Department());
        site.Open("hardwareitems.aspx");
        string name = Site.Unique("keyboard");
        site.Text("SaveUpdateItem", 0, name, "H");
        // The duplicate check ignores case, since the upper-cased name is refused, but it applies
        // per product type: the same name under S still returns a numeric id.
        Assert.Equal("Item already exists", site.Text("SaveUpdateItem", 0, name.ToUpper(), "H"));
        Assert.True(int.TryParse(site.Text("SaveUpdateItem", 0, name, "S"), out _));
    }

    [Fact]
    public void OnlyHeadsGetEditAndDelete()
    {
        int dept = Db.Department();
        Assert.Contains("isBUHead = true", new Site(dept, "Head").Open("hardwareitems.aspx"));
        var user = new Site(dept, "Staff");
        Assert.Contains("isBUHead = false", user.Open("hardwareitems.aspx"));
        string id = user.Text("SaveUpdateItem", 0, Site.Unique("cable"), "H");
        // Staff may create an item but get this refusal when they try to delete it.
        Assert.Equal("Only the head of the department can delete", user.Text("DeleteItem", int.Parse(id)));
        string items = user.Text("GetItems", "H", false, false);
        Assert.DoesNotContain("display:block", items);
        // For staff the listing keeps every edit image hidden.
        Assert.Contains("class='editimage' onclick='OnItemEditClick(1)' style='display:none'", items);
    }
}
