<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CableMaterialImportList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableMaterialImportList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_Click" OnMenuItemClick="btnDR_MenuItemClick" OnDropDown="btnDR_OnDropDown" />
    <gt:gtToolButton ID="btnOpenDetail" runat="server" Text="打开报价单明细列表" OnClick="btnOpenDetail_Click" OnMenuItemClick="btnOpenDetail_MenuItemClick" OnDropDown="btnOpenDetail_OnDropDown" />
    <gt:gtToolButton ID="btnDeleteImport" runat="server" Text="删除导入内容" OnClick="btnDeleteImport_Click" />
    <gt:gtButton ID="btnCallBack" style="display:none" runat="server" Text="" OnClick="btnCallBack_Click" />
    <gt:gtButton ID="btnOpen" runat="server" Text="打开报价单明细列表" OnClick="btnOpen_Click" />
    <gt:gtButton ID="btnOpenDetailByContent" runat="server" Text="打开报价单明细列表" OnClick="btnOpenDetailByContent_Click" />
    <gt:gtButton ID="btnOpenRecord" runat="server" Text="打开报价单明细列表" OnClick="btnOpenRecord_Click" />
    <gt:gtButton ID="btnAutoClose" runat="server" Text="关闭" OnClick="btnAutoClose_Click" />
    <gt:gtButton ID="btnOpenFZR" style="display:none" runat="server" Text="" OnClick="btnOpenFZR_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" OnRowDoubleClick="ContentGrid_RowDoubleClick" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOpen" runat="server" />
    <asp:HiddenField ID="txtSource" runat="server" />
    <asp:HiddenField ID="txtTimeSpan" runat="server" />
</asp:Content>
