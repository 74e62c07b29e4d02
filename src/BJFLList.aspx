<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJFLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="BtnPriceVerify" runat="server" Text="调价因子" OnClick="btnTJYZ_Click" />
    <gt:gtToolButton ID="BtnCustomer" runat="server" Text="客户" OnClick="btnKH_OnClick" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="CategoryGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
