<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ2.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorCardPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="调价因子编码" /></td><td><gt:gtTextBox ID="txtYZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="调价因子名称" /></td><td><gt:gtTextBox ID="txtYZMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJJFS" runat="server" Text="调价方式" /></td><td><gt:gtComboBox ID="cbxJJFS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="因子值" /></td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINC" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="rowMinMaxC" runat="server"><td runat="server"></td></tr>
        <tr id="rowWhrWhsj" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
