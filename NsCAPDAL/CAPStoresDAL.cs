using System;
using System.Data;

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
            return Db.Delete("delete from hardwareitems where hardwareid=@p0", HardwareId, HardwareId.ToString(),
                             "Item is in use and cannot be deleted");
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
            return Db.Delete("delete from suppliers where supplierid=@p0", SupplierId, "Success",
                             "Supplier has purchase orders and cannot be deleted");
        }
        #endregion

        #region Indents and issue
        /// <summary>Stores an indent (id 0: a new one; else its lines are replaced) with its lines
        /// (HardwareID, Brand, Quantity, UseBy: an employee or 0 for Student, IndentRemarks); returns its id.</summary>
        public string InsertUpdateIndent(int IndentId, char Module, int DepartmentId, string IndentDate, DataTable Items)
        {
            return Db.InTransaction(con =>
            {
                if (IndentId == 0)
                    IndentId = (int)Db.Command(con, "insert into indents(module, departmentid, indentdate) values(@p0, @p1, @p2) returning indentid", Module, DepartmentId, Date(IndentDate)).ExecuteScalar();
                else
                {
                    Db.Command(con, "update indents set indentdate=@p0 where indentid=@p1", Date(IndentDate), IndentId).ExecuteNonQuery();
                    Db.Command(con, "delete from indentitems where indentid=@p0", IndentId).ExecuteNonQuery();
                }
                foreach (DataRow dr in Items.Rows)
                    Db.Command(con, "insert into indentitems(indentid, hardwareid, brand, quantity, useby, indentremarks) values(@p0, @p1, @p2, @p3, @p4, @p5)",
                        IndentId, Convert.ToInt32(dr["HardwareID"]), dr["Brand"], Convert.ToInt32(dr["Quantity"]), Convert.ToInt32(dr["UseBy"]), dr["IndentRemarks"]).ExecuteNonQuery();
                return IndentId.ToString();
            });
        }

        /// <summary>IndentId of a department's indents that still have quantity to issue.</summary>
        public DataTable GetIndentsForIssue(int DepartmentId, char Module)
        {
            return Db.Table("select indentid from indents i where departmentid=@p0 and module=@p1 and exists(select 1 from indentitems t where t.indentid=i.indentid and t.quantityissued<t.quantity) order by indentid", DepartmentId, Module);
        }

        public DataTable GetIndentItems(int IndentId)
        {
            return Db.Table("select t.hardwareid, h.name, t.brand, t.quantity, t.quantityissued from indentitems t join hardwareitems h on h.hardwareid=t.hardwareid where t.indentid=@p0 order by h.name", IndentId);
        }

        /// <summary>Adds the issued quantities and remarks ('|'-joined, by hardware id) to an indent's lines.</summary>
        public string IssuesToDepartment(int IndentId, char Module, string HardwareIds, string Quantities, string Remarks)
        {
            string[] ids = HardwareIds.Split('|'), qtys = Quantities.Split('|'), remarks = Remarks.Split('|');
            return Db.InTransaction(con =>
            {
                for (int i = 0; i < ids.Length; i++)
                    if (ids[i] != "")
                        Db.Command(con, "update indentitems set quantityissued=quantityissued+@p0, issueremarks=@p1 where indentid=@p2 and hardwareid=@p3",
                            int.Parse(qtys[i]), remarks[i], IndentId, int.Parse(ids[i])).ExecuteNonQuery();
                return "Success";
            });
        }
        #endregion

        #region Purchase orders and receipts
        /// <summary>An empty PoNumber lists a department's orders of a product type from a supplier
        /// (PoId, PoNumber, PoDate); else that order's lines (poid, podate, ProductType, HardwareId,
        /// Name, Brand, Specifications, Quantity, UnitRate).</summary>
        public DataTable getPurchaseOrderListOrDetails(int DepartmentId, string ProductType, int SupplierId, string PoNumber)
        {
            if (PoNumber == "")
                return Db.Table("select poid, ponumber, to_char(podate, 'DD/MM/YYYY') as podate from purchaseorders where departmentid=@p0 and producttype=@p1 and supplierid=@p2 order by poid", DepartmentId, ProductType, SupplierId);
            return Db.Table("select p.poid, to_char(p.podate, 'DD/MM/YYYY') as podate, h.producttype, l.hardwareid, h.name, l.brand, l.specifications, l.quantity, l.unitrate"
                + " from purchaseorders p join poitems l on l.poid=p.poid join hardwareitems h on h.hardwareid=l.hardwareid"
                + " where p.departmentid=@p0 and p.producttype=@p1 and p.supplierid=@p2 and p.ponumber=@p3 order by h.name", DepartmentId, ProductType, SupplierId, PoNumber);
        }

        /// <summary>Stores an order (id 0: a new one; else it is updated and its lines replaced) with
        /// its lines (HardwareID, Brand, Specifications, Quantity, UnitRate); returns Success.</summary>
        public string InsertSystemsPO(int PoId, string PoNumber, int DepartmentId, char ProductType, int SupplierId, string PoDate, DataTable Items)
        {
            if (Convert.ToInt64(Db.Scalar("select count(*) from purchaseorders where ponumber=@p0 and poid<>@p1", PoNumber, PoId)) > 0)
                return "PO number already exists";
            return Db.InTransaction(con =>
            {
                if (PoId == 0)
                    PoId = (int)Db.Command(con, "insert into purchaseorders(ponumber, podate, departmentid, producttype, supplierid) values(@p0, @p1, @p2, @p3, @p4) returning poid",
                        PoNumber, Date(PoDate), DepartmentId, ProductType, SupplierId).ExecuteScalar();
                else
                {
                    Db.Command(con, "update purchaseorders set ponumber=@p0, podate=@p1, supplierid=@p2 where poid=@p3", PoNumber, Date(PoDate), SupplierId, PoId).ExecuteNonQuery();
                    Db.Command(con, "delete from poitems where poid=@p0", PoId).ExecuteNonQuery();
                }
                foreach (DataRow dr in Items.Rows)
                    Db.Command(con, "insert into poitems(poid, hardwareid, brand, specifications, quantity, unitrate) values(@p0, @p1, @p2, @p3, @p4, @p5)",
                        PoId, dr["HardwareID"], dr["Brand"], dr["Specifications"], Convert.ToDecimal(dr["Quantity"]), Convert.ToDecimal(dr["UnitRate"])).ExecuteNonQuery();
                return "Success";
            });
        }

        /// <summary>POId, PONumber of every order.</summary>
        public DataTable GetSystemsPOList()
        {
            return Db.Table("select poid, ponumber from purchaseorders order by poid");
        }

        /// <summary>An order's lines with what has been received so far (RecQty).</summary>
        public DataTable GetPODetailsForReceipts(int PoId)
        {
            return Db.Table("select p.podate, l.hardwareid, h.name, l.brand, l.specifications, l.quantity as orderqty,"
                + " (select coalesce(sum(r.quantity), 0) from receiptitems r join receipts b on b.receiptid=r.receiptid where b.poid=p.poid and r.hardwareid=l.hardwareid) as recqty"
                + " from purchaseorders p join poitems l on l.poid=p.poid join hardwareitems h on h.hardwareid=l.hardwareid where p.poid=@p0 order by h.name", PoId);
        }

        /// <summary>Stores a bill against an order with the quantities received (ItemId, RecQty); returns Success.</summary>
        public string InsertSystemsReceipt(int PoId, string BillNo, string BillDate, double Amount, DataTable Items, string OtherCharges)
        {
            return Db.InTransaction(con =>
            {
                int id = (int)Db.Command(con, "insert into receipts(poid, billno, billdate, amount, othercharges) values(@p0, @p1, @p2, @p3, @p4) returning receiptid",
                    PoId, BillNo, Date(BillDate), Amount, OtherCharges).ExecuteScalar();
                foreach (DataRow dr in Items.Rows)
                    Db.Command(con, "insert into receiptitems(receiptid, hardwareid, quantity) values(@p0, @p1, @p2)", id, dr["ItemId"], decimal.Parse(dr["RecQty"].ToString())).ExecuteNonQuery();
                return "Success";
            });
        }
        #endregion

        #region Installed components
        /// <summary>IndentId of a department's indents with issued items not yet installed.</summary>
        public DataTable GetIndentsForInstallation(int DepartmentId)
        {
            return Db.Table("select indentid from indents i where departmentid=@p0 and exists(select 1 from indentitems t where t.indentid=i.indentid and t.quantityissued>" + InstalledQty + ") order by indentid", DepartmentId);
        }

        /// <summary>An indent's lines with the quantities issued and installed; User is the staff member or Student.</summary>
        public DataTable GetItemsForInstallation(int IndentId)
        {
            return Db.Table("select t.hardwareid, h.name, t.brand, coalesce(e.shortname, 'Student') as \"User\", t.quantityissued as issueqty, " + InstalledQty + " as installedqty"
                + " from indentitems t join hardwareitems h on h.hardwareid=t.hardwareid left join employees e on e.employeeid=t.useby where t.indentid=@p0 order by h.name", IndentId);
        }

        /// <summary>Stores one installed component a row (HardwareId, Brand, WarrantyExpiresOn, ItemCode:
        /// its serial number, InstallationDate, ServiceProvider, ServiceContactNumber); returns Success,
        /// or a message when a serial number is installed already.</summary>
        public string InsertInstallingComponents(int IndentId, DataTable Components)
        {
            foreach (DataRow dr in Components.Rows)
                if (Convert.ToInt64(Db.Scalar("select count(*) from components where itemcode=@p0", dr["ItemCode"])) > 0)
                    return "Serial number " + dr["ItemCode"] + " is installed already";
            return Db.InTransaction(con =>
            {
                foreach (DataRow dr in Components.Rows)
                    Db.Command(con, "insert into components(indentid, hardwareid, itemcode, brand, installationdate, warrantyexpireson, serviceprovider, servicecontactnumber) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                        IndentId, dr["HardwareId"], dr["ItemCode"], dr["Brand"], Date(dr["InstallationDate"].ToString()), Date(dr["WarrantyExpiresOn"].ToString()),
                        dr["ServiceProvider"], dr["ServiceContactNumber"]).ExecuteNonQuery();
                return "Success";
            });
        }
        /// <summary>Components in warranty ('I': up to today or later) or out of it ('O'): table 0
        /// HardwareId, Name of their items; table 1 HardwareId, ItemCode, ServiceProvider,
        /// ServiceContactNumber, Warranty.</summary>
        public DataSet GetWarrantyItems(char InOut)
        {
            string which = InOut == 'I' ? "c.warrantyexpireson>=current_date" : "not coalesce(c.warrantyexpireson>=current_date, false)";
            DataSet ds = new DataSet();
            ds.Tables.Add(Db.Table("select distinct h.hardwareid, h.name from components c join hardwareitems h on h.hardwareid=c.hardwareid where " + which + " order by h.name"));
            ds.Tables.Add(Db.Table("select c.hardwareid, c.itemcode, c.serviceprovider, c.servicecontactnumber, to_char(c.warrantyexpireson, 'DD-MM-YYYY') as warranty from components c where " + which + " order by c.itemcode"));
            return ds;
        }

        /// <summary>Every installed component: Name, ItemCode, Brand, InstallationDate, Warranty.</summary>
        public DataTable GetSystemItems()
        {
            return Db.Table("select h.name, c.itemcode, c.brand, to_char(c.installationdate, 'DD-MM-YYYY') as installationdate, to_char(c.warrantyexpireson, 'DD-MM-YYYY') as warranty"
                + " from components c join hardwareitems h on h.hardwareid=c.hardwareid order by h.name, c.itemcode");
        }

        /// <summary>Gives the components whose serial numbers (SerialNo) are listed a maintenance
        /// contract: provider, contact and warranty end; returns Success.</summary>
        public string UpdateAMCDetails(string ServiceProvider, string ContactNumber, string WarrantyDate, DataTable SerialNos)
        {
            return Db.InTransaction(con =>
            {
                foreach (DataRow dr in SerialNos.Rows)
                    Db.Command(con, "update components set serviceprovider=@p0, servicecontactnumber=@p1, warrantyexpireson=@p2 where itemcode=@p3",
                        ServiceProvider, ContactNumber, Date(WarrantyDate), dr["SerialNo"]).ExecuteNonQuery();
                return "Success";
            });
        }

        /// <summary>Name, Brand, Warranty, ServiceProvider, ServiceContactNumber of an installed component.</summary>
        public DataTable GetComponentDetails(string SerialNo)
        {
            return Db.Table("select h.name, c.brand, to_char(c.warrantyexpireson, 'DD-MM-YYYY') as warranty, c.serviceprovider, c.servicecontactnumber"
                + " from components c join hardwareitems h on h.hardwareid=c.hardwareid where c.itemcode=@p0", SerialNo);
        }

        /// <summary>Whether a component is under warranty today.</summary>
        public bool CheckWarranty(string SerialNo)
        {
            return Convert.ToInt64(Db.Scalar("select count(*) from components where itemcode=@p0 and warrantyexpireson>=current_date", SerialNo)) > 0;
        }
        #endregion

        #region Defects and repairs
        /// <summary>SerialNo (the defect's id), ComponentSerialNo, Name, ProblemDescription, DefunctSince.</summary>
        public DataTable GetDefectiveComponents()
        {
            return Db.Table("select d.serialno, c.itemcode as componentserialno, h.name, d.problemdescription, to_char(d.defunctsince, 'YYYY-MM-DD') as defunctsince"
                + " from defectivecomponents d join components c on c.componentid=d.componentid join hardwareitems h on h.hardwareid=c.hardwareid order by d.serialno");
        }

        /// <summary>Reports (id 0) or edits a defect of an installed component; an edit without a
        /// date keeps the one it had. Returns Success, or a message for an unknown serial number.</summary>
        public string InsertUpdateDefectiveComponent(int SerialId, string ComponentSerialNo, string Description, string DefunctDate)
        {
            object component = Db.Scalar("select componentid from components where itemcode=@p0", ComponentSerialNo);
            if (component == null)
                return "No component is installed with serial number " + ComponentSerialNo;
            if (SerialId == 0)
                Db.Exec("insert into defectivecomponents(componentid, problemdescription, defunctsince) values(@p0, @p1, @p2)", component, Description, Date(DefunctDate));
            else
                Db.Exec("update defectivecomponents set componentid=@p0, problemdescription=@p1, defunctsince=coalesce(@p2, defunctsince) where serialno=@p3", component, Description, Date(DefunctDate), SerialId);
            return "Success";
        }

        public string DeleteDefectiveComponent(int SerialId)
        {
            return Db.Delete("delete from defectivecomponents where serialno=@p0", SerialId, "Success",
                             "The defect has a repair recorded and cannot be deleted");
        }

        public DataTable GetComponentProblemAndAction(int SerialId)
        {
            return Db.Table("select problemdescription, actiontaken from defectivecomponents where serialno=@p0", SerialId);
        }

        /// <summary>Records a defect's repair outcome: N (not repaired), Y (repaired, no bill) or B (repaired, bill).</summary>
        public string UpdateDefectiveComponentStatus(int SerialId, char Status, string ActionTaken)
        {
            Db.Exec("update defectivecomponents set status=@p0, actiontaken=@p1 where serialno=@p2", Status, ActionTaken, SerialId);
            return "Success";
        }

        /// <summary>Stores a repair with its bill and gives the component its new provider, contact and warranty end.</summary>
        public string InsertRepairedComponentDetails(int SerialId, string ComponentSerialNo, string ServiceProvider, string BillNo, string BillDate,
                                                     int Amount, string ContactNumber, string Warranty)
        {
            return Db.InTransaction(con =>
            {
                Db.Command(con, "insert into repairs(serialno, serviceprovider, billno, billdate, amount, contactnumber, warrantyupto) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    SerialId, ServiceProvider, BillNo, Date(BillDate), Amount, ContactNumber, Date(Warranty)).ExecuteNonQuery();
                Db.Command(con, "update defectivecomponents set status='B' where serialno=@p0", SerialId).ExecuteNonQuery();
                Db.Command(con, "update components set serviceprovider=@p0, servicecontactnumber=@p1, warrantyexpireson=coalesce(@p2, warrantyexpireson) where itemcode=@p3",
                    ServiceProvider, ContactNumber, Date(Warranty), ComponentSerialNo).ExecuteNonQuery();
                return "Success";
            });
        }
        #endregion
    }
}
