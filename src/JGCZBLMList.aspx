<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGCZBLMList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGCZBLMList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnXZBJCL" runat="server" Text="btnXZBJCL" OnClick="btnPPBJCL_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="GtToolButton1" OnClick="btnZLPPBJCL_Click" />
    <gt:gtToolButton ID="btnQKBJCL" runat="server" Text="btnQKBJCL" OnClick="btnQKBJCL_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdJGCZBLM" runat="server" AutoGenerateColumns="True" OnRowDoubleClick="grdJGCZBLM_RowDoubleClick" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
