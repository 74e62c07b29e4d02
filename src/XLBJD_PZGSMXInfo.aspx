<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_PZGS.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PZGSMXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblEXCELLM" runat="server" Text="lblEXCELLM" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBJLM" runat="server" Text="lblBJLM" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_EXCELLM" runat="server" />
</asp:Content>
