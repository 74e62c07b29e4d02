<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ2.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorCardPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>调价因子编码</td><td><gt:gtTextBox ID="txtYZID" runat="server" /></td></tr>
        <tr><td>调价因子名称</td><td><gt:gtTextBox ID="txtYZMC" runat="server" /></td></tr>
        <tr><td>调价方式</td><td><gt:gtComboBox ID="cbxJJFS" runat="server" /></td></tr>
        <tr><td>综合加点</td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMINC" runat="server" Text="lblMINC" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td>维护时间</td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="rowWhrWhsj" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
