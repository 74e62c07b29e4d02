<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="YZTJ.cs" Inherits="BraraRia.CableSalesQuote.PriceComparisonQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">模型编号</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxMXBH" runat="server" OnSelectedIndexChanged="cbxMXBH_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxYSJGBID</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxYSJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxBDJGBID</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBDJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxBDJG</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBDJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxBDGS</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBDGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">系统型号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkXLXHIDJQPP</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXLXHIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel4</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
