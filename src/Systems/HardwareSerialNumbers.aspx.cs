/*
 * Supports recording installation details for issued hardware. Page_Load lists departments.
 * GetIndentsByDepartment returns a list box of that department's indents awaiting installation.
 * GetItems expands each indent item into one editable row per unit still to be installed.
 * GenerateItemCodes takes the pipe-separated values posted from those rows, builds a DataTable and
 * passes it, with the indent id, to InsertInstallingComponents. The DAL result is returned
 * unchanged.
 */
using System;
using Ajax;
using NsCAPDAL;
using System.Data;
using System.Text;
using System.Web;

public partial class HardwareSerialNumbers : System.Web.UI.Page
{
    CAPStoresDAL objStores;
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The type is registered on every request, so the AJAX methods below stay callable after
        // postbacks too.
        Utility.RegisterTypeForAjax(typeof(HardwareSerialNumbers));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            ddlDepartment.DataTextField = "DepartmentName";
            ddlDepartment.DataValueField = "DepartmentId";
            ddlDepartment.DataSource = objAdmin.GetDepartments(0);
            ddlDepartment.DataBind();
            // The placeholder uses value 0, which is distinct from the department ids the client
            // passes to GetIndentsByDepartment.
            ddlDepartment.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-Select-", "0"));
            ddlDepartment.Attributes.Add("onchange", "FillIndents(this)");

