<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_ZDTJYSInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_ZDTJYSInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="layoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSYDWID" runat="server" Text="销售单位ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSYDWID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFKQXNR" runat="server" Text="付款期限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxFKQXNR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblPJLX" runat="server" Text="票据类型" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPJLX" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="rowSalesUnit" runat="server"><td runat="server"></td></tr>
        <tr id="rowPaymentTerm" runat="server"><td runat="server"></td></tr>
        <tr id="rowReceiptType" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
