<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CPWLCLLYHZQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CPWLCLLYHZQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <asp:LinkButton ID="lblCPWLML" runat="server" Text="产品物料目录" OnClick="btnCPWLML_OnClick" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">产品物料目录</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPWLML" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">展示标志</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtZFBZ" CtrlName="txtZSBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
    </asp:Table>
    <asp:Table ID="ButtonTable" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
