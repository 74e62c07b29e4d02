<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MXOperDYDJ.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MXOperDYDJ" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDYDJFL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDYDJFL" runat="server" Text="lblDYDJFL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
