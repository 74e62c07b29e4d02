<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_TDGXWHInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ExternalCableProductInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>ReplacedModelIdBox</td><td><gt:gtTextBox ID="ReplacedModelIdBox" runat="server" /></td></tr>
        <tr><td>OldReplacedModelIdBox</td><td><gt:gtTextBox ID="OldReplacedModelIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td>ModelIdBox</td><td><gt:gtTextBox ID="ModelIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td>ReplacedSpecIdBox</td><td><gt:gtTextBox ID="ReplacedSpecIdBox" runat="server" /></td></tr>
        <tr><td>OldReplacedSpecIdBox</td><td><gt:gtTextBox ID="OldReplacedSpecIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td>SpecIdBox</td><td><gt:gtTextBox ID="SpecIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td>ReplacedVoltageIdBox</td><td><gt:gtTextBox ID="ReplacedVoltageIdBox" runat="server" /></td></tr>
        <tr><td>OldReplacedVoltageIdBox</td><td><gt:gtTextBox ID="OldReplacedVoltageIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
        <tr><td>VoltageIdBox</td><td><gt:gtTextBox ID="VoltageIdBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></td></tr>
        <tr><td>WriteTimeBox</td><td><gt:gtDateTime ID="WriteTimeBox" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
