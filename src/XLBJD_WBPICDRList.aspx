<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBPICDRList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBPICDRList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入外部报价图片" OnClick="btnDR_OnClick" />
    <gt:gtToolButton ID="btnWBBJDNR" runat="server" Text="查看导入内容" OnClick="btnWBBJDNR_Click" OnMenuItemClick="btnWBBJDNR_MenuItemClick" OnDropDown="btnWBBJDNR_OnDropDown" />
    <gt:gtToolButton ID="btnWBBJDMX" runat="server" Text="查看外部报价单明细" OnClick="btnWBBJDMX_Click" />
    <gt:gtToolButton ID="btnSCDRNR" runat="server" Text="删除导入内容" OnClick="btnSCDRNR_Click" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
    <gt:gtButton ID="btnOpen" runat="server" Text="打开报价单明细列表" OnClick="btnOpen_Click" />
    <gt:gtButton ID="btnOpenMXJL" runat="server" Text="" style="display:none" OnClick="btnOpenMXJL_Click" />
    <gt:gtButton ID="btnAutoClose" runat="server" Text="关闭" OnClick="btnAutoClose_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" OnRowDoubleClick="ContentGrid_RowDoubleClick" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOpen" runat="server" />
    <asp:HiddenField ID="txtSource" runat="server" />
</asp:Content>
