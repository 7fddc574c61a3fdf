/*
 * Code-behind for a page that creates and edits purchase orders for hardware and software items.
 * Page_Load binds the supplier list, registers the class for Ajax and sets the body onload
 * handler. Page script then calls the Ajax methods: FillItems returns an item select, getPos
 * returns either a list of orders or an editable items table for one order, and SaveSystemsPO
 * turns parallel arrays into a DataTable for InsertSystemsPO. Saving and listing are scoped by the
 * session's DepartmentId, and every database value placed into markup passes through Enc or JsArg.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;
using Ajax;
using System.Xml.XPath;
public class Systems_HardwarePoNew : System.Web.UI.Page
{
    #region "ObjectDeclaration"
    /// <summary>
    /// Each method assigns a new instance here before use, so nothing carries over between requests
    /// or Ajax calls.
    /// </summary>
    CAPStoresDAL objStores;
    #endregion
    #region "Controls"
    protected DropDownList ddlSupplier;
    protected HtmlInputText txtDate;
    #endregion
    #region "PageLoad"
    /// <summary>
    /// Runs on every request, so the supplier list is rebound each time.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region "FillSuppliers"
        objStores = new CAPStoresDAL();
        ddlSupplier.DataTextField = "SupplierName";
        ddlSupplier.DataValueField = "SupplierId";
        ddlSupplier.DataSource = objStores.GetSuppliers('C');
        ddlSupplier.DataBind();
        // Inserted after DataBind because binding replaces the items; value "0" marks that no
        // supplier is chosen.
        ddlSupplier.Items.Insert(0, new ListItem("-Select-", "0"));
        #endregion
        // Emits client-side proxies so page script can call the members marked AjaxMethod.
        Ajax.Utility.RegisterTypeForAjax(typeof(Systems_HardwarePoNew));
        #region "ClientScripting"
        // The master page must hold a control named MasterBody of this type; a different type
        // makes the cast throw, and a missing one leaves null and the next line throws.
        HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
        MasterBody.Attributes.Add("onload", "SystemsPOOnLoad()");
        #endregion
    }
    #endregion
    #region "AjaxMethods"
    /// <summary>
    /// Ids, Specs, Brands, Qtys and Rates are parallel arrays; Ids.Length drives the loop, so a
    /// shorter array throws IndexOutOfRangeException. The DAL's result string is returned
    /// unchanged.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string SaveSystemsPO(int PoId,string PONo, int supplId, string PODate, string[] Ids, string[] Specs, string[] Brands, string[] Qtys, string[] Rates,string productType)
    {   
        string Results = "";
        if (HttpContext.Current.Session["DepartmentId"] != null)
        {               
            // The column names and types fix the table shape InsertSystemsPO receives; string
            // values assigned below are converted to these types, and a non-numeric id, quantity
            // or rate throws.
            DataTable PoDetails = new DataTable();
            PoDetails.Columns.Add("HardwareID", System.Type.GetType("System.Int32"));
            PoDetails.Columns.Add("Brand", System.Type.GetType("System.String"));
            PoDetails.Columns.Add("Specifications", System.Type.GetType("System.String"));
            PoDetails.Columns.Add("Quantity", System.Type.GetType("System.Double"));
            PoDetails.Columns.Add("UnitRate", System.Type.GetType("System.Double"));               

            // Two ids produce two rows, the second taking element 1 of every array.
            int len = Ids.Length;
            for (int i = 0; i < len; i++)
            {
                DataRow drDetails = PoDetails.NewRow();
                drDetails["HardwareID"] = Ids[i];
                drDetails["Brand"] = Brands[i];
                drDetails["Specifications"] = Specs[i];
                drDetails["Quantity"] = Qtys[i];
                drDetails["UnitRate"] = Rates[i];
                PoDetails.Rows.Add(drDetails);
            }
                
            objStores = new CAPStoresDAL();
            // Convert.ToChar needs productType to be exactly one character, otherwise it throws;
            // the department id is read from session as text and parsed.
            Results = objStores.InsertSystemsPO(PoId,PONo,Convert.ToInt32(HttpContext.Current.Session["DepartmentId"].ToString()), Convert.ToChar(productType), supplId, General.DateConversion(PODate), PoDetails);
        }
        else
        {
            // A message is returned instead of an exception so the client can show it.
            Results = "Sorry,your session has expired";
        }
        return Results;
    }   
    /// <summary>
    /// An empty PoNumber asks for the order list, any other value for that order's items.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string getPos(string ProdType, int SupId, string PoNumber, bool AllowEdit, bool AllowDelete)
    {
        StringBuilder strHtml = new StringBuilder();
        if(HttpContext.Current.Session["DepartmentId"] != null)
        {
            // Session access may return null between the check and this read only if the session
            // changes, so the check above guards the conversion.
            int DeptId = Convert.ToInt32(HttpContext.Current.Session["DepartmentId"]);            
            objStores = new CAPStoresDAL();
            DataTable dtPoDetails = objStores.getPurchaseOrderListOrDetails(DeptId,ProdType,SupId,PoNumber);
            DataRow[] drHardware;
            if (PoNumber == "")
            {
                // Each order row links to On_lnkPoIdClick with its id, number and date.
                if (dtPoDetails.Rows.Count > 0)
                {
                    strHtml.Append("<table id='tblPosList' width='100%'>");
                    strHtml.Append("<tr class='gvHeaderStyle'>"); 
                    strHtml.Append("<td>PO Number</td><td>PO Date</td>");                     
                    strHtml.Append("</tr>");
                    foreach (DataRow dr in dtPoDetails.Rows)
                    {
                        strHtml.Append("<tr>");
                        // JsArg is used for values inside the single-quoted script arguments, Enc
                        // for plain cell text.
                        strHtml.Append("<td><span class='spanLink' onclick=\"On_lnkPoIdClick('" + JsArg(dr["PoId"]) + "','" + JsArg(dr["PoNumber"]) + "','" + JsArg(dr["PoDate"]) + "')\">" + Enc(dr["PoNumber"]) + "</span></td>");
                        strHtml.Append("<td>" + Enc(dr["PoDate"]) + "</td>");
                        strHtml.Append("</tr>");
                    }
                    strHtml.Append("</table>");
                }
                else
                {
                    // With no orders, only an empty items grid with its header and Save/Cancel
                    // buttons is returned, for the client to fill.
                    strHtml.Append("<table id='tblHItems' width='100%'>");
                    strHtml.Append("<tr class='gvHeaderStyle'>");
                    strHtml.Append("<td style='display:none'>Id</td>");
                    strHtml.Append("<td style='width:25%'>Item Name</td>");
                    strHtml.Append("<td style='width:20%'>Brand</td>");
                    strHtml.Append("<td style='width:20%'>Specifications</td>");
                    strHtml.Append("<td style='width:10%' align='right'>Quantity</td>");
                    strHtml.Append("<td style='width:10%' align='right'>Unit Rate</td>");
                    strHtml.Append("<td>&nbsp;</td>");
                    strHtml.Append("</tr>");
                    strHtml.Append("</table>");
                    strHtml.Append("<table width='96%'><tr>");
                    strHtml.Append("<td align='right' style='width:50%'><input type='button' class='buttonStyle' id='btnSave' value='Save' onclick='OnClickPOSave()'  /></td>");
                    strHtml.Append("<td align='left'><input type='button' class='buttonStyle' id='btnCancel' value='Cancel' onclick='PORefresh()' /></td>");
                    strHtml.Append("</tr></table>");
                }
            }
            else
            {
                // Hardware rows ('H') are rendered first, software rows ('S') afterwards, in one
                // table.
                drHardware = dtPoDetails.Select("ProductType='H'");
                // The hidden spans carry the order date and id taken from the first row; the
                // lower-case column names still resolve because DataTable column lookup falls back
                // to a case-insensitive match.
                if (dtPoDetails.Rows.Count > 0)
                {
                    strHtml.Append("<span style='display:none;' id='spnPoDate'>" + Enc(dtPoDetails.Rows[0]["podate"]) + "</span>");
                    strHtml.Append("<span style='display:none;' id='spnPoId'>" + Enc(dtPoDetails.Rows[0]["poid"]) + "</span>");
                }
                // rowCount runs across both loops, so ids like ctlqty_n stay unique and the Delete
                // index matches the row: two hardware rows then one software row give the software
                // row index 3.
                int rowCount = 1;
                strHtml.Append("<table id='tblHItems' width='100%'>");
                strHtml.Append("<tr class='gvHeaderStyle'>");
                strHtml.Append("<td style='display:none'>Id</td>");
                strHtml.Append("<td style='width:25%'>Item Name</td>");
                strHtml.Append("<td style='width:20%'>Brand</td>");
                strHtml.Append("<td style='width:20%'>Specifications</td>");
                strHtml.Append("<td style='width:10%' align='right'>Quantity</td>");
                strHtml.Append("<td style='width:10%' align='right'>Unit Rate</td>");
                strHtml.Append("<td>&nbsp;</td>");
                strHtml.Append("</tr>");
                if (drHardware.Length > 0)
                {
                    for (int i = 0; i < drHardware.Length; i++)
                    {
                        strHtml.Append("<tr>");
                        // The numbered ids let client script read each row's fields by index.
                        strHtml.Append("<td style='display:none'><input type='text' id='ctlid_" + rowCount + "'  value='" + Enc(drHardware[i]["HardwareId"]) + "' /></td>");
                        strHtml.Append("<td align='left'><input type='text' id='ctlname_" + rowCount + "'  value='" + Enc(drHardware[i]["Name"]) + "' style='border:none;' onfocus=\"selectContent(this)\" /></td>");
                        strHtml.Append("<td align='left'><input type='text' id='ctlbrand_" + rowCount + "'  value='" + Enc(drHardware[i]["Brand"]) + "' onfocus=\"selectContent(this)\" /></td>");
                        strHtml.Append("<td align='left'><input type='text' id='ctlspec_" + rowCount + "'  value='" + Enc(drHardware[i]["Specifications"]) + "' onfocus=\"selectContent(this)\" /></td>");
                        strHtml.Append("<td align='right'><input type='text' id='ctlqty_" + rowCount + "'  value='" + Enc(drHardware[i]["Quantity"]) + "' style='width:80%' onclick=\"selectContent(this)\" onkeypress='validate(event);' onblur='validateEmpty(this)' /></td>");
                        strHtml.Append("<td align='right'><input type='text' id='ctlunit_" + rowCount + "'  value='" + Enc(drHardware[i]["UnitRate"]) + "' style='width:80%' onclick=\"selectContent(this)\" onkeypress='validate(event);' onblur='validateEmpty(this)' /></td>");
                        // The Delete link appears only when AllowDelete is true.
                        strHtml.Append("<td  align='center'>" + (AllowDelete ? "<span class='spanLink' onclick='delRow(" + rowCount.ToString() + ")'>Delete</span>" : "") + "</td>");
                        strHtml.Append("</tr>");
                        rowCount++;
                    }
                }
                drHardware = dtPoDetails.Select("ProductType='S'");
                if (drHardware.Length > 0)
                {
                    for (int i = 0; i < drHardware.Length; i++)
                    {
                        // Software rows get inputs without ids and a different delete handler,
                        // OnFurnitureDeleteClick.
                        strHtml.Append("<tr><td style='display:none'>" + Enc(drHardware[i]["HardwareId"]) + "</td>");
                        strHtml.Append("<td align='left'><input type='text' value='" + Enc(drHardware[i]["Name"]) + "' /></td>");
                        strHtml.Append("<td align='left'><input type='text' value='" + Enc(drHardware[i]["Brand"]) + "' /></td>");
                        strHtml.Append("<td align='left'><input type='text' value='" + Enc(drHardware[i]["Specifications"]) + "' /></td>");
                        strHtml.Append("<td align='right'><input type='text' value='" + Enc(drHardware[i]["Quantity"]) + "' /></td>");
                        strHtml.Append("<td align='right'><input type='text' value='" + Enc(drHardware[i]["UnitRate"]) + "' /></td>");
                        strHtml.Append("<td align='center'>" + (AllowDelete ? "<span class='spanLink' onclick='OnFurnitureDeleteClick(" + rowCount.ToString() + ")'>Delete</span>" : "") + "</td>");
                        strHtml.Append("</tr>");
                        rowCount++;
                    }
                }
                // One items table holds the hardware and the software rows.
                strHtml.Append("</table><br/>");
                // A '~' precedes the button table, separating it from the items markup; only this
                // branch adds it.
                strHtml.Append("~<table width='96%'><tr>");
                strHtml.Append("<td align='right' style='width:50%'><input type='button' class='buttonStyle' id='btnSave' value='Update' onclick='OnClickPOSave()'  /></td>");
                strHtml.Append("<td align='left'><input type='button' class='buttonStyle' id='btnCancel' value='Cancel' onclick='PORefresh()' /></td>");
                strHtml.Append("</tr></table>");
            }
        }
        else
        {
            // Returned as the whole response so the client shows it in place of the table.
            strHtml.Append("Sorry! Your session has been expired.");
        }
        return strHtml.ToString();        
    }
    #endregion
    #region "AjaxMethods"
    /// <summary>
    /// Unlike the other two methods, this one reads no session value. Convert.ToChar below requires
    /// a one-character ProductType.
    /// </summary>
    [AjaxMethod]
    public string FillItems(string ProductType)
    {
        StringBuilder strHtml = new StringBuilder();
        objStores = new CAPStoresDAL();
        DataTable dtHardware = objStores.GetHardwareItems(Convert.ToChar(ProductType));
        DataRow[] drHardware = dtHardware.Select("ProductType='H'");
        strHtml.Append("<select id='ddlItems'  style='width:250px;' >");
        // Value 0 is the placeholder option, listed before all 'H' items and then all 'S' items.
        strHtml.Append("<option value='0' >--select--</option>");
        if (drHardware.Length > 0)
        {
            for (int i = 0; i < drHardware.Length; i++)
            {
                strHtml.Append("<option value='" + Enc(drHardware[i]["HardwareId"]) + "' >" + Enc(drHardware[i]["Name"]) + "</option>");
            }
        }
        drHardware = dtHardware.Select("ProductType='S'");
        if (drHardware.Length > 0)
        {
            for (int i = 0; i < drHardware.Length; i++)
            {
                strHtml.Append("<option value='" + Enc(drHardware[i]["HardwareId"]) + "' >" + Enc(drHardware[i]["Name"]) + "</option>");
            }
        }

        strHtml.Append("</select>");

        return strHtml.ToString();
    }
    /// <summary>
    /// Converts null or DBNull to an empty string, HTML-encodes it and makes sure apostrophes are
    /// encoded, since the markup uses single-quoted attributes.
    /// </summary>
    private static string Enc(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }
    /// <summary>
    /// Backslashes are escaped first so the backslashes added for quotes and line breaks are not
    /// doubled. The result is then HTML-encoded because it sits inside an attribute; the browser
    /// decodes entities before running the handler, so O'Neil becomes O\'Neil in script.
    /// </summary>
    private static string JsArg(object value)
    {
        string s = Convert.ToString(value).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        return Enc(s);
    }           
    #endregion
}
