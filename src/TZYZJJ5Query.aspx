<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5Query.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">PriceTableSelect</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceTableSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">OrderNoTextBox</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="OrderNoTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">ModelSelect</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">VoltageGradeSelect</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageGradeSelect" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">MainSectionStartMinBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">MainSectionStartMaxBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">MainSectionEndMinBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">MainSectionEndMaxBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">CoreCountStartMinBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">CoreCountStartMaxBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">CoreCountEndMinBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMinBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">CoreCountEndMaxBox</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMaxBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
