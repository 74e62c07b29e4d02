<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ9List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ9List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh1_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDRJGBMX_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="删除查询结果" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" />
    <gt:gtToolButton ID="btnTBZJGB" runat="server" Text="同步至价格表" OnClick="btnTBZJGB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ9_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSJGBYZZ9_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBYZZ9_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSJGBYZZ9_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
</asp:Content>
