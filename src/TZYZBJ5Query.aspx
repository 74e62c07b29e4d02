<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="__________5_TZYZBJManage_5Query.2.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ5Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td><td><gt:gtComboBox ID="AdjustTableSelect" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></td><td><gt:gtTextBox ID="OrderNoText" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
