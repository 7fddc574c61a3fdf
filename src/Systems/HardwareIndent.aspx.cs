/*
 * Serves a page for raising hardware indents for the department held in the session. On first
 * load, Page_Load fills the staff drop-down. The AJAX methods then build HTML fragments from
 * CAPStoresDAL item lists. GetHardwareItems and FillItems return tables of item rows whose input
 * ids carry the row index. SaveSystemsIndent takes pipe- or tilde-separated strings posted back
 * from those rows, rebuilds them into a DataTable and passes it to InsertUpdateIndent. Each AJAX
 * method creates its own CAPStoresDAL in the objStores field rather than reusing one from
 * Page_Load, since each call runs on a fresh page instance.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;
using Ajax;

public partial class HardwareIndent : System.Web.UI.Page
{
    CAPStoresDAL objStores;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The type is registered on every request, including postbacks, so its AjaxMethod members
        // stay callable from the client.
        Utility.RegisterTypeForAjax(typeof(HardwareIndent));
        if (!IsPostBack)
        {
            // Without a DepartmentId in session the employee list is skipped, and the drop-down
            // holds only the two fixed entries added below.
            if (Session["DepartmentId"] != null)
            {
                CAPEmpDAL objEmp = new CAPEmpDAL();
                ddlStaff.DataTextField = "ShortName";
                ddlStaff.DataValueField = "EmployeeId";
                ddlStaff.DataSource = objEmp.GetEmployeesList(int.Parse(Session["DepartmentId"].ToString()));
                ddlStaff.DataBind();
                ddlStaff.Attributes.Add("onchange", "SetEmployee(this)");
            }
            // "Student" (value 0) is appended after the bound employees, and then "-Select-"
            // (value -1) is put first, so the order is -Select-, the employees, then Student.
            ddlStaff.Items.Add(new System.Web.UI.WebControls.ListItem("Student", "0"));
            ddlStaff.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-Select-", "-1"));
        }

    }
    [AjaxMethod]
    public string GetHardwareItems(bool AllowNew)
    {
        // Builds one table row per item from GetHardwareItems('H'). The first cell is hidden and
        // carries HardwareId. The checkbox, brand, quantity, used-by link and remarks ids are
        // suffixed with the row index i, so row 2 gets chk2, txtBrand2, txtQty2, lnk2 and
        // txtRemarks2. If there are no items, only a message span is returned.
        StringBuilder itmHtml=new StringBuilder();
        objStores = new CAPStoresDAL();
        DataTable dt = objStores.GetHardwareItems('H');
        int count = dt.Rows.Count;
        if (count > 0)
        {
            itmHtml.Append("<table width='96%' cellpadding='2' cellspacing='0' id='tblItems' class='popupTable'><tr align='left' class='gvHeaderStyle'><td style='display:none'>Id</td><td style='width:6%'></td>");
            itmHtml.Append("<td style='width:25%'>Item</td><td style='width:20%'>Brand</td><td style='width:10%' align='right'>Quantity</td><td style='width:20%'>Used By</td><td style='display:none'>TempUsedBy</td><td style='width:15%'>Remarks</td></tr>");
            for (int i = 0; i < count; i++)
            {
                DataRow dr = dt.Rows[i];
                // When AllowNew is false, every checkbox is rendered disabled. The item name is
                // HTML-encoded, while the numeric id is written as is.
                itmHtml.Append("<tr align='left'><td style='display:none'>"+dr["HardwareId"].ToString()+"</td><td><input type='checkbox' id='chk" + i.ToString() + "' onclick='OnClickCheckBox(this)' " + (AllowNew ? "" : "disabled='disabled'") + "/></td><td>" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td>");
                itmHtml.Append("<td><input disabled='disabled' type='text' id='txtBrand" + i.ToString() + "' style='width:96%'/></td>");
                itmHtml.Append("<td align='right'><input disabled='disabled' type='text' id='txtQty" + i.ToString() + "' style='text-align:right' style='width:85%'/></td><td><span id='lnk" + i.ToString() + "' disabled='disabled' onclick='ShowEmployees(this)' class='spanLink'>Select</span></td><td style='display:none'></td>");
                itmHtml.Append("<td><input type='text' style='width:96%' id='txtRemarks" + i.ToString() + "'></td></tr>");
            }
            itmHtml.Append("</table>");
                
        }
        else
        {
            itmHtml.Append("<span class='style24'>There are no items</span>");
        }
        return itmHtml.ToString();
        
    }
    [AjaxMethod (Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string SaveSystemsIndent(string IndentDate, string ItemIds, string BrandNames, string Qtys, string UsedByIds, string strRemarks)
    {
        // Stays empty and is returned as is when the session has no DepartmentId, so nothing is
        // saved in that case.
        string result = "";
        if (Session["DepartmentId"] != null)
        {
            int DeptId = int.Parse(Session["DepartmentId"].ToString());
            DataTable dt = new DataTable();

            // IndentID, QuantityIssued and IssueRemarks are never set below, so they reach
            // InsertUpdateIndent as DBNull in every row.
            dt.Columns.Add("IndentID", Type.GetType("System.Int32"));
            dt.Columns.Add("HardwareID", Type.GetType("System.Int32"));
            dt.Columns.Add("Brand", Type.GetType("System.String"));
            // Quantity is Int16. Setting it from a string that is not numeric, or that is outside
            // -32768..32767, throws at the assignment.
            dt.Columns.Add("Quantity", Type.GetType("System.Int16"));
            dt.Columns.Add("UseBy", Type.GetType("System.Int32"));
            dt.Columns.Add("QuantityIssued");
            dt.Columns.Add("IndentRemarks", Type.GetType("System.String"));
            dt.Columns.Add("IssueRemarks");

            string[] itmIds = ItemIds.Split('|');
            // Brands are split on '~' while the other lists use '|', so the client must join each
            // list with its matching separator.
            string[] brands = BrandNames.Split('~');
            string[] Quantities = Qtys.Split('|');
            string[] strUsedBys = UsedByIds.Split('|');
            string[] Remarks = strRemarks.Split('|');
            // The lists are expected to end with a separator, so the last split element is empty
            // and skipped. For example, "5|7|" gives ["5","7",""], i = 2, and rows are built for j
            // = 0 and 1 only. The other arrays must hold at least as many entries as itmIds, or
            // indexing throws.
            for (int i = itmIds.Length - 1, j = 0; j < i; j++)
            {
                DataRow dr = dt.NewRow();
                dr["HardwareID"] = itmIds[j];
                dr["Brand"] = brands[j];
                dr["Quantity"] = Quantities[j];
                dr["UseBy"] = strUsedBys[j];
                dr["IndentRemarks"] = Remarks[j];
                dt.Rows.Add(dr);
            }
            // The posted date is converted by General.DateConversion before it is stored with the
            // indent.
            IndentDate =General.DateConversion(IndentDate);
            objStores = new CAPStoresDAL();
            result = objStores.InsertUpdateIndent(0, 'C', DeptId, IndentDate, dt);

        }
        return result;
    }
    [AjaxMethod()]
    public string FillItems(string ProductType)
    {
        // Fetches the items for the given ProductType, then renders rows with ProductType 'H' and
        // 'S' as two separate tables. Ids are prefixed H or S and indexed within their own group.
        // The S table labels its quantity column Licenses. If neither group has rows, an empty
        // string is returned.
        StringBuilder StrItems = new StringBuilder();
        objStores = new CAPStoresDAL();
        // char.Parse throws unless ProductType is exactly one character.
        DataTable dt = objStores.GetHardwareItems(char.Parse(ProductType));
        DataRow[] dr = dt.Select("ProductType='H'");
        if (dr.Length > 0)
        {
            StrItems.Append("<table id='tblHItems' width='100%'>");
            StrItems.Append("<tr class='gvHeaderStyle'><td style='display:none'>Id</td><td style='width:5%'></td><td style='width:25%'>Item Name</td>");
            StrItems.Append("<td style='width:20%'>Brand</td><td style='width:20%'>Specifications</td><td style='width:10%' align='right'>Quantity</td><td style='width:10%' align='right'>Unit Rate</td></tr>");
            for (int i = 0; i < dr.Length; i++)
            {
                StrItems.Append("<tr><td style='display:none'>" + dr[i]["HardwareId"].ToString() + "</td>");
                // OnClickPOCheckBox receives the group letter and the row index, matching the
                // Hbrand/Hspec/Hqty/Hrate ids of the same row.
                StrItems.Append("<td><input type='checkbox' id='Hchk" + i.ToString() + "' onclick=\"OnClickPOCheckBox(this,'H'," + i.ToString() + ")\"/></td><td>" + HttpUtility.HtmlEncode(dr[i]["Name"].ToString())+"</td>");
                StrItems.Append("<td><input type='text' id='Hbrand" + i.ToString() + "' disabled='disabled'/></td>");
                StrItems.Append("<td><input type='text' id='Hspec" + i.ToString() + "'  disabled='disabled'/></td>");
                StrItems.Append("<td align='right'><input  id='Hqty" + i.ToString() + "'  type='text' disabled='disabled' style='text-align:right;width:75%'/></td>");
                StrItems.Append("<td align='right'><input type='text' id='Hrate" + i.ToString() + "'  disabled='disabled' style='text-align:right;width:75%'/></td>");

            }
            StrItems.Append("</tr></table><br/>");
        }
        dr = dt.Select("ProductType='S'");
        if (dr.Length > 0)
        {
            StrItems.Append("<table id='tblSItems' width='96%'>");
            StrItems.Append("<tr class='gvHeaderStyle'><td style='display:none'>Id</td><td style='width:5%'></td><td style='width:25%'>Item Name</td>");
            StrItems.Append("<td style='width:20%'>Brand</td><td style='width:20%'>Specifications</td><td style='width:10%' align='right'>Licenses</td><td style='width:10%' align='right'>Unit Rate</td></tr>");
            for (int i = 0; i < dr.Length; i++)
            {
                StrItems.Append("<tr><td style='display:none'>" + dr[i]["HardwareId"].ToString() + "</td>");
                StrItems.Append("<td><input type='checkbox'  id='Schk" + i.ToString() + "' onclick=\"OnClickPOCheckBox(this,'S'," + i.ToString() + ")\"/></td><td>" + HttpUtility.HtmlEncode(dr[i]["Name"].ToString()) + "</td>");
                StrItems.Append("<td><input id='Sbrand" + i.ToString() + "'  type='text' disabled='disabled'/></td>");
                StrItems.Append("<td><input type='text' id='Sspec" + i.ToString() + "'  disabled='disabled'/></td>");
                StrItems.Append("<td align='right'><input type='text' id='Sqty" + i.ToString() + "'  disabled='disabled' style='text-align:right;width:75%'/></td>");
                StrItems.Append("<td align='right'><input type='text' id='Srate" + i.ToString() + "'  disabled='disabled' style='text-align:right;width:75%'/></td>");
            }
            StrItems.Append("</tr></table><br/>");
        }
        return StrItems.ToString();
    }
    
}
