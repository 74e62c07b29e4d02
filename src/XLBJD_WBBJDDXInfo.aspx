<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDXInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHQX" runat="server" Text="lbTHQX" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHHX" runat="server" Text="lbTHHX" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHQGG" runat="server" Text="lbTHQGG" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHHGG" runat="server" Text="lbTHHGG" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHQDY" runat="server" Text="lbTHQDY" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbTHHDY" runat="server" Text="lbTHHDY" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbBZ" runat="server" Text="lbBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbWHR" runat="server" Text="lbWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbWHSJ" runat="server" Text="lbWHSJ" /></td></tr>
    </table>
    <table>
        <tr id="trSpTHQX" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHX" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHQGG" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHGG" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHQDY" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHDY" runat="server"><td runat="server"></td></tr>
        <tr id="trSpBZ" runat="server"><td runat="server"></td></tr>
        <tr id="trSpWHR" runat="server"><td runat="server"></td></tr>
        <tr id="trSpWHSJ" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXH" runat="server" />
    <asp:HiddenField ID="txtTHLX" runat="server" />
    <asp:HiddenField ID="txtSFYXL" runat="server" />
</asp:Content>
