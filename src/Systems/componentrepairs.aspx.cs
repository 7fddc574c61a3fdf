/*
 * Serves the component-repair screen. On every load, Page_Load registers the page class with the
 * Ajax library, rebinds the dropdown of defective components and attaches the client handlers for
 * the dropdown change and the page load. The methods marked [AjaxMethod] can then be called from
 * browser script, and each one creates its own CAPStoresDAL and passes its arguments through to
 * it.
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
using NsCAPDAL;

public partial class Systems_componentrepairs : System.Web.UI.Page
{
    CAPStoresDAL storDal;
    protected void Page_Load(object sender, EventArgs e)
    {
    Utility.RegisterTypeForAjax(typeof(Systems_componentrepairs));
        storDal = new CAPStoresDAL();
        ddlComponents.DataValueField = "SerialNo";
        ddlComponents.DataTextField = "ComponentSerialNo";
        ddlComponents.DataSource = storDal.GetDefectiveComponents();
        ddlComponents.DataBind();
        // The placeholder is inserted after DataBind so the bound list does not replace it; its
        // value "0" stands for no selection.
        ddlComponents.Items.Insert(0, new ListItem("Select", "0"));
        // The selected item's value is its SerialNo, the DataValueField, so script receives either
        // a serial number or "0".
        ddlComponents.Attributes.Add("onchange", "getDefecDesc(this.value)");
      HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
        bodyTag.Attributes.Add("onload", "intlzCntrls()");
    }
    [AjaxMethod]
    public string getDefectDets(int serialno)
    {
        storDal = new CAPStoresDAL();
        DataTable dt = storDal.GetComponentProblemAndAction(serialno);
        if (dt.Rows.Count > 0)
        {
            // Only the first row is used, and its two fields are joined with a tilde; for example,
            // "Loose cable" and "Reseated" give "Loose cable~Reseated".
            return dt.Rows[0]["ProblemDescription"].ToString() + "~" + dt.Rows[0]["ActionTaken"].ToString();
        }
        else
            return "problem description and Action not found at server";
    }
    [AjaxMethod]
    public bool checkStatus(string CompoSerNo)
    {
        storDal = new CAPStoresDAL();
        return storDal.CheckWarranty(CompoSerNo);
    }
    [AjaxMethod]
    public string updateDefective(int serialId, string status,string action)
    {
        storDal = new CAPStoresDAL();
        // char.Parse needs status to be exactly one character, otherwise it throws.
        string retMsg = storDal.UpdateDefectiveComponentStatus(serialId, char.Parse(status), action);
        return retMsg;
    }
    [AjaxMethod]
    public string reWarranty(int serialno, string componentserNo, string serviceProvider, string billno,string billdate,int amount,string contactno,string warranty)
    {
        storDal = new CAPStoresDAL();
        // Both date strings pass through General.DateConversion before they reach the data layer.
        string retmsg = storDal.InsertRepairedComponentDetails(serialno, componentserNo, serviceProvider, billno, General.DateConversion(billdate),amount,contactno,General.DateConversion(warranty));
        return retmsg;
    }
    }
