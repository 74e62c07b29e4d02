<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDXQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDXQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHQXH" runat="server" Text="lblTHQXH" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHHXH" runat="server" Text="lblTHHXH" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHQGG" runat="server" Text="lblTHQGG" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHHGG" runat="server" Text="lblTHHGG" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHQDYDJ" runat="server" Text="lblTHQDYDJ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHHDYDJ" runat="server" Text="lblTHHDYDJ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTHBZ" runat="server" Text="lblTHBZ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
