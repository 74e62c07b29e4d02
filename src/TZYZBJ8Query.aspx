<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ8Query.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ8Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表" /></td><td><gt:gtComboBox ID="cbxJGBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="付款期限" /></td><td><gt:gtTextBox ID="txtFKQXNR" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
