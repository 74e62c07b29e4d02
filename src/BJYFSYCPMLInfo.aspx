<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFSYCPMLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYFSYCPMLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="产品目录ID" /></td><td><gt:gtComboBox ID="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPMLID" runat="server" />
</asp:Content>
