<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJCL_HQFDSZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLXSBJCL_HQFDSZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="GtLabel1" runat="server" Text="含税价格始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJGS" runat="server" OnTextChanged="txtHSJGS_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="GtLabel7" runat="server" Text="含税价格终" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJGZ" runat="server" OnTextChanged="txtHSJGZ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="GtLabel4" runat="server" Text="税率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtSL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><asp:Label ID="Gtlabel5" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="GtLabel3" runat="server" Text="材料价格始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCLJGS" runat="server" OnTextChanged="txtCLJGS_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="GtLabel8" runat="server" Text="材料价格终" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCLJGZ" runat="server" OnTextChanged="txtCLJGZ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><asp:Label ID="lblFDS" runat="server" Text="分段数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtFDS" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOldBJCLID" runat="server" />
    <asp:HiddenField ID="txtOldCLQDL" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
