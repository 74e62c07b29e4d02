<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFJJQJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYFJJQJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="计件区号" /></td><td><gt:gtTextBox ID="txtYFJJQH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="区间名称" /></td><td><gt:gtTextBox ID="txtYFJJQJMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="盘具材质" /></td><td><gt:gtComboBox ID="cbxPJCZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="盘具外径下限" /></td><td><gt:gtNumTextBox ID="txtPJWJXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="盘具外径上限" /></td><td><gt:gtNumTextBox ID="txtPJWJSX" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="计算公式" /></td><td><gt:gtTextBox ID="txtYFJSGS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_YFJJQH" runat="server" />
</asp:Content>
