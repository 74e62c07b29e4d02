<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="CLCBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLCBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLXHID" runat="server" Text="lblXLXHID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLGGID" runat="server" Text="lblXLGGID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>显示顺序</td><td><gt:gtNumTextBox ID="txtXH" runat="server" /></td></tr>
        <tr><td>电压等级</td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td>标准</td><td><gt:gtComboBox ID="cbxST" runat="server" /></td></tr>
        <tr><td>材料重量</td><td><gt:gtNumTextBox ID="txtCLZL" runat="server" /></td></tr>
        <tr><td>cbxJGCZB</td><td><gt:gtComboBox ID="cbxJGCZB" runat="server" /></td></tr>
        <tr><td>备注</td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td>维护时间</td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJ" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
</asp:Content>
