<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableQuoteConfigPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteConfigPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="ProductTypeLabel" runat="server" Text="产品用途" /></td><td><gt:gtComboBox ID="ProductTypeComboBox" runat="server" OnSelectedIndexChanged="cbxCPYT_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="BasicModelLabel" runat="server" Text="线缆基本型号" /></td><td><gt:gtComboBox ID="BasicModelComboBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="StructureLabel" runat="server" Text="芯线结构" /></td><td><gt:gtTextBox ID="StructureTextBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="颜色" /></td><td><gt:gtComboBox ID="ColorComboBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel18" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MaintainTimeBox" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="OldProductTypeField" runat="server" />
    <asp:HiddenField ID="OldBasicModelField" runat="server" />
    <asp:HiddenField ID="txtOLDXXJGID" runat="server" />
</asp:Content>
