<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="PriceFactorExtensionListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorExtensionListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="btnSyncQuote" runat="server" Text="同步报价单型号加点对照表" OnClick="btnTBZDZB_Click" />
    <gt:gtToolButton ID="btnBatchAdjust" runat="server" Text="批量调整加点值" OnClick="btnPLTZ_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefreshPLTZ" runat="server" Text="刷新" OnClick="btnRefreshPLTZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdTJYZJDKCB" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtBatchAdjustPoints" runat="server" />
</asp:Content>
