<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="Suppliers.aspx.cs" Inherits="SystemsSuppliers" Title="Suppliers" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript" language="javascript">
        var sno;
        var txtName, txtCNo, txtCName, txtEmail, txtAddress, ChkIsProducts, ChkIsService, ChkIsStore, ddlActive;
        var AllowEdit = false, isHeadOffice;
        var module;
        function IntlzSysSupprts() {
            txtName = $("#txtName");
            txtCNo = $("#txtCNo");
            txtCName = $("#txtCName");
            txtEmail = $("#txtEmail");
            txtAddress = $("#txtAddress");
            ChkIsProducts = $("#ChkIsProducts");
            ChkIsService = $("#ChkIsService");
            ChkIsStore = $("#ChkIsStore");
            ddlActive = $("#ddlActive");
            initialiseControls();
            FillSuppliers();
        }
        function FillSuppliers() {
            AjxMthd.FillSuppliers(AllowEdit, OnFillSuppliers);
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
                    AjxMthd.InsertSuppliers(name, contactName, contactNos, email, address, isProducts, isService, isStore, onInsertSuppliers);
                else
                    AjxMthd.UpdateSuppliers(sno, name, contactName, contactNos, email, address, isActive, isProducts, isService, isStore, onUpdateSuppliers);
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
            <td id="divSystemsSucpports" align="center" style="width: 100%">
            </td>
        </tr>
    </table>
</asp:Content>
