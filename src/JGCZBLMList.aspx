<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGCZBLMList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGCZBLMList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnXZBJCL" runat="server" Text="根据报价材料名称匹配" OnClick="btnPPBJCL_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="根据报价材料子类匹配" OnClick="btnZLPPBJCL_Click" />
    <gt:gtToolButton ID="btnQKBJCL" runat="server" Text="清空报价材料" OnClick="btnQKBJCL_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdJGCZBLM" runat="server" AutoGenerateColumns="True" OnRowDoubleClick="grdJGCZBLM_RowDoubleClick" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
