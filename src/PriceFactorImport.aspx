<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="PriceFactorImport.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorImport" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="ConfirmButton" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td><td><gt:gtComboBox ID="VoltageFactorComboBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FileLabel" runat="server" Text="FileLabel" /></td><td><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></td></tr>
        <tr><td>InsertCheckBox</td><td><gt:gtCheckBox ID="InsertCheckBox" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><asp:Label ID="lblTitle" runat="server" Text="lblTitle" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
