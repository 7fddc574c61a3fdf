<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="HardwareIssue.aspx.cs" Inherits="HardwareIssue" Title="Hardware Issue" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
        var lstDept;
        function IssuesOnLoad()
        {
            lstDept = getObject('<%= lstDept.ClientID %>');
            SetPageTitle('Hardware Issue');
        }
        function ShowIndents()
        {
            if (lstDept.value == "")
                return;
            OnNewIssueClick(false);
            AjxMthd.GetIndents(lstDept.value, function (response) { $("#divIndents").html(response.value); });
        }
        function OnIndentClick()
        {
            ShowIndentItems();
        }
        function ShowIndentItems()
        {
            var indentId = $("#ddlIndents").val();
            if (indentId)
                AjxMthd.GetIndentItems(indentId, true, function (response) { $("#divIndentItems").html(response.value); });
        }
        // Only a checked item's issuing quantity and remarks can be typed.
        function OnIssueCheckClick(chk)
        {
            $(chk).closest("tr").find("input:text").prop("disabled", !chk.checked);
        }
        // Issues the checked items: cells 0 id, 2 item, 4 quantity, 5 issued, 6 issuing, 7 remarks.
        function OnIssueClick()
        {
            var ids = "", qtys = "", remarks = "", msg = "";
            $("#tblItems tr").not(":first").has("td input:checkbox:checked").each(function () {
                var c = $(this).children(), qty = c.eq(6).find("input").val().trim();
                if (!/^[1-9][0-9]*$/.test(qty) || parseInt(qty) > parseInt(c.eq(4).text()) - parseInt(c.eq(5).text()))
                    msg = "Enter a quantity up to the pending quantity of " + c.eq(2).text();
                ids += c.eq(0).text() + "|";
                qtys += qty + "|";
                remarks += c.eq(7).find("input").val().trim() + "|";
            });
            if (ids == "") msg = "Select the items to issue";
            if (msg != "") { ShowPageMessage(msg); return; }
            AjxMthd.ItemsIssue($("#ddlIndents").val(), ids, qtys, remarks, function (response) {
                if (AjaxSucceeded(response))
                {
                    ShowPageMessage("Items issued.");
                    ShowIndents();
                }
            });
        }
        function OnNewIssueClick(show)
        {
            $("#divIndentItems").html("");
            $("#ddlIndents").val(null);
        }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead" colspan="2">
                Hardware Issue
            </td>
        </tr>
        <tr valign="top">
            <td style="width: 30%">
                Departments<br />
                <asp:ListBox ID="lstDept" runat="server" Rows="6" Width="98%"></asp:ListBox>
            </td>
            <td>
                Indents<br />
                <div id="divIndents"></div>
            </td>
        </tr>
    </table>
    <div id="divIndentItems"></div>
</asp:Content>
