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

function OnClickHeaderCheckBox(id,iVal,chk)
{
    var CheckBoxClass;
    var ColumnIdx;   
    var nTotalColumns,RowCount;
    var ValueBoxId=id.toLowerCase().replace('table','text');
    var objDataGrid;
    var rows;
    if(chk.checked)
        CheckBoxClass=false;
    else
        CheckBoxClass=true;
    objDataGrid=document.getElementById(id);
    rows=objDataGrid.getElementsByTagName('tr');
    var header = objDataGrid.rows[0].cells;
    nTotalColumns = header.length;    
    RowCount=objDataGrid.rows.length;
    ColumnIdx = iVal;    
    for(var i=1; i<RowCount;i++)
    {               
        if(!objDataGrid.rows[i].cells[ColumnIdx].children[0].disabled)
        {
            if(objDataGrid.rows[i].cells[ColumnIdx].children[0].type == 'checkbox')
            objDataGrid.rows[i].cells[ColumnIdx].children[0].checked=true;
            if(chk!="chk")
            {
                objDataGrid.rows[i].className=(CheckBoxClass?'alternatecolor':'gridrow2');
            }                 
        }
        else
            objDataGrid.rows[i].className='gridHeader';        
    }
}
</script>
        
    <asp:DropDownList ID="ddlPO" runat="server"/>
</asp:Content>
