<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_YZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_YZInfo" %>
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
        <tr><td><gt:gtLabel ID="ScopeLabel" runat="server" Text="ScopeLabel" /></td><td><gt:gtComboBox ID="ScopeComboBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustItemLabel" runat="server" Text="AdjustItemLabel" /></td><td><gt:gtComboBox ID="AdjustItemComboBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ValueLabel" runat="server" Text="综合加点" /></td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" /></td></tr>
        <tr><td>FormulaTextBox</td><td><gt:gtTextBox ID="FormulaTextBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="UnitLabel" runat="server" Text="UnitLabel" /></td><td><gt:gtComboBox ID="CostTypeComboBox" runat="server" /></td></tr>
        <tr><td>txtYZZ2</td><td><gt:gtNumTextBox ID="txtYZZ2" runat="server" /></td></tr>
        <tr><td>OverLimitCheckBox</td><td><gt:gtCheckBox ID="OverLimitCheckBox" runat="server" /></td></tr>
        <tr><td>QuoteCheckBox</td><td><gt:gtCheckBox ID="QuoteCheckBox" runat="server" /></td></tr>
        <tr><td>OutsourcedCheckBox</td><td><gt:gtCheckBox ID="OutsourcedCheckBox" runat="server" /></td></tr>
        <tr><td>NonOutsourcedCheckBox</td><td><gt:gtCheckBox ID="NonOutsourcedCheckBox" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="ThirdRow" runat="server"><td runat="server"></td></tr>
        <tr id="SecondRow" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
