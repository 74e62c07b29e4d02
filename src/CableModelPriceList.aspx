<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CableModelPriceList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableModelPriceList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblXDXH" runat="server" Text="型号" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="txtXDXH" runat="server" Text="" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="标准" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="txtBZ" runat="server" Text="备注" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblDYDJ" runat="server" Text="电压等级" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="txtDYDJ" runat="server" Text="电压等级" /></td></tr>
    </table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
