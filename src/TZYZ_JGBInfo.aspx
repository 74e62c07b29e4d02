<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZ_JGBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZ_JGBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="调价表编号" /></td><td><gt:gtTextBox ID="txtJGBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="价格表名称" /></td><td><gt:gtTextBox ID="txtJGBMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="有效期始" /></td><td><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJBR" runat="server" Text="有效期止" /></td><td><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel42" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel43" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtMXBH" runat="server" />
    <asp:HiddenField ID="txtTJYS" runat="server" />
</asp:Content>
