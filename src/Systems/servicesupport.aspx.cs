/*
 * Looks up a component by its serial number and shows its details. Page_Load only registers the
 * page for Ajax. Script then calls ShowComponentDetails, which reads
 * CAPStoresDAL.GetComponentDetails and returns an HTML fragment of label and value rows, or a
 * message when nothing matches.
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

public partial class Systems_servicesupport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, so browser script can call ShowComponentDetails.
        Utility.RegisterTypeForAjax(typeof(Systems_servicesupport));
    }

    [AjaxMethod]
    public string ShowComponentDetails(string SerialNo)
    {
        CAPStoresDAL objStores = new CAPStoresDAL();
        StringBuilder strRes = new StringBuilder();
        DataTable dtSerials = objStores.GetComponentDetails(SerialNo);
        int RowsCount = dtSerials.Rows.Count;
        if (RowsCount > 0)
        {
            // Only the first row is shown, and any further rows for the same serial are ignored.
            DataRow dr = dtSerials.Rows[0];
            strRes.Append("<table width='100%'><tr><td colspan='3'></td></tr>");

            strRes.Append("<tr><td style='width:45%' align='right'>Component Name</td>");
            strRes.Append("<td style='width:1%'>:</td>");
            // Every value is HTML-encoded, so database text renders as plain text rather than
            // markup.
            strRes.Append("<td >" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td></tr>");

            strRes.Append("<tr><td align='right'>Brand</td>");
            strRes.Append("<td>:</td>");
            strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["Brand"].ToString()) + "</td></tr>");

            strRes.Append("<tr><td align='right'>Waranty</td>");
            strRes.Append("<td>:</td>");
            strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["Warranty"].ToString()) + "</td></tr>");

            strRes.Append("<tr><td align='right'>Service Provider Name</td>");
            strRes.Append("<td>:</td>");
            strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["ServiceProvider"].ToString()) + "</td></tr>");

            strRes.Append("<tr><td align='right'>Contact Number</td>");
            strRes.Append("<td>:</td>");
            strRes.Append("<td>" + HttpUtility.HtmlEncode(dr["ServiceContactNumber"].ToString()) + "</td></tr>");

            strRes.Append("</table>");
        }
        else
        {
            // Zero rows is reported to the user as a wrong serial number.
            strRes.Append("<span align='center' class='subMainHead'>Wrong serial number entered</span>");
        }
        return strRes.ToString();
    }
}
