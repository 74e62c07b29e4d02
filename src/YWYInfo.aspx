<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="YWYInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.YWYInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></td></tr>
        <tr><td>SuperiorNameBox</td><td><gt:gtTextBox ID="SuperiorNameBox" runat="server" /></td></tr>
        <tr><td>StartDateBox</td><td><gt:gtDateTimeTextBox ID="StartDateBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel19" runat="server" Text="GtLabel19" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtRYID" runat="server" />
</asp:Content>
