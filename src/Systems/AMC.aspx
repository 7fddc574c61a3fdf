<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="AMC.aspx.cs" Inherits="Systems_amc" Title="AMC" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
        $(function () {
            SetPageTitle('AMC');
            $(".datePicker").each(function () { Zapatec.Calendar.setup({ inputField: this.id, button: this.id }); });
        });
        // Opens or closes the serial numbers of an item.
        function ShowHideTable(id, img)
        {
            $("#tbl" + id).toggle();
        }
        // Saves the provider, contact and warranty date for the item's checked serial numbers.
        function OnAMCSaveClick(id)
        {
            var serials = "";
            $("#tbl" + id + " input:checkbox:checked").each(function () { serials += this.id.substring(3) + "|"; });
            var provider = $("#txtSPName" + id).val().trim(), date = $("#dtpWarranty" + id).val().trim();
            if (serials == "") { ShowPageMessage("Select the serial numbers"); return; }
            if (provider == "" || date == "") { ShowPageMessage("Enter the service provider and the warranty date"); return; }
            AjxMthd.SaveAMCDetails(provider, $("#txtSPNo" + id).val().trim(), date, serials, function (response) {
                if (AjaxSucceeded(response))
                    ShowPageMessage("AMC details saved.");
            });
        }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead">Annual Maintenance Contracts: Out-Warranty Items</td>
        </tr>
    </table>
    <div id="divItems" runat="server"></div>
</asp:Content>
