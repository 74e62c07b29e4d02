<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="SubstitutionRuleInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.SubstitutionRuleInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="序号" /></td><td><gt:gtNumTextBox ID="txtXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="替换前" /></td><td><gt:gtTextBox ID="txtTHQ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="替换后" /></td><td><gt:gtTextBox ID="txtTHH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
