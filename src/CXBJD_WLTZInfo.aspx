<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJD_WLTZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJD_WLTZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLID" runat="server" Text="物料ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLID" runat="server" OnTextChanged="txtWLID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLMC" runat="server" Text="物料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblGGXH" runat="server" Text="规格型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtGGXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTH" runat="server" Text="图号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCZ" runat="server" Text="材质" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCZ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
