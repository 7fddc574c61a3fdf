<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="defectivecomponent.aspx.cs" Inherits="Systems_defectivecomponent" Title="Untitled Page" EnableSessionState="True" Trace="false"%>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script language="javascript" type="text/javascript">
        var ddlItems, txtsrlno, dvItems, txtdesc, btnGo, btnReset, divDetails, txtStatus,chckWrnty,dvRepaired,btnRsubmit;
        var sno = 0, isEdit = false, indx = 0,txtdefunctdt;
        var AllowEdit = false, AllowDelete = false;
        function IntlzCntrls()
        {
            ddlItems = $("#ddlItems");
            dvItems = $("#dvItems");
            txtsrlno = $("#txtsrlno");
            txtdesc = $("#txtdesc");
            btnGo = $("#btnGo");
            btnReset = $("#btnReset");
            divDetails = $("#divDetails");
            txtStatus = $("#txtStatus");
            chckWrnty=$("#chckWrnty");
            dvRepaired=$("#dvRepaired");
            btnRsubmit=$("#btnRsubmit");
            txtdefunctdt=$("#txtdefunctdt");
            btnGo.attr("disabled", true);
            AllowEdit = isBUHead || isUserVeryHead;
            AllowDelete = AllowEdit;
            SetPageTitle('Report Defective Component');
            fillGrid(0);
        }
        function fillGrid(option)
        { AjxMthd.getAllDefectives(AllowEdit, AllowDelete,onGetDefectsClbk); }
        function onGetDefectsClbk(response)
        {
            dvItems.html(response.value);
        }
        function OnEditClk(serialNo, Name, srlno, Problem, Defunctsince) {
            sno = serialNo;
            isEdit = true;
            var dif = new Date();
            var dt = new Date(Defunctsince);
            if (dt < dif)
                txtdefunctdt.attr("disabled", true); 
                else
                    txtdefunctdt.attr("disabled", false);
            ddlItems.val(Name);
            if (!ddlItems.val())
                ddlItems.append($("<option>").val(Name).text(Name)).val(Name);
            ddlItems.attr("disabled", true);
            btnGo.attr("disabled", false);
            txtsrlno.val(srlno);
            txtdesc.val(Problem);
            txtStatus.val(Defunctsince);
        }
        function GoClk()
        {
            GoBtnSting("Submit","btnGo",true);
            var sname = ddlItems.val();
            var srlno = txtsrlno.val();
            var desc = txtdesc.val();
            var defDate;
            if (document.getElementById("txtdefunctdt").value != "") 
                defDate = FormateDate(getObject("txtdefunctdt"));
            else
                defDate = '';
            if (!sname) {
                ShowPageMessage("Select Hardware Item");
                GoBtnSting("Submit","btnGo",false);
                return;
            }
            if (srlno.trim().length == 0) {
                ShowPageMessage("Enter Component's Serial No");
                GoBtnSting("Submit","btnGo",false);
                return;
            }
            if (desc.trim().length == 0) {
                ShowPageMessage("Enter Problem Description");
                GoBtnSting("Submit","btnGo",false);
                return;
            }
            if (!isEdit)
                AjxMthd.SaveUpdateDefective(0, srlno.trim(), desc.trim(), defDate, onGo);
            else {
                AjxMthd.SaveUpdateDefective(sno, srlno.trim(), desc.trim(), defDate, onGo);
            }
        } 
        function onGo(response)
        {
            var res = response.value;
            if (res == 'Success')
            {
                ResetClk();
                fillGrid(0);
            }
            else
                ShowPageMessage(res);
            GoBtnSting("Submit","btnGo",false);
        }
        function ResetClk()
        {
            ddlItems.val("ALL");
            ddlItems.attr("disabled", false);
            txtsrlno.val("");
            txtdesc.val("");
            txtStatus.val('N');
            isEdit = false;
            sno = 0;
            dvRepaired.hide();
            txtdefunctdt.val('');
            txtdefunctdt.attr("disabled", false); 
            chckWrnty.attr("checked",false);  
        }
        function OnDelClk(srlno)
        {
            sno = srlno;
            var ret = confirm("Are you sure to delete this defect?");
            if (ret == true) {
                AjxMthd.delDefective(srlno, ondelcallback);
            }
        }
        function ondelcallback(response) 
        {
            var res = response.value;
            if (res == 'Success') {
                ResetClk();
                fillGrid(0);
            }
            else
                ShowPageMessage(res);
        }
    </script>
    <table width="100%" cellpadding="0" cellspacing="0">
        <tr>
            <td style="width:30%" align="left" class="subMainHead">
                Defective Components&nbsp;&nbsp;
            </td>
           
        </tr>
        <tr>
            <td align="center">
               <table width="70%" cellspacing="2">
                <tr>
                    <td width="40%" align="right">
                        <span class="subMainHead">Select Item :</span>&nbsp;&nbsp;
                    </td>
                    <td>
                        <select id="ddlItems" style="width: 85%" onchange="$('#btnGo').prop('disabled', this.value == 'ALL')">
                            <option value="ALL">SELECT</option>
                            <option value='MainBoard'>Main Board</option>
                            <option value='HardDisk'>HardDisk</option>
                            <option value='RAM'>RAM</option>
                            <option value='Monitor'>Monitor</option>
                            <option value='LCD'>LCD</option>
                            <option value='Printer'>Printer</option>
                            <option value='SMPS'>SMPS</option>
                            <option value='KeyBoard'>KeyBoard</option>
                            <option value='Mouse'>Mouse</option>
                            <option value='CDROM'>CDROM</option>
                            <option value='DVDROM'>DVDROM</option>
                            <option value='WriteOptical'>Write Optical</option>
                            <option value='Adapter'>Adapter</option>
                            <option value='CPU'>CPU</option>
                            <option value='DataCard'>DataCard</option>
                            <option value='Battery'>Battery</option>
                            <option value='UPS_Stabilizer'>UPS Stabilizer</option>
                            <option value='LaserEngine'>Laser Engine</option>
                            <option value='Cartridge'>Cartridge</option>
                            <option value='Refilling'>Refilling</option>
                            <option value='FuserUnit'>Fuser Unit</option>
                            <option value='Transfer_Roller'>Transfer Roller</option>
                            <option value='Other'>Other </option>
                        </select>
                    </td>
                </tr>
                <tr>
                    <td align="right">
                        <span class="subMainHead">Component Serial No :</span>&nbsp;&nbsp;
                    </td>
                    <td >
                        <input type="text" id="txtsrlno" style="width:85%"/>
                    </td>
                </tr>
                <tr>
                        <td align="right">
                            <span class="subMainHead">Problem Description :</span>&nbsp;&nbsp;
                        </td>
                        <td >
                            <textarea id="txtdesc" rows="2" cols="20" style="width:85%"></textarea>
                        </td>
                    </tr>
                    <tr>
                        <td align="right">
                            <span class="subMainHead">Defunct Date :</span>&nbsp;&nbsp;
                        </td>
                        <td><input type="text" id="txtdefunctdt" readonly="readonly" style="width:20%"/>
                                                                 <img src="../Images/Calendar_scheduleHS.png" align="middle" style="cursor: pointer;
                                                height: 15px" id="imgFrom0" title="Date selector" onmouseover="this.style.background='red';"
                                                onmouseout="this.style.background=''" />
                                            <script type="text/javascript">
                                                Zapatec.Calendar.setup({
                                                    firstDay: 1,
                                                    weekNumbers: false,
                                                    showOthers: true,
                                                    showsTime: false,
                                                    timeFormat: "24",
                                                    step: 2,
                                                    range: [2010.01, 2020.12],
                                                    electric: false,
                                                    inputField: "txtdefunctdt",
                                                    button: "imgFrom0",onUpdate : dateChanged
                                                });

                                                function dateChanged(cal) {
                                                    var date = cal.date; 
                                                    cal.hide();
                                                
                                                }
                                            </script></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td class="txtNormal">
                            <input type="hidden" id="txtStatus" value="N" />
                        </td>
                    </tr>
                    <tr>
                        <td align="center" colspan="2">
                            <input type="button" id="btnGo" value="Submit" class="buttonStyle" onclick="GoClk()" />
                            <input type="button" id="btnReset" value="Reset" class="buttonStyle" onclick="ResetClk()" />
                        </td>
                    </tr>
               </table>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <div id="dvItems" style="width: 100%">
                </div>
                <div id="divDetails">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>