            // The master page's body element gets an onload handler, so client start-up script
            // runs on first load.
            System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "InstallationOnLoad()");
        }
    }
    [AjaxMethod()]
    public string GetIndentsByDepartment(int DepartmentId)
    {
        // Returns an empty string when the department has no indents for installation. Otherwise
        // the returned list box shows each IndentId as both its text and its value.
        StringBuilder StrHtml = new StringBuilder();
        objStores = new CAPStoresDAL();

        DataTable dt = objStores.GetIndentsForInstallation(DepartmentId);
        int count = dt.Rows.Count;
        if (count > 0)
        {
            StrHtml.Append("<select id='ddlIndents' size='3' style='width:25%' onclick='OnIndentClick()' onkeypress='ShowItems(this)'>");
            for (int j = 0; j < count; j++)
            {
                DataRow dr = dt.Rows[j];
                StrHtml.Append("<option value='" + dr["IndentId"].ToString() + "'>" + dr["IndentId"].ToString() + "</option>");
            }
            StrHtml.Append("</select>");
        }
        return StrHtml.ToString();
    }
    [AjaxMethod()]
    public string GetItems(int IndentId)
    {
        // For each item row, pending = IssueQty - InstalledQty, and one input row is emitted per
        // pending unit. For example, issued 3 and installed 1 gives 2 rows with j = 0 and 1. Rows
        // with nothing pending add no lines, so the table can hold only its header and buttons
        // when every item is fully installed.
        StringBuilder itmHtml = new StringBuilder();
        objStores = new CAPStoresDAL();
        DataTable dt = objStores.GetItemsForInstallation(IndentId);
        int count = dt.Rows.Count;
        if (count > 0)
        {
            itmHtml.Append("<table width='100%' cellpadding='1' cellspacing='1' id='tblItems'><tr class='gvHeaderStyle' align='left'><td style='display:none'></td><td style='width:5%'></td>");
            itmHtml.Append("<td style='width:20%'>Item</td><td style='width:10%'>Brand</td>");
            itmHtml.Append("<td style='width:15%'>Serial No</td><td style='width:10%'>User</td>");
            itmHtml.Append("<td style='width:15%' valign='top'>Install Date</td><td>Service Provider</td><td style='width:10%'>Contact No</td><td style='width:15%'>Warranty Expires On</td></tr>");
            for (int i = 0; i < count; i++)
            {
                DataRow dr = dt.Rows[i];
                int IssuedQty = int.Parse(dr["IssueQty"].ToString());
                int InstalledQty = int.Parse(dr["InstalledQty"].ToString());
                int PendingQty = IssuedQty - InstalledQty;
                if (PendingQty > 0)
                {
                    for (int j = 0; j < PendingQty; j++)
                    {
                        // Input ids join the item index i and the unit index j, for example chk10
                        // for item 1, unit 0. The hidden first cell repeats HardwareId for each
                        // unit row.
                        itmHtml.Append("<tr align='left'><td style='display:none'>" + dr["HardwareId"].ToString() + "</td><td><input type='checkbox' id='chk" + i.ToString() + j.ToString() + "' onclick='OnCheckBoxClick(this," + j.ToString() + ")'/></td><td>" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td>");
                        itmHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Brand"].ToString()) + "</td><td><input type='text' id='txtsr" + i.ToString() + j.ToString() + "' disabled='disabled' style='width:90%'/></td>");
                        itmHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["User"].ToString()) + "</td>");
                        // The install date field is read-only and defaults to
                        // General.ConvertUTCTimeToIndianTime() formatted as dd/MM/yyyy. It can be
                        // changed only through the date picker.
                        itmHtml.Append("<td align='right'><input type='text' id='dtpInstall" + i.ToString() + j.ToString() + "' readonly='readonly' value='" + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "' style='width:65%'/><a href='javascript:void(0)' onclick=\"OnDatePickerClick(" + i.ToString() + "," + j.ToString() + ",'I')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG" + i.ToString() + j.ToString() + "' /></a></td><td><input type='text' id='txtProvider" + i.ToString() + j.ToString() + "' disabled='disabled'/></td>");
                        itmHtml.Append("<td><input type='text' maxlength='15' id='contNo" + i.ToString() + j.ToString() + "' style='width:98%' disabled='disabled'/></td>");
                        itmHtml.Append("<td align='right'><input type='text' id='dtpWarranty" + i.ToString() + j.ToString() + "' readonly='readonly' style='width:65%'/><a href='javascript:void(0)' onclick=\"OnDatePickerClick(" + i.ToString() + "," + j.ToString() + ",'W')\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG" + i.ToString() + j.ToString() + "' /></a></td></tr>");
                    }
                }
            }
            itmHtml.Append("<tr><td colspan='7'><hr/></td></tr><tr><td colspan='8'><input type='button'  class='buttonStyle' value='Install' onclick='InstallItems()'/>&nbsp;<input type='button' class='buttonStyle' id='btnCancel' value='Cancel' onclick='InstallCancelClick()'/></td></tr></table>");

        }
        else
        {
            itmHtml.Append("<span>There are no items for installation</span>");
        }
        return itmHtml.ToString();

    }
    [AjaxMethod()]
    public string GenerateItemCodes(int IndentId, string HardwareIds, string contactNos, string Dates, string Warranties, string serialNos, string brands, string providers)
    {
        objStores = new CAPStoresDAL();

        string[] itemIds = HardwareIds.Split('|');
        string[] warrnties = Warranties.Split('|');
        string[] contNos = contactNos.Split('|');
        string[] installDates = Dates.Split('|');
        string[] itemcos = serialNos.Split('|');
        string[] brds = brands.Split('|');
        string[] provders = providers.Split('|');

        DataTable dtC = new DataTable();
        dtC.Columns.Add("HardwareId", typeof(int));
        dtC.Columns.Add("Brand", typeof(string));
        dtC.Columns.Add("WarrantyExpiresOn", typeof(string));
        dtC.Columns.Add("ItemCode", typeof(string));
        dtC.Columns.Add("InstallationDate", typeof(string));
        dtC.Columns.Add("ServiceProvider", typeof(string));
        dtC.Columns.Add("ServiceContactNumber", typeof(string));


        // Each list is expected to end with '|', so its final empty element is dropped. For
        // example, "4|4|" gives two rows. int.Parse throws on a non-numeric id, and shorter
        // parallel lists throw when indexed.
        for (int j = 0; j < itemIds.Length - 1; j++)
        {
            DataRow dr = dtC.NewRow();
            dr["HardwareId"] = int.Parse(itemIds[j]);
            dr["Brand"] = brds[j];
            // Both warranty and install dates go through General.DateConversion and are stored as
            // strings in the table.
            dr["WarrantyExpiresOn"] = General.DateConversion(warrnties[j]);
            dr["ItemCode"] = itemcos[j];
            dr["InstallationDate"] =General.DateConversion(installDates[j]);
            dr["ServiceProvider"] =provders[j];
            dr["ServiceContactNumber"] =contNos[j];

            dtC.Rows.Add(dr);
        }
        return objStores.InsertInstallingComponents(IndentId, dtC);
    }
}
