<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="servicesupport.aspx.cs" Inherits="Systems_servicesupport" Title="Untitled Page" Trace="false" EnableSessionState="True" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <table width="100%" cellpadding="0" cellspacing="0">
        <tr>
        <td></td>
        </tr>
    </table>
</asp:Content>
