<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnMRJLDW" runat="server" Text="btnMRJLDW" OnMenuItemClick="btnMRJLDW_MenuItemClick" />
    <gt:gtToolButton ID="btnBJCPWL" runat="server" Text="btnBJCPWL" OnClick="btnBJCPWL_Click" />
    <gt:gtToolButton ID="btnWGCP" runat="server" Text="btnWGCP" OnClick="btnWGCP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
