<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQOperQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQOperQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>UnmadeMakerCheckBox</td><td><gt:gtCheckBox ID="UnmadeMakerCheckBox" runat="server" /></td></tr>
        <tr><td>VoltageLevelComboBox</td><td><gt:gtComboBox ID="VoltageLevelComboBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="CoreIdLabel" runat="server" Text="CoreIdLabel" /></td></tr>
        <tr><td>MinSectionTextBox</td><td><gt:gtNumTextBox ID="MinSectionTextBox" runat="server" /></td></tr>
    </table>
    <asp:Table runat="server">
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
