<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_JEBLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYF_JEBLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="地区" /></td><td><gt:gtComboBox ID="cbxKHSZDPRO" runat="server" OnSelectedIndexChanged="cbxKHSZDPRO_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" OnSelectedIndexChanged="cbxKHSZDCITY_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtComboBox ID="cbxKHSZDCOUNTY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="运费计算方式" /></td><td><gt:gtCheckedDropDownList ID="cbxYFJSFS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="铜产品(%)" /></td><td><gt:gtNumTextBox ID="txtTCPBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="铝产品(%)" /></td><td><gt:gtNumTextBox ID="txtLCPBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtOLDXZQHID" runat="server" />
</asp:Content>
