<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ConductorVoltageRange" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></td></tr>
        <tr><td>cbxTYZZFS</td><td><gt:gtComboBox ID="cbxTYZZFS" runat="server" /></td></tr>
        <tr><td>调价因子ID</td><td><gt:gtComboBox ID="cbxTJYZID" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJMK" runat="server" Text="lblTJMK" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel17" runat="server" Text="GtLabel17" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td>互斥</td><td><gt:gtCheckBox ID="chkHCBZ" runat="server" /></td></tr>
        <tr><td>按报价产品校验因子值</td><td><gt:gtCheckBox ID="chkABJCPJYYZZ" runat="server" /></td></tr>
        <tr><td>启用工艺工序导航</td><td><gt:gtCheckBox ID="chkSFFZF" runat="server" /></td></tr>
        <tr><td>因子值不为0</td><td><gt:gtCheckBox ID="chkYZZBT" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_TJYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_JJFS" runat="server" />
</asp:Content>
