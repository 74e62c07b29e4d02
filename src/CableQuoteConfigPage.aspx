<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableQuoteConfigPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteConfigPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="ProductTypeLabel" runat="server" Text="ProductTypeLabel" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="BasicModelLabel" runat="server" Text="BasicModelLabel" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="StructureLabel" runat="server" Text="StructureLabel" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel18" runat="server" Text="GtLabel18" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="OldBasicModelField" runat="server" />
</asp:Content>
