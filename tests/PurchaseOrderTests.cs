/// <summary>
/// Exercises the purchase order page: saving an order with lines, listing a supplier's orders,
/// opening one order by number and updating it. It also checks refusals when the session has no
/// department. Save is shared with the receipt tests. Line data go as parallel string arrays, which
/// Site.Call posts as repeated fields under one name, so the nth entry of each array belongs to the
/// nth line.
/// </summary>
public class PurchaseOrderTests
{
    /// <summary>Saves a new order of two new items (quantities 2 and 3) through the page.</summary>
    public static (string number, int supplier, int item1, int item2) Save(Site site)
    {
        int supplier = Db.Supplier(), item1 = Db.Item(), item2 = Db.Item();
        string number = Site.Unique("PO");
        site.Open("HardwarePoNew.aspx");
        // Order id 0 creates an order. The arguments are number, supplier and date, then per-line
        // arrays of item ids, free text, brands, quantities and amounts, and last the product
        // type.
        Assert.Equal("Success", site.Text("SaveSystemsPO", 0, number, supplier, "14/12/2026", new[] { item1 + "", item2 + "" },
            new[] { "i5", "" }, new[] { "Dell", "HP" }, new[] { "2", "3" }, new[] { "1500.5", "20" }, "H"));
        return (number, supplier, item1, item2);
    }

    [Fact]
    public void OrderIsSavedListedOpenedAndUpdated()
    {
        var site = new Site(Db.Department());
        var (number, supplier, item1, item2) = Save(site);
        // An empty number lists all of the supplier's orders for the type, while a number opens
        // that order's lines.
        Assert.Contains(">" + number + "</span></td><td>14/12/2026</td>", site.Text("getPos", "H", supplier, "", true, true));

        string order = site.Text("getPos", "H", supplier, number, true, true);
        Assert.Contains("value='" + item1 + "' /></td>", order);
        Assert.Contains("value='" + item2 + "' /></td>", order);
        Assert.Contains("value='Dell' ", order);
        Assert.Contains("value='1500.5' ", order);
        // The opened order is the line grid, then '~', then a further table.
        Assert.Contains("~<table", order);
        // The order's database id sits in a hidden span, and updates must pass it instead of 0.
        string poId = System.Text.RegularExpressions.Regex.Match(order, "<span style='display:none;' id='spnPoId'>(\\d+)</span>").Groups[1].Value;

        // The update resends only the first line, so the second line is dropped and a single
        // poitems row remains.
        Assert.Equal("Success", site.Text("SaveSystemsPO", int.Parse(poId), number, supplier, "15/12/2026", new[] { item1 + "" },
            new[] { "i7" }, new[] { "Dell" }, new[] { "7" }, new[] { "1400" }, "H"));
        order = site.Text("getPos", "H", supplier, number, true, true);
        Assert.Contains("id='spnPoDate'>15/12/2026<", order);
        Assert.Contains("value='7' style='width:80%'", order);
        Assert.DoesNotContain("value='" + item2 + "' /></td>", order);
        Assert.Equal(1L, Db.Scalar("select count(*) from poitems where poid=@p0", int.Parse(poId)));
    }

    [Fact]
    public void HardwareAndSoftwareLinesShareOneGrid()
    {
        var site = new Site(Db.Department());
        int supplier = Db.Supplier(), item = Db.Item("H"), software = Db.Item("S");
        string number = Site.Unique("PO");
        site.Open("HardwarePoNew.aspx");
        Assert.Equal("Success", site.Text("SaveSystemsPO", 0, number, supplier, "14/12/2026", new[] { item + "", software + "" },
            new[] { "", "" }, new[] { "", "" }, new[] { "1", "1" }, new[] { "1", "1" }, "H"));
        // The part before '~' is the line grid alone.
        string grid = site.Text("getPos", "H", supplier, number, true, true).Split('~')[0];
        Assert.Contains("<input type='text' id='ctlid_1'  value='" + item + "' />", grid);
        // A software item line appears in the same single table as the hardware line, although the
        // listing asks for H.
        Assert.Equal(1, grid.Split("</table>").Length - 1);
        // The last row's delete link carries index 2, so rows are numbered from 1.
        Assert.EndsWith("OnFurnitureDeleteClick(2)'>Delete</span></td></tr></table><br/>", grid);
    }

    [Fact]
    public void OrdersAreTheDepartmentsOwn()
    {
        var (number, supplier, _, _) = Save(new Site(Db.Department()));
        var other = new Site(Db.Department());
        other.Open("HardwarePoNew.aspx");
        string list = other.Text("getPos", "H", supplier, "", true, true);
        // Another department's listing omits the order but still renders the save button.
        Assert.DoesNotContain(number, list);
        Assert.Contains("id='btnSave' value='Save'", list);
    }

    [Fact]
    public void WithoutADepartmentTheSessionHasExpired()
    {
        var site = new Site(null);
        site.Open("HardwarePoNew.aspx");
        Assert.Equal("Sorry,your session has expired", site.Text("SaveSystemsPO", 0, "X", Db.Supplier(), "14/12/2026",
            new[] { Db.Item() + "" }, new[] { "" }, new[] { "" }, new[] { "1" }, new[] { "1" }, "H"));
        // The two methods word the expired-session message differently.
        Assert.Equal("Sorry! Your session has been expired.", site.Text("getPos", "H", 1, "", true, true));
    }
}
