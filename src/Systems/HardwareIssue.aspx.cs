/*
 * Serves the hardware issue screen, where items on a department's indents are issued. Page_Load
 * fills the department list once and wires the client handlers. Script then calls GetIndents for a
 * department's indent ids as a select box, and GetIndentItems for one indent's item table with
 * editable quantities. ItemsIssue receives the chosen ids, quantities and remarks as strings and
 * passes them unchanged to CAPStoresDAL.IssuesToDepartment, returning its result text. Each Ajax
 * method creates its own DAL object rather than relying on the fields set in Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class HardwareIssue :System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    CAPStoresDAL objStores;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(HardwareIssue));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            lstDept.DataTextField = "DepartmentName";
            lstDept.DataValueField = "DepartmentId";
            lstDept.DataSource = objAdmin.GetDepartments(0);
            lstDept.DataBind();
            // Client handler names set here and in the generated markup below must match functions
            // in the page's script.
            lstDept.Attributes.Add("onclick", "ShowIndents()");
            // The body tag belongs to the master page, so the onload handler is attached through
            // the master's MasterBody control.
            HtmlGenericControl Body = (HtmlGenericControl)Master.FindControl("MasterBody");
            Body.Attributes.Add("onload", "IssuesOnLoad()");
        }
    }

    [AjaxMethod]
    public string GetIndents(int DeptId)
    {
        objStores = new CAPStoresDAL();
        StringBuilder strRes=new StringBuilder();
        DataTable dtIndents = objStores.GetIndentsForIssue(DeptId, 'C');
        int RowsCount = dtIndents.Rows.Count;
        // Script reads the select through its id ddlIndents. A department with no indents still
        // gets an empty select rather than a message.
        strRes.Append("<select id='ddlIndents' style='width:98%' size='3' onclick='OnIndentClick()' onkeypress='ShowIndentItems()'>");
            for (int i = 0; i < RowsCount; i++)
            {
                string Id = dtIndents.Rows[i]["IndentId"].ToString();
                strRes.Append("<option value='" + Id + "'>" + Id + "</option>");
            }
        strRes.Append("</select>");
        return strRes.ToString();
    }

    [AjaxMethod]
    public string GetIndentItems(int IndentId,bool AllowNew)
    {
        StringBuilder strRes = new StringBuilder();
        objStores=new CAPStoresDAL();
        DataTable dtItems = objStores.GetIndentItems(IndentId);
        int RowsCount = dtItems.Rows.Count;
        // When the indent has no items, an empty string is returned instead of a table.
        if (RowsCount > 0)
        {
            // The first column is hidden and holds each row's HardwareId for script to read. When
            // AllowNew is false, the select-all box, the row boxes and the Issue button are
            // rendered disabled, while Cancel stays usable.
            strRes.Append("<table id='tblItems' cellspacing='2' width='100%' cellpadding='2'><tr class='gvHeaderStyle' align='left'><td style='display:none'>Id</td>"
                         + "<td style='width:6%'><input type='checkbox' id='chkAll' onclick=OnClickHeaderCheckBox('tblItems',1,this)  "
                         + (AllowNew ? "" : "disabled='disabled'") + " />All</td>");
            strRes.Append("<td style='width:25%'>Item</td>"
                        + "<td style='width:20%'>Brand</td>"
                        + "<td style='width:10%' align='right'>Quantity</td>"
                        + "<td style='width:10%' align='right'>Issued.Qty</td>"
                        + "<td style='width:10%' align='right'>Issuing.Qty</td>"
                        + "<td>Remarks</td></tr>");

            for (int i = 0; i < RowsCount; i++)
            {
                DataRow dr = dtItems.Rows[i];
                // Both quantities must parse as integers. Pending is their difference: Quantity 10
                // and QuantityIssued 4 prefill 6 in the Issuing.Qty box.
                int Qty = int.Parse(dr["Quantity"].ToString());
                int QtyIssued = int.Parse(dr["QuantityIssued"].ToString());
                int QtyPending = Qty - QtyIssued;
                // Control ids carry the row index i (chk0, txtqty0, txtremarks0), which pairs each
                // checkbox with its quantity and remarks boxes. Both text boxes start disabled.
                strRes.Append("<tr align='left'><td style='display:none'>" + dr["HardwareId"].ToString() + "</td>"
                            + "<td><input type='checkbox' id='chk" + i.ToString()
                            + "' onclick=\"OnClickRowCheckBox('tblItems',1);OnIssueCheckClick(this);\"  onpropertychange='OnIssueCheckClick(this)'  " + (AllowNew ? "" : "disabled='disabled'")
                            + "/></td>"
                            + "<td>" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td>");
                strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["Brand"].ToString()) + "</td>"
                                + "<td align='right'>" + Qty.ToString() + "</td>"
                                + "<td align='right'>" + QtyIssued.ToString() + "</td>"
                                + "<td align='right'><input type='text' id='txtqty"
                                + i.ToString() + "' value='" + QtyPending + "' disabled='disabled' style='text-align:right;width:50%'/></td>"
                                + "<td><input type='text' style='width:90%' disabled='disabled' id='txtremarks" + i.ToString() + "'/></td></tr>");
            }
            // colspan 7 matches the seven header columns, counting the hidden Id column.
            strRes.Append("<tr><td colspan='7' align='center'><input type='button' class='buttonStyle' value='Issue' onclick='OnIssueClick()' " + (AllowNew ? "" : "disabled='disabled'") + "/>");
            strRes.Append("&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='OnNewIssueClick(false)'/></td></tr></table>");
        }
        return strRes.ToString();
    }

    [AjaxMethod]
    public string ItemsIssue(int IndentId, string StrIds, string StrQtys, string StrRemarks)
    {
        objStores = new CAPStoresDAL();
        // The id, quantity and remarks strings pass through unparsed, so their format is whatever
        // the client script builds and the DAL expects.
        string retResult = objStores.IssuesToDepartment(IndentId,'C',StrIds,StrQtys,StrRemarks);
        return retResult;
    }
}
