<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="CLQD.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLXHID" runat="server" Text="lblXLXHID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXLGGID" runat="server" Text="lblXLGGID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblST" runat="server" Text="lblST" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblCLZL" runat="server" Text="lblCLZL" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdCLQDMX" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_ST" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
</asp:Content>
