<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="AutoSizeTableButton" runat="server" Text="指定结构尺重表" OnClick="btnZDJGCZB_OnClick" />
    <gt:gtToolButton ID="BatchSubmitButton" runat="server" Text="整单提交" OnClick="btnPLTJ_OnClick" OnMenuItemClick="btnPLTJ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="整单提交" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="CalculateMaterialWeightButton" runat="server" Text="计算材料重量" OnClick="btnJSCLZL_OnClick" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_OnClick" />
    <gt:gtToolButton ID="btnCLYL" runat="server" Text="材料用量" OnMenuItemClick="btnCLYL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="ZJLR" Text="直接录入" />
            <gt:gtTreeNode Value="PLZJLR" Text="批量直接录入" />
            <gt:gtTreeNode Value="FZZT" Text="复制粘贴" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="ExportMaterialUsageButton" runat="server" Text="物料用量" OnMenuItemClick="btnDCWLYL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="BROWSE" Text="查看" />
            <gt:gtTreeNode Value="EDIT" Text="修改" />
            <gt:gtTreeNode Value="INSERT" Text="导入" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="NotifyByEmailButton" runat="server" Text="邮件沟通" OnClick="btnYJGT_OnClick" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
