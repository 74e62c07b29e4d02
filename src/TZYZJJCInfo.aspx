<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJCInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ProductCharacteristicPriceInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="产品特性" /></td><td><gt:gtComboBox ID="cbxCPTX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPTX" runat="server" />
</asp:Content>
