/*
 * Manages the hardware item list through Ajax calls. GetItems renders a New Item button, then a
 * table whose hidden first cell holds each row's HardwareId. Its edit and delete handlers receive
 * the row's position in the table, not the id. SaveUpdateItem converts the name to proper case
 * before saving. DeleteItem allows deletion only when the session role is "Head".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class HardWareItems : System.Web.UI.Page
{
    CAPStoresDAL dalStores;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(HardWareItems));
        HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
        bodyTag.Attributes.Add("onload", "OnLoadform()");
    }
    [AjaxMethod]
    public string GetItems(string SOrH,bool AllowEdit,bool AllowDelete)
    {
        StringBuilder str = new StringBuilder();
        dalStores = new CAPStoresDAL();
        // char.Parse requires SOrH to be a single character, which is passed on as the filter for
        // the item query.
        DataTable dtItems = dalStores.GetHardwareItems(char.Parse(SOrH));
        int rowsCount = dtItems.Rows.Count;
        // With no items, an empty string is returned, so no New Item button is shown either.
        if (rowsCount > 0)
        {
            str.Append("<table width='60%' cellpadding='2' cellspacing='0'>");
            str.Append("<tr><td align='left'><input type='button' value='New Item' class='newbuttonStyle' onclick='OnNewItemClick()'/></td></tr>");
            str.Append("</table>");
            str.Append("<table width='60%' cellpadding='2' id='tblItems' cellspacing='0' class='popupTable'>");
            str.Append("<tr align='left' class='gvHeaderStyle'>");
            str.Append("<td style='display:none'>Id</td>");
            str.Append("<td align='left'>Item</td>");
            str.Append("<td></td><td></td>");
            str.Append("</tr>");
            for (int i = 0; i < rowsCount; i++)
            {
                DataRow dr = dtItems.Rows[i];
                str.Append("<tr align='left'>");
                // The hidden cell carries the id, so script can read it from the row that the
                // handler's index points to.
                str.Append("<td style='display:none'>" + HttpUtility.HtmlEncode(dr["HardwareId"].ToString()) + "</td>");
                str.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td>");
                // i + 1 skips the header row, which is row 0 of tblItems; the first item, i = 0,
                // sits in row 1 and calls OnItemEditClick(1).
                str.Append("<td><div class='editimage' onclick='OnItemEditClick(" + Convert.ToString(i + 1) + ")' style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                str.Append("<td><div class='deleteimage' onclick='OnItemDeleteClick(" + Convert.ToString(i + 1) + ")' style='display:" + (AllowDelete ? "block" : "none") + "'></div></td>");
                str.Append("</tr>");
            }
            // With 21 or more items, a second New Item button is added below the list so the user
            // does not have to scroll back up.
            if (rowsCount > 20)
            {
                str.Append("</table>");
                str.Append("<table width='60%' cellpadding='2' cellspacing='0'>");
                str.Append("<tr><td align='left'><input type='button' value='New Item' class='newbuttonStyle' onclick='OnNewItemClick()'/></td></tr>");
                str.Append("</table>");
            }
        }
        return str.ToString();
    }
    [AjaxMethod]
    public string SaveUpdateItem(int ItemId, string ItemName, string productType)
    {
        dalStores = new CAPStoresDAL();
        // The name is converted to proper case before saving, and productType must be exactly one
        // character for char.Parse.
        ItemName = General.ToProperCase(ItemName);
        string retValue = dalStores.InsertUpdateHardwareItem(ItemId, ItemName, char.Parse(productType));
        return retValue;
    }
    [AjaxMethod]
    public string DeleteItem(int ItemId)
    {
        // The same role check as on the defective-components page.
        if (!Equals(Session["Role"], "Head"))
            return "Only the head of the department can delete";
        dalStores = new CAPStoresDAL();
        string retValue = dalStores.DeleteHardwareItem(ItemId);
        return retValue;
    }
}
