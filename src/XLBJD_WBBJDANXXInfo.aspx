<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDANXXInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDANXXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblANLX" runat="server" Text="按钮类型" /></td><td><gt:gtTextBox ID="txtANLX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblANXX" runat="server" Text="按钮信息" /></td><td><gt:gtComboBox ID="cbxANXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXSSX" runat="server" Text="显示顺序" /></td><td><gt:gtNumTextBox ID="txtXSSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLDANXX" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
