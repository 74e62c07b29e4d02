<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJCPXDInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJCPXDInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="修订型号" /></td><td><gt:gtComboBox ID="cbxXDXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" OnTextChanged="txtXLGGID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="修订规格" /></td><td><gt:gtTextBox ID="txtXDXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxST" runat="server" OnSelectedIndexChanged="cbxST_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="修订标准" /></td><td><gt:gtComboBox ID="cbxXDST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJ" runat="server" OnSelectedIndexChanged="cbxDYDJ_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="修订电压等级" /></td><td><gt:gtComboBox ID="cbxXDDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
        <tr><td>序号</td><td><gt:gtNumTextBox ID="txtXH" runat="server" /></td></tr>
        <tr><td>报价单序号</td><td><gt:gtNumTextBox ID="txtBJDXH" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtSQDH" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtDZSC" runat="server" />
</asp:Content>
