<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJCInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ProductCharacteristicPriceInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>cbxCPTX</td><td><gt:gtComboBox ID="cbxCPTX" runat="server" /></td></tr>
        <tr><td>txtTJYZ1</td><td><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td></tr>
        <tr><td>txtTJYZ2</td><td><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
        <tr><td>txtTJYZ3</td><td><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td></tr>
        <tr><td>txtTJYZ4</td><td><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
        <tr><td>txtTJYZ5</td><td><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td></tr>
        <tr><td>txtTJYZ6</td><td><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
        <tr><td>txtTJYZ7</td><td><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td></tr>
        <tr><td>txtTJYZ8</td><td><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
        <tr><td>txtTJYZ9</td><td><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td></tr>
        <tr><td>txtTJYZ10</td><td><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td>维护时间</td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPTX" runat="server" />
</asp:Content>
