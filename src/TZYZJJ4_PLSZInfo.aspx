<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="VoltageCorePriceBatchPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.VoltageCorePriceBatchPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnOK" runat="server" Text="btnOK" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="btnQX" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td><td><gt:gtTextBox ID="txtXLXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="芯线结构" /></td><td><gt:gtTextBox ID="txtXXJGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面下限" /></td><td><gt:gtNumTextBox ID="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="主芯截面上限" /></td><td><gt:gtNumTextBox ID="txtZXJMSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ" runat="server" Text="lblTJYZ" /></td><td><gt:gtComboBox ID="cbxTJYZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblYZZ" runat="server" Text="综合加点" /></td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" /></td></tr>
        <tr><td>chkSFFG</td><td><gt:gtCheckBox ID="chkSFFG" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ1" runat="server" Text="lblTJYZ1" /></td><td><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ2" runat="server" Text="lblTJYZ2" /></td><td><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ3" runat="server" Text="lblTJYZ3" /></td><td><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ4" runat="server" Text="lblTJYZ4" /></td><td><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ5" runat="server" Text="lblTJYZ5" /></td><td><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ6" runat="server" Text="lblTJYZ6" /></td><td><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ7" runat="server" Text="lblTJYZ7" /></td><td><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ8" runat="server" Text="lblTJYZ8" /></td><td><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ9" runat="server" Text="lblTJYZ9" /></td><td><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ10" runat="server" Text="lblTJYZ10" /></td><td><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
