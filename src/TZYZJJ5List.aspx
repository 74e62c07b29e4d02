<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtToolButton ID="btnOpenAxhkcInfo" runat="server" Text="按型号扩充" OnClick="btnAXHKC_Click" />
    <gt:gtToolButton ID="btnSyncToPriceTable" runat="server" Text="同步至价格表" OnClick="btnTBZJGB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ5_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSJGBYZZ5_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBYZZ5_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXSSX" HeaderText="总芯数上限" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXSXX" HeaderText="总芯数下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
