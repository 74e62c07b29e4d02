<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSYBJSQInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSYBJSQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJFK" runat="server" Text="btnBJFK" OnClick="btnBJFK_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">hidKH</asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJZT</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJZT" runat="server" Text="lblBJZT" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价单ID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtWFState</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWFState" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价日期</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价分类</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售单位</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSYDWID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售部门</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户ID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHID" runat="server" OnTextChanged="txtKHID_TextChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXM</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXM" runat="server" Text="lblXM" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblFKSM</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFKSM" runat="server" Text="lblFKSM" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCZJSXY</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCZJSXY" runat="server" Text="lblCZJSXY" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblKHSZD</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblKHSZD" runat="server" Text="lblKHSZD" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxKHSZDCITY</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">用量制定申请时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datYLDZSJQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">用量制定完成时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datYLDZSJZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYLZDLCZT</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtYLZDLCZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售员</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxTXYBMID</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXYBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtTXYDH</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTXYDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">附件数</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtFJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">维护人</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">维护时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblFJXX</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFJXX" runat="server" Text="lblFJXX" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <div id="divBJZTLabel" runat="server"></div>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWPID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtSQR" runat="server" />
    <asp:HiddenField ID="txtSQRID" runat="server" />
</asp:Content>
