<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CPWLMLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CPWLMLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="目录编码" /></td><td><gt:gtTextBox ID="txtXLXSCPWLML_CPWLMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="目录名称" /></td><td><gt:gtTextBox ID="txtXLXSCPWLML_CPWLMLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtXLXSCPWLML_BZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel16" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtXLXSCPWLML_WHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datXLXSCPWLML_WHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXLXSCPWLML_WHRID" runat="server" />
    <asp:HiddenField ID="txtOldXLXSCPWLML_CPWLMLID" runat="server" />
</asp:Content>
