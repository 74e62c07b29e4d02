<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJCPPJDWZLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJCPPJDWZLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLBJPJDWZL_XLXHID" runat="server" Text="lblXLBJPJDWZL_XLXHID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLBJPJDWZL_DYDJID" runat="server" Text="lblXLBJPJDWZL_DYDJID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLBJPJDWZL_XLGGID" runat="server" Text="lblXLBJPJDWZL_XLGGID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLBJPJDWZL_XLBZID" runat="server" Text="lblXLBJPJDWZL_XLBZID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblDWZL" runat="server" Text="lblDWZL" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBJCPJLDW" runat="server" Text="lblBJCPJLDW" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="cbxoldXLXHID" runat="server" />
    <asp:HiddenField ID="txtoldXLGGID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
