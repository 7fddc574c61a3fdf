<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="hardwareitems.aspx.cs" Inherits="HardWareItems" Title="Hardware Items" EnableSessionState="True" Trace="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script language="javascript" type="text/javascript">
        var ddlProductType,txtName,btnSave,spncurrBU;
        var isedit=false,AllowEdit=false,AllowDelete=false;
        var stype,ddlSelectedIndex;
        function OnLoadform()
        {
            ddlProductType=$("#ddlProductType");
            txtName=$("#txtName");
            btnSave=$("#btnSave");
            spncurrBU=$("#spncurrBU");
            txtName.attr("maxLength","100");
            SetPageTitle('Hardware Items');
            Refresh();
        }
        function Refresh()
        {
            AllowEdit=isBUHead || isUserVeryHead;
            AllowDelete=AllowEdit;
            stype=ddlProductType.val();
            ddlSelectedIndex=getObject("ddlProductType").selectedIndex;
            AjxMthd.GetItems(stype,AllowEdit,AllowDelete,OnItemsCalbck);
        } 
        var tblItems,tblBUHeads;
        var ItemId;
        function OnItemsCalbck(response)
        {
            $("#divItems").html(response.value);
            tblItems=null;
            spncurrBU.html(document.getElementById("ddlProductType").options[ddlSelectedIndex].text);
        }
        function SaveClk()
        {
            EnableDisable(false);
            var prodTyp=ddlProductType.val(), itemName=txtName.val().trim();
            if(itemName.length==0)
            {
                ShowPageMessage("Please Enter Item Name");
                txtName.focus();
                EnableDisable(true);
            }
            else
            {
            if(!isedit)
                AjxMthd.SaveUpdateItem(0,itemName,prodTyp,OnSaveUpdateCllBck);
            else
                AjxMthd.SaveUpdateItem(ItemId,itemName,prodTyp,OnSaveUpdateCllBck);
            }
        }
        function ClearFields()
        {
            initialiseControls();
            isedit=false;
        }
        function OnSaveUpdateCllBck(response)
        {
            if(response.error==null)
            {
                var resp=response.value;
                if(isNaN(resp))
                {
                    ShowPageMessage(resp);
                    EnableDisable(true);
                }
                else
                {
                    if(parseInt(resp)==-2)
                    {
                        ShowPageMessage("Session expired, Please login again.");
                        EnableDisable(true);
                        return;
                    }
                ClearFields();
                Refresh();
                }
            }
        }
        
        function OnItemEditClick(index)
        {
            var cell;
            if(tblItems==null)
            tblItems = document.getElementById("tblItems");
            var rows = tblItems.getElementsByTagName("TR");
            cell = rows[index].getElementsByTagName("TD")[0];ItemId= cell.innerHTML;
            cell1 = rows[index].getElementsByTagName("TD")[1];var ItemName= cell1.innerHTML;
            txtName.val(ItemName);
            document.getElementById("ddlProductType").value=stype;
            ddlProductType.attr("disabled",true);
            isedit=true;
            txtName.focus();
        }
        function OnNewItemClick()
        {
            ClearFields();
            isedit=false;
            ddlProductType.attr("disabled",false);
            document.getElementById("ddlProductType").value=stype;
            txtName.focus();
        }
        function OnItemDeleteClick(index)
        {
            var cell,divCODets;cell=null;
            if(tblItems==null)
            tblItems = document.getElementById("tblItems");
            var rows = tblItems.getElementsByTagName("TR");
            cell = rows[index].getElementsByTagName("TD")[0];
            ItemId= cell.innerHTML;
            var deleteitems=confirm("Are you sure to delete this item?");
            if(deleteitems == true)
            {
                AjxMthd.DeleteItem(ItemId,OnDeleteItemCllBck);
            }
        }
        function OnDeleteItemCllBck(response)
        {
             if(response.error==null)
            {
                var resp=response.value;
                if(isNaN(resp))
                {
                    ShowPageMessage(resp);
                }
                else
                {
                    if(resp==-2)
                    {
                        ShowPageMessage("Session expired, Please login again.");
                        return;
                    }
                    ClearFields();
                    Refresh();
                }
                }
        }
        function EnableDisable(mode)
        {
            ddlProductType.attr("disabled",!mode);
            txtName.attr("disabled",!mode);
            btnSave.attr("disabled",!mode);
            buttonStatus=mode;
        }
    </script>

    <table width="60%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="left" class="subMainHead">
                Hardware Items <span id='spncurrBU' style='color: #336699;font-size:14px;'></span>
            </td>
        </tr>
    </table>

    <table width="60%" cellpadding="2" cellspacing="0" class="popupTable16">
        <tr>
            <td class="txtNormal" align="right">
                Product Items
            </td>
            <td>
                <select id="ddlProductType" onchange="Refresh();">
                    <option value="S">Software Items</option>
                    <option value="H">Hardware Items</option>
                </select>
            </td>
        </tr>
        <tr>
            <td class="txtNormal" align="right">
                Item
            </td>
            <td class="txtNormal">
                <input type="text" id="txtName" style="width: 300px" />
            </td>
        </tr>
        <tr>
            <td align="center" colspan="2">
                <input type="button" id="btnSave" value="Save" class="buttonStyle" onclick="SaveClk();" />
            </td>
        </tr>
    </table>

    <table width="60%" cellpadding="2" cellspacing="0">
        <tr>
            <td align="center">
                &nbsp;
            </td>
        </tr>
    </table>
    <div id="divItems" style="display: block">
    </div>
</asp:Content>
