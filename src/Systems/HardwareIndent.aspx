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
        $(function () { IntlzCntrls(); NewIndent(); });
        function NewIndent()
        {
            dvIndntUpdt.css("display","none");
            $("#txtIndentDate").val(Zapatec.Calendar.format(new Date(), "%d/%m/%Y"));
            AjxMthd.GetHardwareItems(true, function (response) {
                dvIndntItms.html(response.value).css("display","block");
                dvHdwrIndnt.css("display","block");
            });
        }
        // The cells of a grid row: 0 id, 3 brand, 4 quantity, 5 used by, 6 who uses it (an employee, or 0 for Student), 7 remarks.
        function OnClickCheckBox(chk)
        {
            var row = $(chk).closest("tr");
            row.find("input:text").slice(0, 2).prop("disabled", !chk.checked);
            row.find("span").attr("disabled", chk.checked ? null : "disabled");
            if (!chk.checked)
            {
                row.find("input:text").slice(0, 2).val("");
                row.find("span").text("Select");
                row.children().eq(6).text("");
                $(ddlStaff).css("display","none");
            }
        }
        function ShowEmployees(lnk)
        {
            if ($(lnk).attr("disabled"))
                return;
            $(lnk).after(ddlStaff);
            ddlStaff.value = $(lnk).closest("tr").children().eq(6).text() || "-1";
            $(ddlStaff).css("display","inline");
        }
        function SetEmployee(ddl)
        {
            if (ddl.value == "-1")
                return;
            var cell = $(ddl).closest("td");
            cell.find("span").text(ddl.options[ddl.selectedIndex].text);
            cell.closest("tr").children().eq(6).text(ddl.value);
            $(ddl).css("display","none");
        }
        function SaveIndent()
        {
            var ids = "", brands = "", qtys = "", users = "", remarks = "", msg = "";
            $("#tblItems tr").has("input:checkbox:checked").each(function () {
                var c = $(this).children();
                var qty = c.eq(4).find("input").val().trim();
                if (!/^[1-9][0-9]*$/.test(qty)) msg = "Enter the quantity of " + c.eq(2).text();
                else if (c.eq(6).text() == "") msg = "Select who uses " + c.eq(2).text();
                ids += c.eq(0).text() + "|";
                brands += c.eq(3).find("input").val().trim() + "~";
                qtys += qty + "|";
                users += c.eq(6).text() + "|";
                remarks += c.eq(7).find("input").val().trim() + "|";
            });
            if (ids == "") msg = "Select the items of the indent";
            if (msg != "") { ShowPageMessage(msg); return; }
            GoBtnSting("Submit", "btnSubmit", true);
            AjxMthd.SaveSystemsIndent($("#txtIndentDate").val(), ids, brands, qtys, users, remarks, function (response) {
                GoBtnSting("Submit", "btnSubmit", false);
                if (response.error == null && /^[0-9]+$/.test(response.value))
                {
                    lblIndntNum.html(response.value);
                    dvHdwrIndnt.css("display","none");
                    dvIndntUpdt.css("display","block");
                    ShowPageMessage("Indent saved.");
                }
                else
                    ShowPageMessage(response.error == null && response.value != "" ? response.value : "Session expired, Please login again.");
            });
        }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead">
                Hardware Indent
            </td>
        </tr>
    </table>
    <div id="divHrdwareIndent">
        Indent Date <input type="text" id="txtIndentDate" readonly="readonly" />
        <img src="../Images/Calendar_scheduleHS.png" id="imgIndentDate" alt="Date" style="cursor: pointer" />
        <script type="text/javascript">Zapatec.Calendar.setup({ inputField: "txtIndentDate", button: "imgIndentDate" });</script>
        <div id="divIndntItms"></div>
        <input type="button" id="btnSubmit" value="Submit" class="buttonStyle" onclick="SaveIndent()" />
    </div>
    <div id="divindntUpdt">
        Indent number <span id="lblInumber"></span>
        <input type="button" value="New Indent" class="buttonStyle" onclick="NewIndent()" />
    </div>
    <div>
        <asp:DropDownList ID="ddlStaff" runat="server" style="display: none">
        </asp:DropDownList>
        </div>
       
   
</asp:Content>
