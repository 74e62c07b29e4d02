<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJEList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJEList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDRJGBMX_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="删除查询结果" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnBJEBSY" runat="server" Text="不适用产品" OnMenuItemClick="btnBJEBSY_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="按产品用途" />
            <gt:gtTreeNode Value="1" Text="按简报型号ID" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnTBSJ" runat="server" Text="同步数据" OnClick="btnTBSJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZE_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSBJDYZZE_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDYZZE_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZE_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZE_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XLXSBJDYZZE_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZE_BJSLXX" HeaderText="报价数量下限" />
            <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
