<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BWXMLKB.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteMaterialPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>hidHQBDPL</td><td><asp:TextBox ID="hidHQBDPL" runat="server" /></td></tr>
        <tr><td>材料编码</td><td><gt:gtTextBox ID="txtBJCLID" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>chkCLHQFD</td><td><gt:gtCheckBox ID="chkCLHQFD" runat="server" /></td></tr>
        <tr><td>txtBJCLMC</td><td><gt:gtTextBox ID="txtBJCLMC" runat="server" /></td></tr>
        <tr><td>txtZZSL</td><td><gt:gtNumTextBox ID="txtZZSL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblJGYL" runat="server" Text="lblJGYL" /></td></tr>
        <tr><td>chkBJJZ</td><td><gt:gtCheckBox ID="chkBJJZ" runat="server" OnCheckedChanged="chkBJJZ_CheckedChanged" /></td></tr>
        <tr><td>chkJLZ</td><td><gt:gtCheckBox ID="chkJLZ" runat="server" OnCheckedChanged="chkJLZ_CheckedChanged" /></td></tr>
        <tr><td>txtCGY</td><td><gt:gtTextBox ID="txtCGY" runat="server" /></td></tr>
        <tr><td>txtHQBDPL</td><td><gt:gtTextBox ID="txtHQBDPL" runat="server" /></td></tr>
        <tr><td>cbxZCSC</td><td><gt:gtComboBox ID="cbxZCSC" runat="server" /></td></tr>
        <tr><td>cbxZCSCPZ</td><td><gt:gtComboBox ID="cbxZCSCPZ" runat="server" /></td></tr>
        <tr><td>启用日期</td><td><gt:gtDateTimeTextBox ID="datQYRQ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel19" runat="server" Text="GtLabel19" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOldBJCLID" runat="server" />
    <asp:HiddenField ID="txtOLDZZSL" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDJLZ" runat="server" />
</asp:Content>
