<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQOper_ZDRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQOper_ZDRInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="OkButton" runat="server" Text="OkButton" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>ScopeComboBox</td><td><gt:gtComboBox ID="ScopeComboBox" runat="server" /></td></tr>
        <tr><td>MakerComboBox</td><td><gt:gtComboBox ID="MakerComboBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="ScopeLabel" runat="server" Text="ScopeLabel" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="MakerLabel" runat="server" Text="MakerLabel" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
