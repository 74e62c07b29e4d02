<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDXInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lbTHQX" runat="server" Text="替换前型号" /></td><td><gt:gtTextBox ID="txtTHQXHZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbTHHX" runat="server" Text="替换后型号" /></td><td><gt:gtTextBox ID="txtTHHXHZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbTHQGG" runat="server" Text="替换前规格" /></td><td><gt:gtTextBox ID="txtTHQGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbTHHGG" runat="server" Text="替换后规格" /></td><td><gt:gtTextBox ID="txtTHHGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbTHQDY" runat="server" Text="替换前电压等级" /></td><td><gt:gtTextBox ID="txtTHQDYDJZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbTHHDY" runat="server" Text="替换后电压等级" /></td><td><gt:gtTextBox ID="txtTHHDYDJZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbBZ" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lbWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="trSpTHQX" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHQX" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHX" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHHX" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHQGG" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHQGG" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHGG" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHHGG" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHQDY" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHQDY" runat="server"><td runat="server"></td></tr>
        <tr id="trSpTHHDY" runat="server"><td runat="server"></td></tr>
        <tr id="trRowTHHDY" runat="server"><td runat="server"></td></tr>
        <tr id="trSpBZ" runat="server"><td runat="server"></td></tr>
        <tr id="trRowBZ" runat="server"><td runat="server"></td></tr>
        <tr id="trSpWHR" runat="server"><td runat="server"></td></tr>
        <tr id="trRowWHR" runat="server"><td runat="server"></td></tr>
        <tr id="trSpWHSJ" runat="server"><td runat="server"></td></tr>
        <tr id="trRowWHSJ" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXH" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtTHLX" runat="server" />
    <asp:HiddenField ID="txtTHYXJ" runat="server" />
    <asp:HiddenField ID="txtSFYXL" runat="server" />
    <asp:HiddenField ID="txtTYBZ" runat="server" />
</asp:Content>
