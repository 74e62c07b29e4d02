<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableModelEditPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableModelEditPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQX" runat="server" Text="btnQX" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblLayout" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">系统型号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtCPTX</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCPTX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXLJBXHID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLJBXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">产品用途</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPYT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
