<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="ExternalCableModelCard.aspx.cs" Inherits="BraraRia.CableSalesQuote.ExternalCableModelCard" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="外部型号" /></td><td><gt:gtTextBox ID="ExternalModelBox" CtrlName="txtWBXLXHID" runat="server" /></td></tr>
        <tr><td>旧外部型号</td><td><gt:gtTextBox ID="OldExternalModelBox" CtrlName="txtOLDWBXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="系统型号" /></td><td><gt:gtTextBox ID="SystemModelBox" CtrlName="txtXLXHID" runat="server" /></td></tr>
        <tr><td>旧系统型号</td><td><gt:gtTextBox ID="OldSystemModelBox" CtrlName="txtOLDXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MaintainTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
