/*
 * Records goods received against systems purchase orders. Page_Load lists the orders.
 * getPoDetsById renders the chosen order's lines with checkboxes and receiving-quantity boxes
 * keyed by HardwareId. savReceipt rebuilds the posted pipe-separated values into a DataTable and
 * hands it, with the bill details, to InsertSystemsReceipt.
 */
using System;
using NsCAPDAL;
using Ajax;
using System.Data; 

public partial class Systems_systemsreceipts : System.Web.UI.Page
{
    CAPStoresDAL storDal;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Systems_systemsreceipts));
        if (!IsPostBack)
        {
            storDal = new CAPStoresDAL();
            ddlPO.DataValueField = "POId";
            ddlPO.DataTextField = "PONumber";
            // The "Select" placeholder inserted next has value 0, and the onchange handler passes
            // the selected POId to getPoDets.
            ddlPO.DataSource = storDal.GetSystemsPOList();
            ddlPO.DataBind();
            ddlPO.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Select", "0"));
            ddlPO.Attributes.Add("onchange", "getPoDets(this.value)");
            
            System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Master.FindControl("MasterBody");   
                body.Attributes.Add("onload", "intlzCntrls()");
        }
    }
    [AjaxMethod]
    public string getPoDetsById(int poId)
    {
        storDal = new CAPStoresDAL();
        // The date heading is rebuilt on every row, so the returned heading carries the last row's
        // PODate. With no rows, only the empty table header is returned. A DBNull PODate throws at
        // the cast.
        DataTable dt = storDal.GetPODetailsForReceipts(poId);
        System.Text.StringBuilder podet = new System.Text.StringBuilder("<table cellspacing='1' id='tblPodets' width='100%'><tr class='gvHeaderStyle'><td style='display:none'></td><td><input type='checkbox' onclick=OnClickHeaderCheckBox('tblPodets',1,this) />");
        podet.Append("</td><td style='width:25%'>Name</td><td style='width:15%'>Brand</td><td style='width:25%'>Specifications</td><td style='width:10%'>Order Qty</td><td align='right' style='width:10%'>Rcvd.Qty</td><td style='width:10%'>Receiving.Qty</td></tr>");
        DateTime poDate;
        string lHtml = "";
        for (int i = 0; i < dt.Rows.Count; i++) 
        {
            DataRow dr = dt.Rows[i];
            poDate = (DateTime)dr["PODate"];
            lHtml = "<span class='MainHead'>Purchase Order Date :<span  id='spnPodate'>" + poDate.ToString("dd-MM-yyyy") + "</span></span><br>";
            podet.Append("<tr><td style='display:none'>" + dr["HardwareId"].ToString() + "</td><td style='width:5%'><input type='checkbox' id='chk" + dr["HardwareId"].ToString() + "' onpropertychange='OnchkClk(this)'  onclick=\"OnClickRowCheckBox('tblPodets',1);OnchkClk(this);\" /></td>");
            podet.Append("<td >" + System.Web.HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td><td >" + System.Web.HttpUtility.HtmlEncode(dr["Brand"].ToString()) + "</td>");
            podet.Append("<td >" + System.Web.HttpUtility.HtmlEncode(dr["Specifications"].ToString()) + "</td><td style='width:10%'>" + dr["OrderQty"].ToString() + "</td>");
            podet.Append("<td align='right'>"+dr["RecQty"].ToString()+"</td>"); 
            // The receiving box starts with the already received quantity and stays disabled until
            // its row checkbox is ticked on the client.
            podet.Append("<td style='width:10%'><input type='text' id='txt" + dr["HardwareId"].ToString() + "' value='"+dr["RecQty"].ToString()+"' disabled='disabled' /></td></tr>");
        }
        podet.Append("</table>");
        return lHtml + podet.ToString();
    }

    [AjaxMethod]
    public string savReceipt(int poid, string billno, string billdate, double totAmount, string ids, string names, string brands, string specifics, string reqQtys, string QtyReceives,string MisCharges)
    {
        storDal = new CAPStoresDAL();
        // Only ids is used to bound the loop. Its trailing empty element is skipped, so "3|8|"
        // yields two rows, and the other lists must be at least that long.
        string[] sIds = ids.Split('|');
        string[] sNames = names.Split('|');
        string[] sBrands = brands.Split('|');
        string[] sSpecifics = specifics.Split('|');
        string[] sQtyReqs = reqQtys.Split('|');
        string[] sQtyRevs = QtyReceives.Split('|');

        DataTable dt = new DataTable();
        dt.Columns.Add("ItemId", typeof(int));
        dt.Columns.Add("Brand", typeof(string));
        dt.Columns.Add("Name", typeof(string));
        dt.Columns.Add("Specifications", typeof(string));
        dt.Columns.Add("OrderQty", typeof(string));
        dt.Columns.Add("RecQty", typeof(string));
        for (int j = 0; j < sIds.Length-1; j++)
        {
            DataRow dr = dt.NewRow();
            dr["ItemId"] = int.Parse(sIds[j]);
            dr["Brand"] = sBrands[j];
            dr["Name"] = sNames[j];
            dr["Specifications"] = sSpecifics[j];
            dr["OrderQty"] = sQtyReqs[j];
            dr["RecQty"] = sQtyRevs[j];
            dt.Rows.Add(dr);
        }
        // OrderQty and RecQty are passed on as strings. The bill date is converted by
        // General.DateConversion, and MisCharges is forwarded unparsed.
        return storDal.InsertSystemsReceipt(poid, billno, General.DateConversion(billdate), totAmount, dt, MisCharges);
    }
    
}
