<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CoreSectionPriceInfoPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CoreSectionPriceInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datMaintainTime" CtrlName="datWHSJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面始" /></td><td><gt:gtNumTextBox ID="txtCoreSectionStart" CtrlName="txtZXJMS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="主芯截面止" /></td><td><gt:gtNumTextBox ID="txtCoreSectionEnd" CtrlName="txtZXJMZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFactor10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtFactor10" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMS" runat="server" />
    <gt:gtHiddenField ID="txtOldCoreSectionEnd" CtrlName="txtOLD_ZXJMZ" runat="server" />
</asp:Content>
