<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnJGBTZ" runat="server" Text="btnJGBTZ" OnClick="btnJGBTZ_Click" />
    <gt:gtToolButton ID="btnBJFL" runat="server" Text="btnBJFL" OnMenuItemClick="btnBJFL_MenuItemClick" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtTJYZID" runat="server" />
</asp:Content>
