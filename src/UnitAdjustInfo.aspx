<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="UnitAdjustInfo.cs" Inherits="BraraRia.CableSalesQuote.UnitAdjustInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnConfirm" runat="server" Text="确定" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnCancel" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="MainTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblAdjustPrice" runat="server" Text="铜价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="AdjustPrice" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblListPrice" runat="server" Text="铝价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="ListPrice" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblScope" runat="server" Text="调整范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxAdjustScope" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblUnit" runat="server" Text="计量单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxUnit" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="AdjustPriceRow" runat="server"><td runat="server"></td></tr>
        <tr id="UnitRow1" runat="server"><td runat="server"></td></tr>
        <tr id="UnitRow3" runat="server"><td runat="server"></td></tr>
        <tr id="UnitRow2" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
