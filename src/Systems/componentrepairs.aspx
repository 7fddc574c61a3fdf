<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="componentrepairs.aspx.cs" Inherits="Systems_componentrepairs" Title="Component Repairs" EnableSessionState="True" Trace="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language='javascript' type='text/javascript'>
var ddlCompnt;
function intlzCntrls()
{
    ddlCompnt=$("#<%=ddlComponents.ClientID %>");
    SetPageTitle('Component Repairs');
    chkRepaired();
      }
// Shows the chosen defect's problem and the action taken ("problem~action" from getDefectDets).
function getDefecDesc(id)
{
    $("#spnDesc, #spnActn").text("");
    if (id != "0")
        AjxMthd.getDefectDets(id, function (response) {
            var at = response.value.indexOf("~");
            $("#spnDesc").text(at < 0 ? response.value : response.value.substring(0, at));
            $("#spnActn").text(at < 0 ? "" : response.value.substring(at + 1));
        });
}
// The outcome picked in rbtnRepaired: a repair with a bill (B) is recorded with ReSubmitClk.
function chkRepaired(value)
{
    var bill = $("#<%=rbtnRepaired.ClientID %> input:checked").val() == "B";
    $("#btnSubmit").toggle(!bill);
    $("#btnRsubmit").toggle(bill);
}
function isNum(box)
{
    if (box.value.trim() != "" && !/^[0-9]+$/.test(box.value.trim()))
    {
        ShowPageMessage("Enter the amount in rupees, in figures");
        box.value = "";
    }
}
function OnRepairSaved(response)
{
    if (AjaxSucceeded(response))
        ShowPageMessage("Repair details saved.");
}
// Records the outcome N (not repaired) or Y (repaired, no bill) with the action taken.
function SubmitClk()
{
    var status = $("#<%=rbtnRepaired.ClientID %> input:checked").val();
    if (ddlCompnt.val() == "0" || !status) { ShowPageMessage("Select the component and whether it was repaired"); return; }
    AjxMthd.updateDefective(ddlCompnt.val(), status, $("#txtAction").val().trim(), OnRepairSaved);
}
// Records a repair with its bill and the component's new warranty; the repair date is needed when
// the component is no longer under warranty.
function ReSubmitClk()
{
    var serial = ddlCompnt.find("option:selected").text();
    if (ddlCompnt.val() == "0" || $("#txtprovider").val().trim() == "" || $("#txtBNo").val().trim() == "" || $("#txtBdate").val() == "" || $("#txtAmt").val() == "" || $("#txtwarrnty").val() == "")
    {
        ShowPageMessage("Enter the service provider, bill number, bill date, amount and warranty date");
        return;
    }
    AjxMthd.checkStatus(serial, function (response) {
        if (response.value === false && $("#txtrepairedon").val() == "")
        {
            ShowPageMessage("The component is not under warranty: enter the date it was repaired on");
            return;
        }
        AjxMthd.reWarranty(ddlCompnt.val(), serial, $("#txtprovider").val().trim(), $("#txtBNo").val().trim(), $("#txtBdate").val(),
            $("#txtAmt").val(), $("#txtphno").val().trim(), $("#txtwarrnty").val(), OnRepairSaved);
    });
}
    </script>

    <link rel="Stylesheet" type="text/css" href="../Styles/datepicker.css" />
    <script src="../Scripts/datepicker.js" type="text/javascript"></script>

    <table width='100%' cellpadding='1' cellspacing='1'>
        <tr>
            <td style="height: 17px; text-align: left; width:25%">
                <span class="subMainHead">Component Repairs</span>&nbsp;&nbsp;
            </td>
        </tr>
        <tr>
            <td style="height: 17px; text-align: center">
                <table border='0' cellpadding='0' cellspacing='0'>
            <tr>
                <td style="height: 17px; text-align: right">
                    <asp:Label ID="lblBUHead" Text="Defected Components :" runat="server" Font-Bold="True" CssClass="bodyText"></asp:Label>&nbsp;
              </td>
                <td class="bodyText">    
                    <asp:DropDownList ID="ddlComponents" runat="server">
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Problem Description</span>&nbsp;
                </td>
                <td  class="bodyText">    
                    <span id="spnDesc" class="bodyText"></span>  
                </td>
            </tr> 
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Action Taken</span>&nbsp;
                </td>
                <td  class="bodyText">    
                    <span id="spnActn" class="bodyText"></span><br />
                    <textarea id="txtAction" rows="2" cols="30" class="bodyText"></textarea>
                </td>
            </tr>   
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Component Repaired</span>&nbsp;
              </td>
                 <td align="left" class="bodyText" style="height: 17px">
                    <asp:RadioButtonList ID="rbtnRepaired" 
                        runat="server"  CssClass="bodyText" onclick="chkRepaired(this.value)">
                        <asp:ListItem Value="N">No</asp:ListItem>
                        <asp:ListItem Value="Y">Yes, but bill not available</asp:ListItem>
                        <asp:ListItem Value="B">Yes,bill available</asp:ListItem>
                    </asp:RadioButtonList><br />
                    <span style="color: #ff3300" class="bodyText">*If No,Updation will undone*</span>
                </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Repaired On</span>&nbsp;
              </td>
              <td align="left" style="height: 17px">
                 <input type="text" style="width: 15%;"  readonly="readonly" id="txtrepairedon" class="bodyText" validationgroup="cmnts" />&nbsp;
                 <img alt="Images" src="../Images/Calendar_scheduleHS.png" id="imgrepaired" style="height: 18px;
                    cursor: pointer" align="bottom" />
                 <script type="text/javascript">
                     Zapatec.Calendar.setup({
                         firstDay: 1,
                         weekNumbers: false,
                         showOthers: true,
                         showsTime: false,
                         timeFormat: "24",
                         step: 2,
                         range: [2008.01, 2015.12],
                         electric: false,
                         inputField: "txtrepairedon",
                         button: "imgrepaired",
                         ifFormat : "%d-%b-%Y", daFormat : "%d-%b-%Y"
                    });
                 </script>
                 <span class="bodyText" style="color: #ff0000">**If Component Not Under Warranty**</span>
              </td>
            </tr>
             <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Service Provider</span>&nbsp;
              </td>
              <td align="left" style=" height: 17px">
                    <input type="text" id="txtprovider" class="bodyText"/>
                </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Contact No</span>&nbsp;
              </td>
              <td align="left" style=" height: 17px">
                    <input type="text" id="txtphno" class="bodyText"/>
                </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Bill No</span>&nbsp;
              </td>
              <td align="left" style=" height: 17px">
                    <input type="text" id="txtBNo" class="bodyText"/>
                </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Bill Date</span>&nbsp;
              </td>
              <td align="left" style=" height: 17px">
                 <input type="text" style="width: 15%;"  readonly="readonly" id="txtBdate" class="bodyText" validationgroup="cmnts" />&nbsp;
                 <img alt="Images" src="../Images/Calendar_scheduleHS.png" id="imgBdate" style="height: 18px;
                    cursor: pointer" align="bottom" />
                 <script type="text/javascript">
                     Zapatec.Calendar.setup({
                         firstDay: 1,
                         weekNumbers: false,
                         showOthers: true,
                         showsTime: false,
                         timeFormat: "24",
                         step: 2,
                         range: [2008.01, 2015.12],
                         electric: false,
                         inputField: "txtBdate",
                         button: "imgBdate",
                         ifFormat : "%d-%b-%Y", daFormat : "%d-%b-%Y"
                    });
                 </script>
              </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Amount</span>&nbsp;
                </td>
                <td style="height: 19px">
                <input type="text" id="txtAmt" onblur="isNum(this)"/>(Rs)
                 </td>
            </tr>
           <tr>
                <td style="height: 17px; text-align: right;">
                    <span class="bodyText">Under Warranty Upto</span>&nbsp;
              </td>
              <td align="left" style=" height: 17px">
                 <input type="text" style="width: 15%;"  readonly="readonly" id="txtwarrnty" class="bodyText" validationgroup="cmnts" />&nbsp;
                 <img src="../Images/Calendar_scheduleHS.png" id="imgwarrnty" style="height: 18px;
                    cursor: pointer" align="bottom" />
                 <script type="text/javascript">
                     Zapatec.Calendar.setup({
                         firstDay: 1,
                         weekNumbers: false,
                         showOthers: true,
                         showsTime: false,
                         timeFormat: "24",
                         step: 2,
                         range: [2008.01, 2011.12],
                         electric: false,
                         inputField: "txtwarrnty",
                         button: "imgwarrnty",
                         ifFormat : "%d-%b-%Y", daFormat : "%d-%b-%Y"
                    });
                 </script>
              </td>
            </tr>
            <tr>
                <td style="height: 17px; text-align: center" colspan ="2">
                    <input type="button" id="btnSubmit" value="Submit" class="buttonStyle" onclick="SubmitClk()"/>
                    <input type="button" id="btnRsubmit" value="Submit" class="buttonStyle" style="display:none;" onclick="ReSubmitClk()"/>
                </td>
            </tr>
        </table>
              </td>
        </tr>
    </table>
    <div id="divItem" style="display: none">
                            <input type="button" id="btnYes" value="Yes.Delete" class="buttonStyle" onclick="deleteItem();" />
                            <input type="button" id="btnNo" value="Cancel" class="buttonStyle" onclick="DeleteItem(indx,false);" />
                            </div>
    
    <table width="100%">
        <tr>
            <td align="center">
                <div id="divItems" style="width: 100%">
                </div>
            </td>
        </tr>
    </table>
   
</asp:Content>
