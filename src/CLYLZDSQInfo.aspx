<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQInfo.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnPLSZZDR" runat="server" Text="btnPLSZZDR" OnClick="btnPLSZZDR_Click" />
    <gt:gtToolButton ID="btnDZBZ" runat="server" Text="btnDZBZ" OnClick="btnDZBZ_Click" />
    <gt:gtToolButton ID="btnYJGT" runat="server" Text="btnYJGT" OnClick="btnYJGT_Click" />
    <gt:gtToolButton ID="btnYZZQSTJ" runat="server" Text="btnYZZQSTJ" OnClick="btnYZZQSTJ_Click" />
    <gt:gtToolButton ID="btnJSSSHSLJ" runat="server" Text="btnJSSSHSLJ" OnClick="btnJSSSHSLJ_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnCBZS" runat="server" Text="btnCBZS" OnClick="btnCBZS_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>申请单号</td><td><gt:gtTextBox ID="txtSQDH" runat="server" /></td></tr>
        <tr><td>txtLCZT</td><td><gt:gtTextBox ID="txtLCZT" runat="server" /></td></tr>
        <tr><td>申请人</td><td><gt:gtComboBox ID="cbxSQRGH" runat="server" /></td></tr>
        <tr><td>申请时间</td><td><gt:gtDateTime ID="datSQSJ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBJDIDMH" runat="server" Text="lblBJDIDMH" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWCSJ" runat="server" Text="lblWCSJ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTXY" runat="server" Text="lblTXY" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblFJS" runat="server" Text="lblFJS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtWFINST" runat="server" />
    <asp:HiddenField ID="txtJGCID_A" runat="server" />
    <asp:HiddenField ID="hidXLGGID" runat="server" />
    <asp:HiddenField ID="hidDYDJID" runat="server" />
</asp:Content>
