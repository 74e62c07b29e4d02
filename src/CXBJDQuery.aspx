<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJDQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJDQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel11</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">QueryScope</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="QueryScope" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">QuoteDateStart</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="QuoteDateStart" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">SalesRep</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesRep" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">SalesDeptLabel</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="SalesDeptLabel" runat="server" Text="SalesDeptLabel" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">SalesRegion</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesRegion" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">项目</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel4</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel10</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">Model</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Model" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">Spec</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Spec" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">Grade</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="Grade" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">StatusLabel</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="StatusLabel" runat="server" Text="StatusLabel" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel12</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="QueryScopeRow" runat="server"><asp:TableCell ID="TableCell1" runat="server" /></asp:TableRow>
        <asp:TableRow ID="QuoteDateStartRow" runat="server"><asp:TableCell ID="TableCell4" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SalesRepRow" runat="server"><asp:TableCell ID="TableCell5" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SalesRegionRow" runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
        <asp:TableRow ID="ProjectRow" runat="server"><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
        <asp:TableRow ID="ModelRow" runat="server"><asp:TableCell ID="TableCell6" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SpecRow" runat="server"><asp:TableCell ID="TableCell7" runat="server" /></asp:TableRow>
        <asp:TableRow ID="GradeRow" runat="server"><asp:TableCell ID="TableCell8" runat="server" /></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell9" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
