<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="Suppliers.aspx.cs" Inherits="SystemsSuppliers" Title="Suppliers" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript" language="javascript">
        var sno;
        var txtName, txtCNo, txtCName, txtEmail, txtAddress, ChkIsProducts, ChkIsService, ChkIsStore, ddlActive;
        var AllowEdit = false, AllowDelete = false, isedit = false, isHeadOffice;
        var module;
        function SetSupplierControls() {
            txtName = $("#txtName");
            txtCNo = $("#txtCNo");
            txtCName = $("#txtCName");
            txtEmail = $("#txtEmail");
            txtAddress = $("#txtAddress");
            ChkIsProducts = $("#ChkIsProducts");
            ChkIsService = $("#ChkIsService");
            ChkIsStore = $("#ChkIsStore");
            ddlActive = $("#ddlActive");
            AllowEdit = isBUHead || isUserVeryHead;
            AllowDelete = AllowEdit;
            SetPageTitle('Suppliers');
            initialiseControls();
            FillSuppliers();
        }
        function FillSuppliers() {
            AjxMthd.GetSuppliers(AllowEdit, AllowDelete, OnFillSuppliers);
        }
        function OnFillSuppliers(response) {
            $("#divSystemsSucpports").html(response.value);
        }
        function EnableSuppliersForm() {
            initialiseControls();
            $("#divAddSuplier").css("display", "block");
            $("#tblAddNewSupplier").css("display", "none");
            $("#dvhidden").css("display", "block");
            $("#tblsubmit").css("display", "block");
            $("#btnCloseSupp").css("display", "block");
            $("#newSupplier").html('New Supplier');
            isedit = false;
            txtName.focus();
        }
        function SubmitSuppliers() {
            $(".frmMsg").empty();
            for (var i = 1; i <= 4; i++)
                SubmitBtnSting("Submit", i, true);
            var name = txtName.val().trim();
            var contactName = txtCName.val().trim();
            var contactNos = txtCNo.val().trim();
            var email = txtEmail.val().trim();
            var address = txtAddress.val().trim();
            var location = $("#txtLocation").val().trim(), website = $("#txtWebsite").val().trim();
            var isProducts = ChkIsProducts.prop("checked") == true ? true : false;
            if (name == '') {
                ShowPageMessage('Please enter supplier name.');
                txtName.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
                return;
            }
            if (contactName == '') {
                ShowPageMessage('Please enter contact person name.');
                txtCName.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
                return;
            }
            if (contactNos == '') {
                ShowPageMessage('Please enter contact number.');
                txtCNo.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
                return;
            }
            if (address == '') {
                ShowPageMessage('Please enter address.');
                txtAddress.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
                return;
            }
            if (email != '') {
                if (!validateEmail(email)) {
                    ShowPageMessage('Invalid Email ID.');
                    txtEmail.focus();
                    for (var i = 1; i <= 4; i++)
                        SubmitBtnSting("Submit", i, false);
                    return;
                }
            }
            var isService, isStore;
            isService = (!ChkIsService.prop("checked")) ? 'N' : 'Y';
            isStore = (!ChkIsStore.prop("checked")) ? 'N' : 'Y';
            var isActive = ddlActive.val();

            if (isProducts || isService == 'Y' || isStore == 'Y') {
                if (!isedit)
                    AjxMthd.InsertUpdateSupplier(0, name, location, address, contactName, contactNos, email, website, onInsertSuppliers);
                else
                    AjxMthd.InsertUpdateSupplier(sno, name, location, address, contactName, contactNos, email, website, onUpdateSuppliers);
            }
            else {
                ShowPageMessage("Please select at least one option in the category");
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
        }

        function onUpdateSuppliers(response) {
            var strresp = response.value;
            if (strresp.trim() == 'Success') {
                initialiseControls();
                $("#divAddSuplier").css("display", "none");
                $("#tblAddNewSupplier").css("display", "block");
                $("#tblsubmit").css("display", "none");
                $("#dvhidden").css("display", "none");
                $("#btnCloseSupp").css("display", "none");
                FillSuppliers();
                ShowPageMessage("Updated Successfully.");
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
            else if (strresp.trim() == 'exists') {
                ShowPageMessage('Supplier Already exists for selected brand - product/service category.');
                txtName.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
            else {
                ShowPageMessage("Error during updation. Try Again Later!");
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
        }
        function onInsertSuppliers(response) {
            var strresp = response.value;
            if (strresp.trim() == 'Success') {
                initialiseControls();
                $("#divAddSuplier").css("display", "none");
                $("#tblAddNewSupplier").css("display", "block");
                $("#dvhidden").css("display", "none");
                $("#tblsubmit").css("display", "none");
                $("#btnCloseSupp").css("display", "none");
                FillSuppliers();
                ShowPageMessage("Inserted Successfully.");
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
            else if (strresp.trim() == 'exists') {
                ShowPageMessage('Supplier Already exists for selected brand - product/service category.');
                txtName.focus();
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
            else {
                ShowPageMessage("Error during insertion. Try again later..");
                for (var i = 1; i <= 4; i++)
                    SubmitBtnSting("Submit", i, false);
            }
        }
        function suppliersActInact(sno, isActive) {
            $(".frmMsg").empty();
            var conf;
            var msg = isActive == 'Y' ? "Are you sure to activate the supplier entry?" : "Are you sure to inactivate the supplier entry?";
            conf = confirm(msg);
            if (conf == true) {
                AjxMthd.UpdateActive(sno, isActive, OnActuonSuppliers);
            }
        }
        function OnActuonSuppliers(response) {
            var strresp = response.value;
            if (parseInt(strresp) == -2) {
                ShowPageMessage("Session expired, Please login again.");
                return;
            }
            if (strresp == 'Success') {
                FillSuppliers();
                initialiseControls();
                ShowPageMessage("Updated Successfully");

            }
            else {
                ShowPageMessage("Error during Update");
            }

        }
        function onSupplierDelete(Id, name) {
            $(".frmMsg").empty();
            var conf;
            conf = confirm("Are you sure to delete the supplier '" + name + "'?\nThis action cannot be undone.");
            if (conf == true) {
                AjxMthd.DeleteSupplier(Id, OnDelSuppliers);
            }
        }
        function OnDelSuppliers(response) {
            var strresp = response.value;
            if (parseInt(strresp) == -2) {
                ShowPageMessage("Session expired, Please login again.");
                return;
            }
            if (strresp == 'Success') {
                FillSuppliers();
                initialiseControls();
                ShowPageMessage("Deleted Successfully");
            }
            else {
                ShowPageMessage("Something went wrong! Try again later..");
            }
        }
        function onSupplierEdit(sno, name, scontactName, contactNos, email, address, isActive, isService, isStore, isProduct) {
            $("#divAddSuplier").css("display", "block");
            $("#tblAddNewSupplier").css("display", "none");
            $("#dvhidden").css("display", "block");
            $("#tblsubmit").css("display", "block");
            $("#btnCloseSupp").css("display", "block");
            initialiseControls();
            isedit = true;
            $("#newSupplier").html('Edit Supplier Details');
            txtName.val(name);
            txtCNo.val(contactNos);
            txtCName.val(scontactName);
            txtEmail.val(email);
            $("#ddlActive option[value=" + isActive + "]").attr("selected", true);
            txtAddress.val(address);

            ChkIsService.prop("checked", isService == 'Y')
            ChkIsStore.prop("checked", isStore == 'Y');
        }
        // Row i of the grid: Id, name, location, contact person, phone, address, e-mail, website.
        function SupplierCells(i) {
            return $.map(document.getElementById("tblSuppliers").rows[i].cells, function (c) { return $(c).text(); });
        }
        function OnSupplierEditClick(i) {
            var c = SupplierCells(i);
            onSupplierEdit(c[0], c[1], c[3], c[4], c[6], c[5], 'Y', 'N', 'N', 'Y');
            sno = c[0];
            $("#txtLocation").val(c[2]);
            $("#txtWebsite").val(c[7]);
            // The grid doesn't carry the categories; a Systems supplier supplies products.
            ChkIsProducts.prop("checked", true);
        }
        function OnSupplierDeleteClick(i) {
            var c = SupplierCells(i);
            onSupplierDelete(c[0], c[1]);
        }
        function CloseClk() {
            initialiseControls();
            $("#divAddSuplier").css("display", "none");
            $("#tblAddNewSupplier").css("display", "block");
            $("#dvhidden").css("display", "none");
            $("#tblsubmit").css("display", "none");
            $("#btnCloseSupp").css("display", "none");
        }
    </script>
    <link href="../../Styles/PopUpStyle.css" type="text/css" rel="Stylesheet" />
    <table width='100%' cellpadding='0' cellspacing='0'>
        <tr>
            <td align="left" class="subMainHead">
                Suppliers
            </td>
        </tr>
        <tr>
            <td>
                <table id="tblAddNewSupplier"><tr><td><input type="button" value="New Supplier" class="buttonStyle" onclick="EnableSuppliersForm()" /></td></tr></table>
                <div id="divAddSuplier" style="display: none">
                    <span id="newSupplier" class="subMainHead"></span>
                    <table>
                        <tr><td>Supplier Name</td><td><input type="text" id="txtName" maxlength="100" /></td></tr>
                        <tr><td>Location</td><td><input type="text" id="txtLocation" maxlength="100" /></td></tr>
                        <tr><td>Contact Person</td><td><input type="text" id="txtCName" maxlength="100" /></td></tr>
                        <tr><td>Contact Number</td><td><input type="text" id="txtCNo" maxlength="50" /></td></tr>
                        <tr><td>E-mail</td><td><input type="text" id="txtEmail" maxlength="100" /></td></tr>
                        <tr><td>Address</td><td><textarea id="txtAddress" rows="2" cols="30"></textarea></td></tr>
                        <tr><td>Website</td><td><input type="text" id="txtWebsite" maxlength="100" /></td></tr>
                        <tr><td>Category</td><td><input type="checkbox" id="ChkIsProducts" />Products
                            <input type="checkbox" id="ChkIsService" />Service <input type="checkbox" id="ChkIsStore" />Store</td></tr>
                    </table>
                    <div id="dvhidden" style="display: none">Active <select id="ddlActive"><option value="Y">Yes</option><option value="N">No</option></select></div>
                    <table id="tblsubmit" style="display: none"><tr><td><input type="button" id="btnSubmit1" value="Submit" class="buttonStyle" onclick="SubmitSuppliers()" /></td>
                        <td><input type="button" id="btnCloseSupp" value="Close" class="buttonStyle" style="display: none" onclick="CloseClk()" /></td></tr></table>
                </div>
            </td>
        </tr>
        <tr>
            <td id="divSystemsSucpports" align="center" style="width: 100%">
            </td>
        </tr>
    </table>
</asp:Content>
