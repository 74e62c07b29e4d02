<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBMLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBMLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnJGB" runat="server" Text="btnJGB" OnMenuItemClick="btnJGB_MenuItemClick" />
    <gt:gtToolButton ID="btnCLHQFD" runat="server" Text="btnCLHQFD" OnClick="btnCLHQFD_Click" />
    <gt:gtToolButton ID="btnBJJGB" runat="server" Text="btnBJJGB" OnClick="btnBJJGB_Click" />
    <gt:gtToolButton ID="btnTBZXSJGB" runat="server" Text="btnTBZXSJGB" OnClick="btnTBZXSJGB_Click" />
    <gt:gtButton ID="btnTB" runat="server" Text="btnTB" OnClick="btnTB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
