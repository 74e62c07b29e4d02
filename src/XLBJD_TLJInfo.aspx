<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_TLJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_TLJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtButton ID="lblGetToday" runat="server" Text="取最新铜铝价" OnClick="lblGetToday_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QuoteTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJ" runat="server" Text="铜价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZDTJ" runat="server" Text="指定铜价" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLJ" runat="server" Text="铝价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZDLJ" runat="server" Text="指定铝价" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="铜铝价日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datLJRQ" runat="server" OnTextChanged="datLJRQ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTodayTJ" runat="server" Text="【最新】铜价：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTodayTJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTodayLJ" runat="server" Text="铝价：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTodayLJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkQTCLQZXJ" runat="server" Text="其他材料取最新价" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="铜价维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTJWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="铝价维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtLJWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
