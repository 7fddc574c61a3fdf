/*
 * Lists, saves and deletes defective-component records for browser script through the Ajax
 * library. getAllDefectives builds the list as an HTML string, encoding each cell for HTML and
 * passing each value placed in an onclick handler through JsArg. The AllowEdit and AllowDelete
 * flags only set display:none on the links. delDefective refuses the delete unless the session
 * role is "Head".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;
public partial class Systems_defectivecomponent : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a new CAPStoresDAL here before using it.
    /// </summary>
    CAPStoresDAL objStores;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Systems_defectivecomponent));
        HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
        bodyTag.Attributes.Add("onload", "IntlzCntrls()");
    }
    [AjaxMethod]
    public string getAllDefectives(bool AllowEdit, bool AllowDelete)
    {
        objStores = new CAPStoresDAL();
        StringBuilder str = new StringBuilder();
        DataTable dt = objStores.GetDefectiveComponents();
        if (dt.Rows.Count > 0)
        {
            str.Append("<table cellspacing='1' width='100%'><tr class='gvHeaderStyle'><td>Component Serial No</td><td>Name</td>");
            str.Append("<td>Description</td><td>Defunct Date</td><td></td><td></td></tr>");
            foreach (DataRow dr in dt.Rows)
            {
                str.Append("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ComponentSerialNo"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["Name"])) + "</td>");
                str.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ProblemDescription"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["DefunctSince"])) + "</td>");
                // SerialNo is passed unquoted and the other values inside single quotes; JsArg
                // output holds no quote characters, so it cannot end the string or the
                // double-quoted attribute.
                str.Append("<td><span class='spanLink' onclick=\"OnEditClk(" + JsArg(dr["SerialNo"]) + ",'" + JsArg(dr["Name"]) + "','" + JsArg(dr["ComponentSerialNo"]) + "','" + JsArg(dr["ProblemDescription"]) + "','" + JsArg(dr["DefunctSince"]) + "')\" style='display:" + (AllowEdit ? "block" : "none") + "'>Edit</span></td>");
                str.Append("<td><span class='spanLink' onclick='OnDelClk(" + JsArg(dr["SerialNo"]) + ")' style='display:" + (AllowDelete ? "block" : "none") + "'>Delete</span></td></tr>");
            }
            str.Append("</table>");
        }
        else
        {
            // An empty result returns a span with the id spnNoData in place of the table.
            str.Append("<span class='subMainHead' id='spnNoData'>No defective components</span>");
        }
        return str.ToString();
    }
    private static string JsArg(object value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in Convert.ToString(value))
        {
            if (char.IsLetterOrDigit(c) || c == ' ')
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }
    [AjaxMethod]
    public string SaveUpdateDefective(int serialId, string SerNo, string Desc, string defDate)
    {
        objStores = new CAPStoresDAL();
        // defDate is converted with General.DateConversion before saving.
        string retMsg = objStores.InsertUpdateDefectiveComponent(serialId, SerNo, Desc, General.DateConversion(defDate));
        return retMsg;
    }
    [AjaxMethod]
    public string delDefective(int serialID)
    {
        // The static Equals gives true only when the session value equals "Head", case-sensitive;
        // a missing role is refused.
        if (!Equals(Session["Role"], "Head"))
            return "Only the head of the department can delete";
        objStores = new CAPStoresDAL();
        string retMsg = objStores.DeleteDefectiveComponent(serialID);
        return retMsg;
    }
}
