<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDXQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDXQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHQXH" runat="server" Text="替换前型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHQXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHHXH" runat="server" Text="替换后型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHHXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHQGG" runat="server" Text="替换前规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHQGG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHHGG" runat="server" Text="替换后规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHHGG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHQDYDJ" runat="server" Text="替换前电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHQDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHHDYDJ" runat="server" Text="替换后电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHHDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTHBZ" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTHBZ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
