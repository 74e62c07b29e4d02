<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_TDGXWHInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ExternalCableProductInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="替换前型号" /></td><td><gt:gtTextBox ID="ReplacedModelIdBox" CtrlName="txtWBXLXHID" runat="server" /></td></tr>
        <tr><td>旧外部型号</td><td><gt:gtTextBox ID="OldReplacedModelIdBox" CtrlName="txtOLDWBXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="替换后型号" /></td><td><gt:gtTextBox ID="ModelIdBox" CtrlName="txtXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="替换前规格" /></td><td><gt:gtTextBox ID="ReplacedSpecIdBox" CtrlName="txtWBXLGGID" runat="server" OnTextChanged="txtWBXLGGID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td>旧系统规格</td><td><gt:gtTextBox ID="OldReplacedSpecIdBox" CtrlName="txtOLDWBXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="替换后规格" /></td><td><gt:gtTextBox ID="SpecIdBox" CtrlName="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="替换前电压等级" /></td><td><gt:gtTextBox ID="ReplacedVoltageIdBox" CtrlName="txtWBDYDJID" runat="server" OnTextChanged="txtWBDYDJID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td>旧系统电压</td><td><gt:gtTextBox ID="OldReplacedVoltageIdBox" CtrlName="txtOLDWBDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="替换后电压等级" /></td><td><gt:gtTextBox ID="VoltageIdBox" CtrlName="txtDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="WriteTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
