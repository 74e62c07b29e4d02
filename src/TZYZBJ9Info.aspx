<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ9Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ9Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="导体材料" /></td><td><gt:gtComboBox ID="cbxDTCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="产品用途" /></td><td><gt:gtComboBox ID="cbxCPYT" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级分类" /></td><td><gt:gtComboBox ID="cbxDYDJFL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="产品特性" /></td><td><gt:gtComboBox ID="cbxXLTXID" runat="server" /></td></tr>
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
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_DTCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPYT" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJFL" runat="server" />
    <asp:HiddenField ID="txtOLD_XLTXID" runat="server" />
</asp:Content>
