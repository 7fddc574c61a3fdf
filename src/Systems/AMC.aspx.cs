/*
 * Builds the page for entering warranty and service-provider details per hardware serial, and
 * saves what the user enters. On first load, Page_Load reads a two-table DataSet from
 * CAPStoresDAL: one row per hardware item in the first table and that item's serial numbers in the
 * second. It writes a nested HTML table into divItems, with a clickable header per item and a
 * hidden sub-table of serial checkboxes beside a single provider form. Browser script then calls
 * SaveAMCDetails with the form values and a bar-separated list of chosen serials, which become a
 * one-column DataTable handed to the DAL update.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using NsCAPDAL;

public partial class Systems_amc : System.Web.UI.Page
{
    /// <summary>
    /// Used by both Page_Load and SaveAMCDetails, each of which assigns a fresh CAPStoresDAL before
    /// using it, so neither depends on the other having run first.
    /// </summary>
    CAPStoresDAL objStores;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postback or not, so browser script can call the
        // [AjaxMethod] members of this page.
        Utility.RegisterTypeForAjax(typeof(Systems_amc));
        if (!IsPostBack)
        {
            objStores = new CAPStoresDAL();
            DataSet dsStores = objStores.GetWarrantyItems('O');
            StringBuilder sbHtml = new StringBuilder();
            if (dsStores != null)
            {
                int RowsCount = dsStores.Tables[0].Rows.Count;
                if (RowsCount > 0)
                {
                    sbHtml.Append("<table width='100%' cellspacing='1' cellpadding='1'>");
                    for (int i = 0; i < RowsCount; i++)
                    {
                        // int.Parse on the string form throws FormatException if HardwareId is
                        // DBNull, since its ToString() is empty. The id is the suffix that ties
                        // together the toggle image, the sub-table tbl{id} and that item's form
                        // inputs.
                        int HardwareId = int.Parse(dsStores.Tables[0].Rows[i]["HardwareId"].ToString());
                        sbHtml.Append("<tr><td style=width:20px;height:20px'><img src='../Images/plus.jpg' style='cursor:hand' onclick='ShowHideTable(" + HardwareId + ",this)'/></td>"
                                        + "<td class='subMainHead'>" + HttpUtility.HtmlEncode(dsStores.Tables[0].Rows[i]["Name"].ToString()) + "</td></tr>");
                        // The sub-table starts hidden, and ShowHideTable on the plus image finds
                        // it by this same id.
                        sbHtml.Append("<tr><td></td><td><table id='tbl" + HardwareId +"' style='display:none' width='100%' cellspacing='0' cellpadding='0'><tr><td colspan='2' class='gvHeaderStyle'>Serial Number</td></tr>");

                        // Picks this item's rows out of the serials table. An item with no serials
                        // gets only the "Serial Number" heading row and no provider form.
                        DataRow[] drSerials = dsStores.Tables[1].Select("HardwareId=" + HardwareId);
                        for (int j = 0; j < drSerials.Length; j++)
                        {
                            string ItemCode = drSerials[j]["ItemCode"].ToString();
                            // Only the first serial row carries the provider form, in a cell
                            // spanning four rows. Its inputs are keyed by HardwareId, not by
                            // serial, so one Save covers every ticked serial of the item.
                            if (j == 0)
                            {
                                sbHtml.Append("<tr><td><input type='checkbox' id='chk" + HttpUtility.HtmlEncode(ItemCode) + "'/>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ItemCode) + "</td>"
                                                + "<td rowspan='4'>");
                                sbHtml.Append("<table><tr><td>Service Provider</td>"
                                                + "<td><input type='text' id='txtSPName" + HardwareId.ToString() + "'/></td></tr>"
                                                + "<tr><td>Contact Number</td>"
                                                + "<td><input type='text' id='txtSPNo" + HardwareId.ToString() + "'/></td></tr>"
                                                + "<tr><td>Warranty Up To</td>"
                                                + "<td><input type='text' class='datePicker' id='dtpWarranty" + HardwareId.ToString() + "'\"></td></tr>"
                                                + "<tr><td colspan='2' align='center'><input type='button' value='Save' class='buttonStyle' onclick='OnAMCSaveClick(" + HardwareId.ToString() + ")'/></td></tr></table>");
                            }
                            else
                            {
                                sbHtml.Append("<tr><td><input type='checkbox' id='chk" + HttpUtility.HtmlEncode(ItemCode) + "'/>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ItemCode) + "</td></tr>");
                            }
                        }
                        sbHtml.Append("</table></td></tr>");
                    }
                    sbHtml.Append("</table>");
                }
                else
                {
                    sbHtml.Append("<span class='subMainHead'>No items found</span>");
                }
            }
            else
            {
                sbHtml.Append("<span class='subMainHead'>No items found</span>");
            }
            divItems.InnerHtml = sbHtml.ToString();
        }
    }

    [AjaxMethod]
    public string SaveAMCDetails(string ProviderName,string ContactNo,string WarrantyDate,string strSerialNos)
    {
        string[] arrSerial = strSerialNos.Split('|');
        DataTable dtSerial = new DataTable();
        dtSerial.Columns.Add("SerialNo", typeof(string));
        // The loop stops one short of the split length, so the piece after the last bar is never
        // added. For example, "S1|S2|" splits into S1, S2 and "", giving two rows, and an empty
        // string gives none.
        for (int i = 0; i < arrSerial.Length - 1; i++)
        {
            DataRow dr = dtSerial.NewRow();
            dr["SerialNo"] = arrSerial[i];
            dtSerial.Rows.Add(dr);
        }
        // The date text is reshaped by General.DateConversion before it reaches the DAL, and the
        // DAL's result string is returned unchanged to the caller.
        string strWarrantyDate = General.DateConversion(WarrantyDate);
        objStores = new CAPStoresDAL();
        string result = objStores.UpdateAMCDetails(ProviderName, ContactNo, strWarrantyDate, dtSerial);
        return result;
    }
}
