<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="servicesupport.aspx.cs" Inherits="Systems_servicesupport" Title="Untitled Page" Trace="false" EnableSessionState="True" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function ShowDetails()
        {
            var serial = $("#txtSerialNo").val().trim();
            if (serial == "") { ShowPageMessage("Enter the serial number"); return; }
            AjxMthd.ShowComponentDetails(serial, function (response) { $("#divDetails").html(response.value); });
        }
    </script>
    <table width="100%" cellpadding="0" cellspacing="0">
        <tr>
        <td>Serial Number <input type="text" id="txtSerialNo" />
            <input type="button" id="btnShow" value="Show" class="buttonStyle" onclick="ShowDetails()" /></td>
        </tr>
    </table>
    <div id="divDetails"></div>
</asp:Content>
