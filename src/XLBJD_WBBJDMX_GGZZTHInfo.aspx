<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_GGZZTHInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDMX_GGZZTHInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabelTHQ" runat="server" Text="替换前规格" /></td><td><gt:gtTextBox ID="txtTHQGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelTHH" runat="server" Text="替换后规格" /></td><td><gt:gtTextBox ID="txtTHHGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXH" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtTHLX" runat="server" />
</asp:Content>
