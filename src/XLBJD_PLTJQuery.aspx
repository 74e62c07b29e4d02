<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="N_XLXSBJ.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PLTJQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXLJGID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLJGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXLGG</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel11</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel7</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJSLS</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJSLS" runat="server" Text="lblBJSLS" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtBJSLZ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSLZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel8</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtLSBJS</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLSBJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel13</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel4</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxBH</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxBH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkJTZCEWF</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJTZCEWF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价单ID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="trLSBJS" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="trBH" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
