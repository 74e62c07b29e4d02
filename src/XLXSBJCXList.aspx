<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJCXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnHBBJ" runat="server" Text="合并" OnClick="btnHBBJ_Click" />
    <gt:gtToolButton ID="btnCFBJ" runat="server" Text="拆分" OnClick="btnCFBJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="IsXJY" runat="server" />
    <asp:HiddenField ID="IsSJY" runat="server" />
    <asp:HiddenField ID="IsHJY" runat="server" />
</asp:Content>
