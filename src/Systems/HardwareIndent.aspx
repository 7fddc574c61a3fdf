<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="HardwareIndent.aspx.cs" Inherits="HardwareIndent" Title="Hardware Indent" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <style type="text/css">
        .tfCls
        {
            border: thin #000099 solid;
            border-bottom-color: #C0D3DD;
            border-top-style: none;
            font-family: Verdana,Arial,sans-serif;
            font-size: 0.9em;
            font-weight: normal;
            height: 22px;
        }
        .newbuttonStyle
        {
            background-color: #F9FCFF;
            border-color: #93B4C6 #93B4C6 #93B4C6;
            border-width: 1px;
            color: #336699;
            font-family: Arial;
            font-weight: normal;
            width: 120px;
            font-size: 0.9em;
            height: 25px;
            border-color: #336699;
            -moz-border-radius: 7px;
            border-radius: 7px;
        }
    </style>
    <link rel="Stylesheet" type="text/css" href="../Styles/datepicker.css" />
    <script src="../Scripts/datepicker.js" type="text/javascript"></script>
    <script language="javascript" type="text/javascript">
        var dvHdwrIndnt,dvIndntItms,sublstml="",newIndntSrlNo=0,newIndntName;
        var dvIndntUpdt,sno,btnSubmit,indntType,lblIndntNum;
        var staffddl='<%= ddlStaff.ClientID %>';
        var ddlStaff;
        function IntlzCntrls()
        {
            ddlStaff=document==null?null:document.getElementById(staffddl);
            dvHdwrIndnt=$("#divHrdwareIndent");
            dvHdwrIndnt.css("display","none");
            dvIndntItms=$("#divIndntItms");
            dvIndntItms.css("display","none");
            dvIndntUpdt=$("#divindntUpdt");
            dvIndntUpdt.css("display","none");
            btnSubmit=$("#btnSubmit");
            lblIndntNum=$("#lblInumber");
            SetPageTitle('Hardware Indent');
        }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead">
                Hardware Indent
            </td>
        </tr>
    </table>
    <div>
        <asp:DropDownList ID="ddlStaff" runat="server">
        </asp:DropDownList>
        </div>
       
   
</asp:Content>
