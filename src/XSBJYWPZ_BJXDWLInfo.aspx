<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZ_BJXDWLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZ_BJXDWLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="系统型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="线缆规格ID" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="线缆标准ID" /></td><td><gt:gtComboBox ID="cbxXLBZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级ID" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="线缆颜色ID" /></td><td><gt:gtComboBox ID="cbxXLYSID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="物料ID" /></td><td><gt:gtTextBox ID="txtWLID" runat="server" OnTextChanged="txtWLID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="物料名称" /></td><td><gt:gtTextBox ID="txtWLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="规格型号" /></td><td><gt:gtTextBox ID="txtGGXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="图号" /></td><td><gt:gtTextBox ID="txtTH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="材质" /></td><td><gt:gtTextBox ID="txtCZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel18" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLDXLGGID" runat="server" />
    <asp:HiddenField ID="txtOLDXLBZID" runat="server" />
    <asp:HiddenField ID="txtOLDDYDJID" runat="server" />
    <asp:HiddenField ID="txtOLDXLYSID" runat="server" />
</asp:Content>
