<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLCBQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLCBQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">JgczbComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="JgczbComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">JgczbBbidTextBox</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="JgczbBbidTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">ModelComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">SpecTextBox</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">TypeComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="TypeComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GradeComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="GradeComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">XswlCheckBox</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="XswlCheckBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">SortComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SortComboBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
