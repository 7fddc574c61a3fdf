<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/CAPMaster.master" CodeFile="systemsreceipts.aspx.cs" Inherits="Systems_systemsreceipts" Title="Receipts" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    
     <script language='javascript' type='text/javascript'>

var divCntrls,ctlPo,divItms,txtBill,txtDt,txtamt,savButt;
function intlzCntrls()
{
    divCntrls=document.getElementById('divDetails');
    ctlPo=document.getElementById('<%=ddlPO.ClientID %>');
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
        ClientScript.GetCallbackResult(po, 2, null, null);
    }
    else
        divCntrls.style.display="none";
}

function showresult(res, ctx)
{
    document.getElementById('divDetails').style.display = ""; 
    document.getElementById('divDetails').innerHTML = res;  
  
}

</script>
        
    <asp:DropDownList ID="ddlPO" runat="server"/>
</asp:Content>
