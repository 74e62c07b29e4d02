<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="120MetoryZBJ4-xqi.aspx.cs" Inherits="BraraRia.CableSalesQuote.StructureWeightDetailPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdCZBNRMX" runat="server" AutoGenerateColumns="True" />
    <gt:gtPagePanel ID="ShdPage" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJ" runat="server" />
</asp:Content>
