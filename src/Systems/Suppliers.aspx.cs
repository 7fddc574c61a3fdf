/*
 * Serves the supplier maintenance screen almost entirely through Ajax calls. Page_Load only
 * registers the page and attaches SetSupplierControls to the master page body. After that, script
 * calls GetSuppliers to render the list as HTML, InsertUpdateSupplier to save the form, and
 * DeleteSupplier to remove a supplier. The Edit and Delete links pass a row index that script can
 * use to read the hidden cells back out of tblSuppliers.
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

public partial class SystemsSuppliers :System.Web.UI.Page
{
    CAPStoresDAL dalSuppliers;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(SystemsSuppliers));
        if (!IsPostBack)
        {
            HtmlGenericControl Body = (HtmlGenericControl)Master.FindControl("MasterBody");
            Body.Attributes.Add("onload", "SetSupplierControls()");
        }
    }

    [AjaxMethod]
    public string InsertUpdateSupplier(int SupId, string SupName,string Loc, string Address, string CPerson,
                                        string Phone, string Email, string Website)
    {
        // Only the name, location and contact person are proper-cased; address, phone, email and
        // website go through exactly as typed.
        SupName = General.ToProperCase(SupName);
        Loc = General.ToProperCase(Loc);
        CPerson = General.ToProperCase(CPerson);
        dalSuppliers=new CAPStoresDAL();
        string retResult=dalSuppliers.InsertUpdateSupplier(SupId,SupName,Loc,Address,CPerson,
                                                            Phone,Email, Website, 'C');
        return retResult;
    }

    [AjaxMethod]
    public string GetSuppliers(bool AllowEdit,bool AllowDelete)
    {
        dalSuppliers = new CAPStoresDAL();
        StringBuilder strRes = new StringBuilder();
        DataTable dtSuppliers = dalSuppliers.GetSuppliers('C');
        if (dtSuppliers.Rows.Count > 0)
        {
            strRes.Append("<table  width='100%' id='tblSuppliers' cellspacing='0' cellpadding='2' class='gvStyle'><tr><td colspan='10'>&nbsp;</td></tr>");
            strRes.Append("<tr class='gvHeaderStyle' align='left'><td style='display:none'>ID</td>");
            strRes.Append("<td style='width:30%'>Supplier Name</td>");
            strRes.Append("<td style='width:15%'>Location</td>");
            strRes.Append("<td style='width:20%'>Contact Person</td>");
            strRes.Append("<td style='width:15%'>Phone</td>");
            strRes.Append("<td style='width:10%'></td><td style='width:10%'></td>");
            strRes.Append("<td style='display:none'>Address</td>");
            strRes.Append("<td style='display:none'>Email</td>");
            strRes.Append("<td style='display:none'>Website</td>");
            // Starts at 2 because the spacer row and the header row take rows 0 and 1, so i is
            // each supplier's row index in tblSuppliers. For example, the first supplier's links
            // pass 2.
            int i = 2;
            foreach (DataRow dr in dtSuppliers.Rows)
            {
                strRes.Append("<tr align='left'><td style='display:none'>" + dr["SupplierId"].ToString() + "</td>");
                strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["SupplierName"].ToString()) + "</td>");
                strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["Location"].ToString()) + "</td>");
                strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["ContactPerson"].ToString()) + "</td>");
                strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["Phone"].ToString()) + "</td>");
                // Address, email and website go into hidden cells, so the edit form can be filled
                // from the row without another server call.
                strRes.Append("<td style='display:none'>" + HttpUtility.HtmlEncode(dr["Address"].ToString()) + "</td>");
                strRes.Append("<td style='display:none'>" + HttpUtility.HtmlEncode(dr["EmailID"].ToString()) + "</td>");
                strRes.Append("<td style='display:none'>" + HttpUtility.HtmlEncode(dr["WebSite"].ToString()) + "</td>");
                // AllowEdit and AllowDelete only hide the links with display:none; the link markup
                // is still sent.
                strRes.Append("<td><span class='spanLink' onclick='OnSupplierEditClick(" + i.ToString() 
                                + ")' style='display:" + (AllowEdit?"block":"none") + "'>Edit</span></td>");
                strRes.Append("<td><span class='spanLink' onclick='OnSupplierDeleteClick(" + i.ToString() 
                                + ")' style='display:" + (AllowDelete?"block":"none") + "'>Delete</span></td></tr>");
                i++;
            }
            strRes.Append("</table>");
        }
        // An empty supplier table returns an empty string.
        return strRes.ToString();
    }

    [AjaxMethod]
    public string DeleteSupplier(int SupplierId)
    {
        // object.Equals uses string equality when Session["Role"] holds a string, so only exactly
        // "Head" passes. A missing session value fails, and in that case the DAL is never called.
        if (!Equals(Session["Role"], "Head"))
            return "Only the head of the department can delete";
        dalSuppliers = new CAPStoresDAL();
        string retResult = dalSuppliers.DeleteSupplier(SupplierId);
        return retResult;
    }
}
