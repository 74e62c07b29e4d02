<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZ_BZYSInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZ_BZYSInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblXLBZID" runat="server" Text="线缆标准" /></td><td><gt:gtComboBox ID="cbxXLBZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTXS" runat="server" Text="提醒色" /></td><td><gt:gtTextBox ID="txtTXS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
