<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="HardwareSerialNumbers.aspx.cs" Inherits="HardwareSerialNumbers" Title="Installation" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
        var calendars = {};
        function InstallationOnLoad()
        {
            SetPageTitle('Installation');
        }
        function FillIndents(ddl)
        {
            InstallCancelClick();
            AjxMthd.GetIndentsByDepartment(ddl.value, function (response) { $("#divIndents").html(response.value); });
        }
        function OnIndentClick()
        {
            ShowItems(getObject("ddlIndents"));
        }
        function ShowItems(ddl)
        {
            if (ddl.value)
                AjxMthd.GetItems(ddl.value, function (response) { $("#divItems").html(response.value); });
        }
        // A checked unit's serial number, provider and contact can be typed.
        function OnCheckBoxClick(chk, j)
        {
            $(chk).closest("tr").find("input:text:not([readonly])").prop("disabled", !chk.checked);
        }
        // Picks the install ('I') or warranty ('W') date of unit j of line i.
        function OnDatePickerClick(i, j, type)
        {
            var id = (type == 'I' ? "dtpInstall" : "dtpWarranty") + i + j;
            calendars[id] = calendars[id] || Zapatec.Calendar.setup({ inputField: id });
            calendars[id].show();
        }
        // Installs the checked units: cells 0 id, 2 item, 3 brand, 4 serial, 6 install date, 7 provider, 8 contact, 9 warranty.
        function InstallItems()
        {
            var ids = "", contacts = "", dates = "", warranties = "", serials = "", brands = "", providers = "", msg = "";
            $("#tblItems tr").has("input:checkbox:checked").each(function () {
                var c = $(this).children(), serial = c.eq(4).find("input").val().trim();
                if (serial == "") msg = "Enter the serial number of " + c.eq(2).text();
                else if (c.eq(9).find("input").val() == "") msg = "Pick the warranty date of " + serial;
                ids += c.eq(0).text() + "|";
                brands += c.eq(3).text() + "|";
                serials += serial + "|";
                dates += c.eq(6).find("input").val() + "|";
                providers += c.eq(7).find("input").val().trim() + "|";
                contacts += c.eq(8).find("input").val().trim() + "|";
                warranties += c.eq(9).find("input").val() + "|";
            });
            if (ids == "") msg = "Select the items to install";
            if (msg != "") { ShowPageMessage(msg); return; }
            AjxMthd.GenerateItemCodes(getObject("ddlIndents").value, ids, contacts, dates, warranties, serials, brands, providers, function (response) {
                if (AjaxSucceeded(response))
                {
                    ShowPageMessage("Items installed.");
                    FillIndents(getObject('<%= ddlDepartment.ClientID %>'));
                }
            });
        }
        function InstallCancelClick()
        {
            $("#divItems").html("");
            calendars = {};
            $("#ddlIndents").val(null);
        }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead">Installation</td>
        </tr>
        <tr>
            <td>Department <asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td>Indents<br /><div id="divIndents"></div></td>
        </tr>
    </table>
    <div id="divItems"></div>
</asp:Content>
