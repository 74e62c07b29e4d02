<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ4List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ4List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh1_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDRJGBMX_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="删除查询结果" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="BatchSetButton" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" OnMenuItemClick="btnPLSZ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="DRWJ" Text="导入Excel文件" />
            <gt:gtTreeNode Value="LMDR" Text="从列表导入" />
            <gt:gtTreeNode Value="LMFW" Text="从列表复制明细范围" />
            <gt:gtTreeNode Value="XHDYDR" Text="从型号电压元素页面导入" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="SyncToPriceTableButton" runat="server" Text="同步至价格表" OnClick="btnTBZJGB_Click" />
    <gt:gtToolButton ID="SyncFactorDataButton" runat="server" Text="同步数据" OnClick="btnTBSJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ4_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSJGBYZZ4_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBYZZ4_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSJGBYZZ4_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSJGBYZZ4_ZXJMSX" HeaderText="主芯截面止" />
            <asp:BoundField DataField="XLXSJGBYZZ4_ZXJMXX" HeaderText="主芯截面始" />
            <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
</asp:Content>
