<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_JGBMXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceDetailList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnXHJDDZKC" runat="server" Text="btnXHJDDZKC" OnClick="btnXHJDDZKC_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="btnDR" OnMenuItemClick="btnDR_MenuItemClick" OnDropDown="btnDR_DropDown" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="ReviseProductButton" runat="server" Text="ReviseProductButton" />
    <gt:gtToolButton ID="btnSJDC" runat="server" Text="btnSJDC" OnClick="btnSJDC_Click" />
    <gt:gtToolButton ID="btnTZJLDW" runat="server" Text="btnTZJLDW" OnClick="btnTZJLDW_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="DetailCodeField" runat="server" />
    <asp:HiddenField ID="txtBJLY" runat="server" />
    <asp:HiddenField ID="ValidTo" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
    <asp:HiddenField ID="PriceSource" runat="server" />
</asp:Content>
