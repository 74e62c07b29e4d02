<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">datCKRQ</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datCKRQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtBJCLMC</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxBJHQ</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJHQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXLXHID</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="lblXLXHID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel4</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYLWLBXS</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYLWLBXS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtCGY</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCGY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxHQBDPL</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxHQBDPL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxPXFS</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkXSTYCL</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTYCL" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
