<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="WireReelPriceRangeInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.WireReelPriceRangeInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td>OuterDiameterMin</td><td><gt:gtNumTextBox ID="OuterDiameterMin" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>OuterDiameterMax</td><td><gt:gtNumTextBox ID="OuterDiameterMax" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td>QuantityMin</td><td><gt:gtNumTextBox ID="QuantityMin" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td>QuantityMax</td><td><gt:gtNumTextBox ID="QuantityMax" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td>ReelMaterialSelect</td><td><gt:gtComboBox ID="ReelMaterialSelect" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td>ModifiedTime</td><td><gt:gtDateTime ID="ModifiedTime" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="OldOuterDiameterMin" runat="server" />
    <asp:HiddenField ID="OldOuterDiameterMax" runat="server" />
    <asp:HiddenField ID="OldQuantityMin" runat="server" />
    <asp:HiddenField ID="OldQuantityMax" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
