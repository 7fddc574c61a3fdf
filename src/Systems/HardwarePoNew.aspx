<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Src="HardwarePoNew.aspx.cs" Inherits="Systems_HardwarePoNew" Title="Purchase Order" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
        var ddlSupplier, txtDate, poId = 0, rowCount = 1, AllowEdit = false, AllowDelete = false;
        function SystemsPOOnLoad()
        {
            ddlSupplier = getObject('<%= ddlSupplier.ClientID %>');
            txtDate = getObject('<%= txtDate.ClientID %>');
            ddlSupplier.onchange = PORefresh;
            AllowEdit = isBUHead || isUserVeryHead;
            AllowDelete = AllowEdit;
            Zapatec.Calendar.setup({ inputField: txtDate.id, button: "imgPoDate" });
            SetPageTitle('Purchase Order');
            PORefresh();
        }
        // The supplier's orders of the product type, and an empty grid for a new order.
        function PORefresh()
        {
            var type = $("#ddlProductType").val();
            poId = 0;
            $("#txtPoNumber").val("");
            txtDate.value = Zapatec.Calendar.format(new Date(), "%d/%m/%Y");
            AjxMthd.FillItems(type, function (response) { $("#divAddItem").html(response.value); });
            $("#divPOs").html("");
            $("#divItems").html("");
            if (ddlSupplier.value == "0")
                return;
            AjxMthd.getPos(type, ddlSupplier.value, "", AllowEdit, AllowDelete, function (response) {
                if (response.value.indexOf("tblPosList") < 0)
                    $("#divItems").html(response.value);
                else
                {
                    $("#divPOs").html(response.value);
                    $("#divItems").html("<table id='tblHItems' width='100%'><tr class='gvHeaderStyle'><td style='display:none'>Id</td><td style='width:25%'>Item Name</td><td style='width:20%'>Brand</td>"
                        + "<td style='width:20%'>Specifications</td><td style='width:10%' align='right'>Quantity</td><td style='width:10%' align='right'>Unit Rate</td><td>&nbsp;</td></tr></table>"
                        + "<table width='96%'><tr><td align='right' style='width:50%'><input type='button' class='buttonStyle' id='btnSave' value='Save' onclick='OnClickPOSave()' /></td>"
                        + "<td align='left'><input type='button' class='buttonStyle' id='btnCancel' value='Cancel' onclick='PORefresh()' /></td></tr></table>");
                }
                rowCount = 1;
            });
        }
        function On_lnkPoIdClick(id, number, date)
        {
            AjxMthd.getPos($("#ddlProductType").val(), ddlSupplier.value, number, AllowEdit, AllowDelete, function (response) {
                var at = response.value.lastIndexOf("~");
                $("#divItems").html(response.value.substring(0, at));
                $("#divItems").append(response.value.substring(at + 1));
                poId = $("#spnPoId").text();
                $("#txtPoNumber").val(number);
                txtDate.value = date;
                rowCount = $("#tblHItems tr").length;
            });
        }
        // Adds the item picked in ddlItems as a row of the order's grid.
        function AddPOItem()
        {
            var item = $("#ddlItems option:selected");
            if (item.val() == "0" || $("#tblHItems").length == 0)
                return;
            var cell = function (v, attrs) { return "<td><input type='text' value='" + v + "' " + (attrs || "") + "/></td>"; };
            $("#tblHItems").append("<tr><td style='display:none'><input type='text' value='" + item.val() + "'/></td>"
                + cell($("<i>").text(item.text()).html(), "style='border:none;' readonly='readonly'") + cell("") + cell("")
                + cell("", "onkeypress='validate(event);' onblur='validateEmpty(this)'") + cell("", "onkeypress='validate(event);' onblur='validateEmpty(this)'")
                + "<td align='center'><span class='spanLink' onclick='delRow(" + rowCount + ")'>Delete</span></td></tr>");
            rowCount++;
        }
        function OnClickPOSave()
        {
            var Ids = [], Brands = [], Specs = [], Qtys = [], Rates = [];
            $("#tblHItems tr:visible").not(":first").each(function () {
                var c = $(this).children();
                Ids.push(c.eq(0).find("input").length ? c.eq(0).find("input").val() : c.eq(0).text());
                Brands.push(c.eq(2).find("input").val());
                Specs.push(c.eq(3).find("input").val());
                Qtys.push(c.eq(4).find("input").val() || "0");
                Rates.push(c.eq(5).find("input").val() || "0");
            });
            var poNo = $("#txtPoNumber").val().trim();
            if (poNo == "") { ShowPageMessage("Enter the PO number"); return; }
            if (Ids.length == 0) { ShowPageMessage("Add the items of the order"); return; }
            AjxMthd.SaveSystemsPO(poId, poNo, ddlSupplier.value, txtDate.value, Ids, Specs, Brands, Qtys, Rates, $("#ddlProductType").val(), function (response) {
                if (AjaxSucceeded(response))
                {
                    ShowPageMessage(poId == 0 ? "Purchase order saved." : "Purchase order updated.");
                    PORefresh();
                }
            });
        }
        function selectContent(box) { box.select(); }
        // Lets only digits and the decimal point be typed.
        function validate(e) { if (!/[0-9.]/.test(e.key)) e.preventDefault(); }
        function validateEmpty(box) { if (box.value.trim() == "") box.value = "0"; }
        // Row n of the grid is left out of the order (hidden, so that the other rows keep their numbers).
        function delRow(n) { $("#tblHItems tr").eq(n).hide(); }
        function OnFurnitureDeleteClick(n) { delRow(n); }
    </script>
    <table width="100%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead" colspan="2">Purchase Order</td>
        </tr>
        <tr>
            <td>Product Type</td>
            <td><select id="ddlProductType" onchange="PORefresh()"><option value="H">Hardware</option><option value="S">Software</option></select></td>
        </tr>
        <tr>
            <td>Supplier</td>
            <td><asp:DropDownList ID="ddlSupplier" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td>PO Number</td>
            <td><input type="text" id="txtPoNumber" maxlength="50" /></td>
        </tr>
        <tr>
            <td>PO Date</td>
            <td><input type="text" id="txtDate" runat="server" readonly="readonly" />
                <img src="../Images/Calendar_scheduleHS.png" id="imgPoDate" alt="Date" style="cursor: pointer" /></td>
        </tr>
    </table>
    <div id="divPOs"></div>
    <div id="divItems"></div>
    Item <span id="divAddItem"></span> <input type="button" value="Add" class="buttonStyle" onclick="AddPOItem()" />
</asp:Content>
