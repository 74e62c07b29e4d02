<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJAInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJAInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="CatalogCombo" CtrlName="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="SpecTextBox" CtrlName="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="LblAdjustFactor10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustFactor10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MaintainTime" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPMLID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
</asp:Content>
