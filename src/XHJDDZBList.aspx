<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XHJDDZBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XHJDDZBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDRXHJDDZB_Click" />
    <gt:gtToolButton ID="btnDXKCB" runat="server" Text="等芯扩充表" OnClick="btnDXKCB_Click" />
    <gt:gtToolButton ID="btnFZZXH" runat="server" Text="btnFZZXH" OnClick="btnFZZXH_Click" />
    <gt:gtToolButton ID="btnSCSC" runat="server" Text="删除所查记录" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnSCSY" runat="server" Text="清空对照表" OnClick="btnSCSY_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXLXSJGBXHDZB" runat="server" AutoGenerateColumns="True" CheckBox="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
