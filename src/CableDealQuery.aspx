<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CableDealQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableDealQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="查价编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="DealNumberBox" runat="server" CtrlName="txtCJBH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="工号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="EmployeeComboBox" runat="server" CtrlName="cbxGH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="所属区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="RegionComboBox" runat="server" CtrlName="cbxSSQY" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="查价会员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CounterpartyComboBox" runat="server" CtrlName="cbxCJHY" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="查价日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="DealDateFrom" runat="server" CtrlName="datCJRQS" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="查价日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="DealDateTo" runat="server" CtrlName="datCJRQZ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="StatusComboBox" runat="server" CtrlName="cbxZT" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="导入标志" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ImportFlagComboBox" runat="server" CtrlName="cbxDRBZ" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
