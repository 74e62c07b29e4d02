<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableFeaturePricingPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableFeaturePricingPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="特征类型" /></td><td><gt:gtComboBox ID="cbxTZLX" runat="server" OnSelectedIndexChanged="cbxTZLX_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="特征" /></td><td><gt:gtComboBox ID="cbxTZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="工艺分类" /></td><td><gt:gtComboBox ID="cbxGYFL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="型号不包含" /></td><td><gt:gtTextBox ID="txtXHBBHZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ11" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ12" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ13" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ14" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ15" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ16" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ17" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ18" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ19" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ20" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="txtTJYZ20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_TZLX" runat="server" />
    <asp:HiddenField ID="txtOLD_TZ" runat="server" />
    <asp:HiddenField ID="txtOLD_GYFL" runat="server" />
</asp:Content>
