<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZD_CBZSList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZD_CBZSList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <asp:LinkButton ID="lblProductInfo" runat="server" Text="lblProductInfo" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtMaterialCost</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtMaterialCost" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtMaterialName" runat="server" />
</asp:Content>
