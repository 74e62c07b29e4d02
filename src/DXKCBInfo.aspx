<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="DXKCBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ModelMappingInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="线缆型号" /></td><td><gt:gtComboBox ID="ModelComboBox" CtrlName="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel43" runat="server" Text="芯线结构" /></td><td><gt:gtTextBox ID="StructureTextBox" CtrlName="txtXXJGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="扩充后芯线结构" /></td><td><gt:gtTextBox ID="ExpandedStructureTextBox" CtrlName="txtKCHXXJGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="WriteTime" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="OldModelId" CtrlName="txtOLDXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLDXXJGID" runat="server" />
</asp:Content>
