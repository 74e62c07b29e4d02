<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MXOper.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MXOper" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefreshCPYT" runat="server" Text="btnRefreshCPYT" OnClick="btnRefreshCPYT_Click" />
    <gt:gtToolButton ID="RefreshCatalogButton" runat="server" Text="RefreshCatalogButton" />
    <gt:gtToolButton ID="btnPLLR" runat="server" Text="btnPLLR" OnClick="btnPLLR_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>txtScrollTop</td><td><input type="text" id="txtScrollTop" runat="server" /></td></tr>
        <tr><td>ModelCodeBox</td><td><gt:gtTextBox ID="ModelCodeBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="SpecLabel" runat="server" Text="SpecLabel" /></td></tr>
        <tr><td>SpecRoundCheck</td><td><gt:gtCheckBox ID="SpecRoundCheck" runat="server" /></td></tr>
        <tr><td>StandardCombo</td><td><gt:gtComboBox ID="StandardCombo" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>StockCheck</td><td><gt:gtCheckBox ID="StockCheck" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="ElectricStandardLabel" runat="server" Text="ElectricStandardLabel" /></td></tr>
        <tr><td>pgBar</td><td><gt:gtPager ID="pgBar" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="QueryGrid" runat="server" AutoGenerateColumns="True" OnCalculateField="QueryGrid_CalculateField" />
    <gt:gtPagePanel ID="DetailTab" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="CurrentDetailSort" runat="server" />
    <asp:HiddenField ID="txtPLSZYZList" runat="server" />
    <asp:HiddenField ID="QuoteDeductFlag" runat="server" />
    <asp:HiddenField ID="QuoteRefPath" runat="server" />
</asp:Content>
