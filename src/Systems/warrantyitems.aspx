<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="warrantyitems.aspx.cs" Inherits="Systems_warrantyitems" EnableSessionState="True" Trace="false"%>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table width="100%" cellpadding="1" cellspacing="0">
        <tr>
            <td align="center" style="height: 22px;font-size:1.2em;color:Black;">
                <asp:Label ID="lblHead" Text="In-Warrnty" runat="server"></asp:Label>
                
                 Items
            </td>
        </tr>
        <tr>
            <td align="center" style="height: 17px">
                <div id="divItems" runat="server" style="height: 300px; width: 70%; overflow: auto;
                    text-align: left">
                </div>
            </td>
        </tr>
    </table>  
</asp:Content>
