<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLWLQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLWLQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="MaterialComboBox" CtrlName="cbxBJCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="物料ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="物料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="MaterialNameBox" CtrlName="txtWLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecBox" CtrlName="txtGGXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="图号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="材质" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="GradeBox" CtrlName="txtCZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="派生情况" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="DerivedStatusComboBox" CtrlName="cbxPSQK" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
