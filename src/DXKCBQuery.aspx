<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="DXKCBQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.DXKCBQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td><td><gt:gtTextBox ID="ModelIdTextBox" runat="server" /></td></tr>
        <tr><td>ShowPointsCheckBox</td><td><gt:gtCheckBox ID="ShowPointsCheckBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td><td><gt:gtComboBox ID="SortOrderComboBox" runat="server" /></td></tr>
    </table>
    <asp:Table runat="server">
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
