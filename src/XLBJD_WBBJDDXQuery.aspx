<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDXQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDXQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblTHQXH" runat="server" Text="lblTHQXH" /></td><td><gt:gtTextBox ID="txtTHQXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHHXH" runat="server" Text="lblTHHXH" /></td><td><gt:gtTextBox ID="txtTHHXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHQGG" runat="server" Text="lblTHQGG" /></td><td><gt:gtTextBox ID="txtTHQGG" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHHGG" runat="server" Text="lblTHHGG" /></td><td><gt:gtTextBox ID="txtTHHGG" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHQDYDJ" runat="server" Text="lblTHQDYDJ" /></td><td><gt:gtTextBox ID="txtTHQDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHHDYDJ" runat="server" Text="lblTHHDYDJ" /></td><td><gt:gtTextBox ID="txtTHHDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTHBZ" runat="server" Text="lblTHBZ" /></td><td><gt:gtTextBox ID="txtTHBZ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
