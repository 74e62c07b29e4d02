<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_CLYLList.cs" Inherits="BraraRia.CableSalesQuote.CLYL_CLYLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">LblQuoteProduct</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="LblQuoteProduct" runat="server" Text="LblQuoteProduct" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="DetailGrid" runat="server" AutoGenerateColumns="True" />
    <gt:gtPagePanel ID="DetailPagePanel" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
