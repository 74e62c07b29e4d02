<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ8List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ8List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh1_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDRJGBMX_Click" />
    <gt:gtToolButton ID="BatchSetButton" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" />
    <gt:gtToolButton ID="BatchSetOtherButton" runat="server" Text="批量设置" OnMenuItemClick="btnPLSZ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="1" Text="同步因子值" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="ImportButton" runat="server" Text="导入" OnClick="btnDRWJ_Click" OnMenuItemClick="btnDRWJ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="DRCLQD" Text="导入材料清单数据" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="SyncPriceTableButton" runat="server" Text="同步至价格表" OnClick="btnTBZJGB_Click" />
    <gt:gtToolButton ID="btnTBSJ" runat="server" Text="同步数据" OnClick="btnTBSJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ8_JGBID" HeaderText="调价表" />
            <asp:BoundField DataField="XLXSJGBYZZ8_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBYZZ8_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSJGBYZZ8_DYDJID" HeaderText="电压等级" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
</asp:Content>
