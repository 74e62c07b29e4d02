<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="CLYL_YJGTInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_YJGTInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtButton ID="btnSJ" runat="server" Text="收件人" OnClick="btnSJ_Click" />
    <gt:gtButton ID="btnCS" runat="server" Text="抄送人" OnClick="btnCS_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSJR" runat="server" Text="收件人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSJR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCSR" runat="server" Text="抄送人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCSR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="沟通内容" /></asp:TableCell><asp:TableCell runat="server"><gt:gtHTMLEditor ID="txtGTNR" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtSJRGH" runat="server" />
    <asp:HiddenField ID="txtSJRID" runat="server" />
    <asp:HiddenField ID="txtSJRMC" runat="server" />
    <asp:HiddenField ID="txtCSRGH" runat="server" />
    <asp:HiddenField ID="txtCSRID" runat="server" />
    <asp:HiddenField ID="txtCSRMC" runat="server" />
    <asp:HiddenField ID="txtTitle" runat="server" />
</asp:Content>
