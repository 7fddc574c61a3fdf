using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;

public partial class Systems_warrantyitems : System.Web.UI.Page
{
    #region Object/variable declarations
    /// <summary>
    /// Code-behind for the page listing items under warranty.
    /// </summary>
    CAPStoresDAL objStores;
    #endregion
    #region "Page Load"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Items are loaded only on the first request, so postbacks rely on view state.
        if (!IsPostBack)
        {
            // Ajax registration also happens only on first load.
            Ajax.Utility.RegisterTypeForAjax(typeof(Systems_warrantyitems));
            objStores = new CAPStoresDAL();
            DataTable dt = new DataTable();
            dt = objStores.GetSystemItems();
            LoadItems(dt);
            lblHead.Text = "Systems Items";
        }
    }
    #endregion
}
