<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TC_TZYZBJAList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJAList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh2" runat="server" Text="btnRefresh2" OnClick="btnRefresh2_Click" />
    <gt:gtToolButton ID="btnDRWJ" runat="server" Text="btnDRWJ" OnClick="btnDRWJ_Click" OnMenuItemClick="btnDRWJ_MenuItemClick" />
    <gt:gtToolButton ID="btnXHJDDZKC" runat="server" Text="btnXHJDDZKC" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
</asp:Content>
