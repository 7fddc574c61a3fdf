/*
 * Renders an HTML table of installed components, grouped under their item names, into divItems on
 * the first load only. With a type query value it asks CAPStoresDAL.GetWarrantyItems for the items
 * (table 0) and their components (table 1), and nests each item's components under its heading
 * row. Without one it registers the page for Ajax and hands the GetSystemItems rows to LoadItems,
 * which starts a new heading whenever the name changes. Every cell's text is HTML-encoded before
 * it is appended.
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
/// <summary>
/// Code-behind for the page listing items under warranty (?type=I), out of it (?type=O), and
/// without a type the installed Systems Items.
/// </summary>
public partial class Systems_warrantyitems : System.Web.UI.Page
{
    #region Object/variable declarations
    CAPStoresDAL objStores;
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                // char.Parse throws unless the value is exactly one character, so ?type=IO or an
                // empty ?type= fails here.
                char inOut = char.Parse(Request.QueryString["type"]);
                // Any character other than 'I' is labelled out of warranty, matching
                // GetWarrantyItems, which also treats every non-'I' value as out.
                lblHead.Text = inOut == 'I' ? "In-Warrnty" : "Out-Warranty";
                CAPStoresDAL storDal = new CAPStoresDAL();
                DataSet dsItms = storDal.GetWarrantyItems(inOut);
                StringBuilder strItms = new StringBuilder();
                if (dsItms != null)
                {
                    // Table 0 holds one row per item that has at least one matching component, so
                    // a zero count means no component matched.
                    int count = dsItms.Tables[0].Rows.Count;
                    if (count > 0)
                    {
                        strItms.Append("<table width='100%' cellspacing='1' cellpadding='1'>");
                            strItms.Append("<tr class='gvHeaderStyle'><td>Serial Number</td><td>Service Provider</td><td>Contact Number</td><td>Warranty Expires On</td></tr>");
                        for (int i = 0; i < count; i++)
                        {
                            strItms.Append("<tr><td class='subMainHead'>" + HttpUtility.HtmlEncode(dsItms.Tables[0].Rows[i]["Name"].ToString()) + "</td></tr>");
                            // Picks this item's components from table 1 by id; for hardware id 5
                            // the filter is HardwareId=5. Column names in these lookups match
                            // regardless of case, so the lower-case query columns resolve.
                            DataRow[] dr=dsItms.Tables[1].Select("HardwareId="+ dsItms.Tables[0].Rows[i]["HardwareId"].ToString());
                            for (int j = 0; j < dr.Length; j++)
                            {
                                string SerNo = dr[j]["ItemCode"] == DBNull.Value ? "" : dr[j]["ItemCode"].ToString();
                                string serProv = dr[j]["ServiceProvider"] == DBNull.Value ? "" : dr[j]["ServiceProvider"].ToString();
                                string serNo = dr[j]["ServiceContactNumber"] == DBNull.Value ? "" : dr[j]["ServiceContactNumber"].ToString();
                                string warrnty = dr[j]["Warranty"] == DBNull.Value ? "" : dr[j]["Warranty"].ToString();
                                strItms.Append("<tr><td>"+ HttpUtility.HtmlEncode(SerNo) + "</td><td>" + HttpUtility.HtmlEncode(serProv) + "</td><td>" + HttpUtility.HtmlEncode(serNo) + "</td>");
                            strItms.Append("<td>" + HttpUtility.HtmlEncode(warrnty) + "</td></tr>");
                            }
                        }
                        strItms.Append("</table>");
                    }
                    else
                    {
                        strItms.Append("<span class='subMainHead'>No items found</span>");
                    }
                }
                else
                {
                    strItms.Append("<span class='subMainHead'>No items found</span>");
                }
                divItems.InnerHtml = strItms.ToString();
            }
            else
            {
                // Ajax registration also happens only on first load.
                Ajax.Utility.RegisterTypeForAjax(typeof(Systems_warrantyitems));
                // objStores is set only on this path; the type branch uses its own local instance.
                objStores = new CAPStoresDAL();
                LoadItems(objStores.GetSystemItems());
                lblHead.Text = "Systems Items";
            }
        }
    }

    /// <summary>Lists the installed components (Name, ItemCode, Brand, InstallationDate, Warranty)
    /// under their items.</summary>
    void LoadItems(DataTable dtItems)
    {
        StringBuilder strItms = new StringBuilder();
        if (dtItems.Rows.Count > 0)
        {
            strItms.Append("<table width='100%' cellspacing='1' cellpadding='1'>");
            strItms.Append("<tr class='gvHeaderStyle'><td>Serial Number</td><td>Brand</td><td>Installed On</td><td>Warranty Expires On</td></tr>");
            // This depends on GetSystemItems ordering rows by name, because a heading row is
            // written each time the name differs from the previous row's, so unsorted input would
            // repeat headings. Starting from null makes the first row always open a heading.
            string name = null;
            foreach (DataRow dr in dtItems.Rows)
            {
                if (dr["Name"].ToString() != name)
                {
                    name = dr["Name"].ToString();
                    strItms.Append("<tr><td class='subMainHead'>" + HttpUtility.HtmlEncode(name) + "</td></tr>");
                }
                strItms.Append("<tr><td>" + HttpUtility.HtmlEncode(dr["ItemCode"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Brand"].ToString()) + "</td>");
                strItms.Append("<td>" + HttpUtility.HtmlEncode(dr["InstallationDate"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Warranty"].ToString()) + "</td></tr>");
            }
            strItms.Append("</table>");
        }
        else
        {
            strItms.Append("<span class='subMainHead'>No items found</span>");
        }
        divItems.InnerHtml = strItms.ToString();
    }
}
