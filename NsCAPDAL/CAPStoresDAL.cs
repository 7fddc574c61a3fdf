using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>
    /// Stores data of the Systems module: hardware and software items, suppliers, indents and their
    /// issue, purchase orders and receipts, installed components, defects and repairs. Dates come in
    /// as yyyy-MM-dd text (General.DateConversion); an empty date is stored as null.
    /// </summary>
    public class CAPStoresDAL
    {
        const string InstalledQty = "(select count(*) from components c where c.indentid=t.indentid and c.hardwareid=t.hardwareid)";

        static object Date(string value)
        {
            return string.IsNullOrEmpty(value) ? (object)DBNull.Value : DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Items
        public DataTable GetHardwareItems(char ProductType)
        {
            return Db.Table("select hardwareid, name, producttype from hardwareitems where producttype=@p0 order by name", ProductType);
        }

        /// <summary>Adds (id 0) or renames an item; returns its id, or a message when the name is taken.</summary>
        public string InsertUpdateHardwareItem(int HardwareId, string Name, char ProductType)
        {
            if (Convert.ToInt64(Db.Scalar("select count(*) from hardwareitems where lower(name)=lower(@p0) and producttype=@p1 and hardwareid<>@p2", Name, ProductType, HardwareId)) > 0)
                return "Item already exists";
            if (HardwareId == 0)
                return Db.Scalar("insert into hardwareitems(name, producttype) values(@p0, @p1) returning hardwareid", Name, ProductType).ToString();
            Db.Exec("update hardwareitems set name=@p0 where hardwareid=@p1", Name, HardwareId);
            return HardwareId.ToString();
        }

        /// <summary>Returns the deleted item's id, or a message when the item is in use.</summary>
        public string DeleteHardwareItem(int HardwareId)
        {
            try
            {
                Db.Exec("delete from hardwareitems where hardwareid=@p0", HardwareId);
                return HardwareId.ToString();
            }
            catch (PostgresException ex) when (ex.SqlState == "23503")
            {
                return "Item is in use and cannot be deleted";
            }
        }
        #endregion

        #region Suppliers
        public DataTable GetSuppliers(char Module)
        {
            return Db.Table("select supplierid, suppliername, location, contactperson, phone, address, emailid, website from suppliers where module=@p0 order by suppliername", Module);
        }

        /// <summary>Adds (id 0) or updates a supplier; returns Success, or exists when the name is taken.</summary>
        public string InsertUpdateSupplier(int SupplierId, string Name, string Location, string Address, string ContactPerson,
                                           string Phone, string Email, string Website, char Module)
        {
            if (Convert.ToInt64(Db.Scalar("select count(*) from suppliers where lower(suppliername)=lower(@p0) and module=@p1 and supplierid<>@p2", Name, Module, SupplierId)) > 0)
                return "exists";
            if (SupplierId == 0)
                Db.Exec("insert into suppliers(suppliername, location, address, contactperson, phone, emailid, website, module) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                        Name, Location, Address, ContactPerson, Phone, Email, Website, Module);
            else
                Db.Exec("update suppliers set suppliername=@p0, location=@p1, address=@p2, contactperson=@p3, phone=@p4, emailid=@p5, website=@p6 where supplierid=@p7",
                        Name, Location, Address, ContactPerson, Phone, Email, Website, SupplierId);
            return "Success";
        }

        public string DeleteSupplier(int SupplierId)
        {
            try
            {
                Db.Exec("delete from suppliers where supplierid=@p0", SupplierId);
                return "Success";
            }
            catch (PostgresException ex) when (ex.SqlState == "23503")
            {
                return "Supplier has purchase orders and cannot be deleted";
            }
        }
        #endregion
    }
}
