<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableFactorExpansionPage.cs" Inherits="BraraRia.CableSalesQuote.CableFactorExpansionPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel45" runat="server" Text="GtLabel45" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel46" runat="server" Text="GtLabel46" /></td></tr>
        <tr><td>txtKCHXLXHID</td><td><gt:gtTextBox ID="txtKCHXLXHID" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel43" runat="server" Text="GtLabel43" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel26" runat="server" Text="GtLabel26" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblYZZJD" runat="server" Text="lblYZZJD" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDKCQXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_XXJGID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMXX" runat="server" />
</asp:Content>
