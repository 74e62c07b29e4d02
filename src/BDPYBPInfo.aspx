<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BDPYBPInfo.cs" Inherits="BraraRia.CableSalesQuote.BDPYBPInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTZ" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTZ" runat="server" OnTextChanged="txtTZ_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTZJG" runat="server" />
    <asp:HiddenField ID="txtTZQBJJE" runat="server" />
    <asp:HiddenField ID="txtBJJE" runat="server" />
    <asp:HiddenField ID="txtLRL" runat="server" />
    <asp:HiddenField ID="txtLRE" runat="server" />
    <asp:HiddenField ID="txtCLCBLRL" runat="server" />
    <asp:HiddenField ID="txtCPBJ" runat="server" />
    <asp:HiddenField ID="txtBDBZ" runat="server" />
</asp:Content>
