<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/CAPMaster.master" CodeFile="systemsreceipts.aspx.cs" Inherits="Systems_systemsreceipts" Title="Receipts" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    
     <script language='javascript' type='text/javascript'>

var divCntrls,ctlPo,divItms,txtBill,txtDt,txtamt,savButt;
function intlzCntrls()
{
    divCntrls=document.getElementById('divDetails');
    ctlPo=document.getElementById('<%=ddlPO.ClientID %>');
    txtBill=$("#txtBill");
    txtDt=$("#txtDt");
    txtamt=$("#txtamt");
    savButt=$("#savButt");
    SetPageTitle('Receipts');
    if (divCntrls!= undefined || divCntrls!=null)
    {
        if (ctlPo.value=='0')
           divCntrls.style.display="none";
    }
}

function getPoDets(po)
{
    if (po!= undefined && po!=null && po!="0")
    { 
        AjxMthd.getPoDetsById(po, function (response) { showresult(response.value); });
    }
    else
        divCntrls.style.display="none";
}

function showresult(res, ctx)
{
    document.getElementById('divDetails').style.display = ""; 
    document.getElementById('divDetails').innerHTML = res;  
  
}

// A checked line's receiving quantity can be typed; it starts at what is still to come.
function OnchkClk(chk)
{
    var c = $(chk).closest("tr").children(), box = c.eq(7).find("input");
    box.prop("disabled", !chk.checked);
    box.val(chk.checked ? Math.max(0, parseFloat(c.eq(5).text()) - parseFloat(c.eq(6).text())) : c.eq(6).text());
}

// Saves the bill with the checked lines: cells 0 id, 2 name, 3 brand, 4 specifications, 5 order qty, 7 receiving qty.
function SaveReceipt()
{
    var ids = "", names = "", brands = "", specs = "", orderQtys = "", qtys = "", msg = "";
    $("#tblPodets tr").not(":first").has("input:checkbox:checked").each(function () {
        var c = $(this).children(), qty = c.eq(7).find("input").val().trim();
        if (!(parseFloat(qty) > 0)) msg = "Enter the quantity received of " + c.eq(2).text();
        ids += c.eq(0).text() + "|";
        names += c.eq(2).text() + "|";
        brands += c.eq(3).text() + "|";
        specs += c.eq(4).text() + "|";
        orderQtys += c.eq(5).text() + "|";
        qtys += qty + "|";
    });
    if (ids == "") msg = "Select the items received";
    if (txtBill.val().trim() == "" || txtDt.val() == "") msg = "Enter the bill number and date";
    if (isNaN(parseFloat(txtamt.val()))) msg = "Enter the bill amount";
    if (msg != "") { ShowPageMessage(msg); return; }
    savButt.prop("disabled", true);
    AjxMthd.savReceipt(ctlPo.value, txtBill.val().trim(), txtDt.val(), parseFloat(txtamt.val()), ids, names, brands, specs, orderQtys, qtys, $("#txtMisc").val().trim(), function (response) {
        savButt.prop("disabled", false);
        if (AjaxSucceeded(response))
        {
            ShowPageMessage("Receipt saved.");
            initialiseControls();
            getPoDets(ctlPo.value);
        }
    });
}
</script>
        
    Purchase Order <asp:DropDownList ID="ddlPO" runat="server"/>
    <div id="divDetails"></div>
    <table>
        <tr><td>Bill No</td><td><input type="text" id="txtBill" maxlength="50" /></td></tr>
        <tr><td>Bill Date</td><td><input type="text" id="txtDt" readonly="readonly" />
            <img src="../Images/Calendar_scheduleHS.png" id="imgDt" alt="Date" style="cursor: pointer" />
            <script type="text/javascript">Zapatec.Calendar.setup({ inputField: "txtDt", button: "imgDt" });</script></td></tr>
        <tr><td>Amount</td><td><input type="text" id="txtamt" /></td></tr>
        <tr><td>Other Charges</td><td><input type="text" id="txtMisc" /></td></tr>
        <tr><td colspan="2"><input type="button" id="savButt" value="Save" class="buttonStyle" onclick="SaveReceipt()" /></td></tr>
    </table>
</asp:Content>
