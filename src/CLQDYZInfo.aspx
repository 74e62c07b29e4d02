<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="VoltageLevelPricePage.aspx.cs" Inherits="BraraRia.CableSalesQuote.VoltageLevelPricePage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor1Label" runat="server" Text="adjustFactor1Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor2Label" runat="server" Text="adjustFactor2Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor3Label" runat="server" Text="adjustFactor3Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor4Label" runat="server" Text="adjustFactor4Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor5Label" runat="server" Text="adjustFactor5Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor6Label" runat="server" Text="adjustFactor6Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor7Label" runat="server" Text="adjustFactor7Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor8Label" runat="server" Text="adjustFactor8Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor9Label" runat="server" Text="adjustFactor9Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="adjustFactor10Label" runat="server" Text="adjustFactor10Label" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
</asp:Content>
