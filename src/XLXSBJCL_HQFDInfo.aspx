<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJCL_HQFDInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLXSBJCL_HQFDInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="材料名称" /></td><td><gt:gtTextBox ID="txtBJCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="材料行情段号" /></td><td><gt:gtTextBox ID="txtCLHQDH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="含税价格始" /></td><td><gt:gtNumTextBox ID="txtHSJGS" runat="server" OnTextChanged="txtHSJGS_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="含税价格终" /></td><td><gt:gtNumTextBox ID="txtHSJGZ" runat="server" OnTextChanged="txtHSJGZ_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="税率" /></td><td><gt:gtNumTextBox ID="txtSL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="Gtlabel5" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="材料价格始" /></td><td><gt:gtNumTextBox ID="txtCLJGS" runat="server" OnTextChanged="txtCLJGS_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="材料价格终" /></td><td><gt:gtNumTextBox ID="txtCLJGZ" runat="server" OnTextChanged="txtCLJGZ_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLDCLHQDH" runat="server" />
    <asp:HiddenField ID="txtOLDBJCLID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
