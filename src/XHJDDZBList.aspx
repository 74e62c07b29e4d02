<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XHJDDZBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XHJDDZBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="btnDR" OnClick="btnDRXHJDDZB_Click" />
    <gt:gtToolButton ID="btnDXKCB" runat="server" Text="btnDXKCB" OnClick="btnDXKCB_Click" />
    <gt:gtToolButton ID="btnFZZXH" runat="server" Text="btnFZZXH" OnClick="btnFZZXH_Click" />
    <gt:gtToolButton ID="btnSCSC" runat="server" Text="btnSCSC" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnSCSY" runat="server" Text="btnSCSY" OnClick="btnSCSY_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXLXSJGBXHDZB" runat="server" AutoGenerateColumns="True" CheckBox="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
