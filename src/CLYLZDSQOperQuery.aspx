<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQOperQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQOperQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">制定人未设置</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="UnmadeMakerCheckBox" CtrlName="chkZDRWSZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="CoreIdFuzzyCheckBox" CtrlName="chkXLXHIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">电压等级</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageLevelComboBox" CtrlName="cbxDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="CoreIdLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="CoreIdTextBox" CtrlName="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">主芯截面始</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MinSectionTextBox" CtrlName="txtZXJMS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">主芯截面止</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MaxSectionTextBox" CtrlName="txtZXJMZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
