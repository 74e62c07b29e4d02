<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_YZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_YZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="OkButton" runat="server" Text="OkButton" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="ScopeLabel" runat="server" Text="ScopeLabel" /></td></tr>
        <tr><td>AdjustItemComboBox</td><td><gt:gtComboBox ID="AdjustItemComboBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="ValueLabel" runat="server" Text="ValueLabel" /></td></tr>
        <tr><td>FormulaTextBox</td><td><gt:gtTextBox ID="FormulaTextBox" runat="server" /></td></tr>
        <tr><td>CostTypeComboBox</td><td><gt:gtComboBox ID="CostTypeComboBox" runat="server" /></td></tr>
        <tr><td>OverLimitCheckBox</td><td><gt:gtCheckBox ID="OverLimitCheckBox" runat="server" /></td></tr>
        <tr><td>OutsourcedCheckBox</td><td><gt:gtCheckBox ID="OutsourcedCheckBox" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="ThirdRow" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
