<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5Query.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceTableSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="OrderNoTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageGradeSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
