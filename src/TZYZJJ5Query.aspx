<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5Query.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceTableSelect" CtrlName="cbxJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="材料用量制定单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="OrderNoTextBox" CtrlName="txtCLYLZDDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelSelect" CtrlName="cbxXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageGradeSelect" CtrlName="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="主芯截面始>=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMinBox" CtrlName="txtZXJMSDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="主芯截面始<=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionStartMaxBox" CtrlName="txtZXJMSXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="主芯截面止>=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMinBox" CtrlName="txtZXJMZDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="主芯截面止<=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MainSectionEndMaxBox" CtrlName="txtZXJMZXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="总芯数始>=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMinBox" CtrlName="txtZXSSDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="总芯数始<=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountStartMaxBox" CtrlName="txtZXSSXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="总芯数止>=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMinBox" CtrlName="txtZXSZDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="总芯数止<=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="CoreCountEndMaxBox" CtrlName="txtZXSZXY" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
