<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <gt:gtToolButton ID="btnOpenAxhkcInfo" runat="server" Text="btnOpenAxhkcInfo" OnClick="btnAXHKC_Click" />
    <gt:gtToolButton ID="btnSyncToPriceTable" runat="server" Text="btnSyncToPriceTable" OnClick="btnTBZJGB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ5_JGBID" HeaderText="XLXSJGBYZZ5_JGBID" />
            <asp:BoundField DataField="XLXHID" HeaderText="XLXHID" />
            <asp:BoundField DataField="DYDJID" HeaderText="DYDJID" />
            <asp:BoundField DataField="ZXJMSX" HeaderText="ZXJMSX" />
            <asp:BoundField DataField="ZXJMXX" HeaderText="ZXJMXX" />
            <asp:BoundField DataField="ZXSSX" HeaderText="ZXSSX" />
            <asp:BoundField DataField="ZXSXX" HeaderText="ZXSXX" />
            <asp:BoundField DataField="XLXSJGBYZZ5_XLXHID" HeaderText="XLXSJGBYZZ5_XLXHID" />
            <asp:BoundField DataField="XLXSJGBYZZ5_DYDJID" HeaderText="XLXSJGBYZZ5_DYDJID" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXJMSX" HeaderText="XLXSJGBYZZ5_ZXJMSX" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXJMXX" HeaderText="XLXSJGBYZZ5_ZXJMXX" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXSSX" HeaderText="XLXSJGBYZZ5_ZXSSX" />
            <asp:BoundField DataField="XLXSJGBYZZ5_ZXSXX" HeaderText="XLXSJGBYZZ5_ZXSXX" />
            <asp:BoundField DataField="minYZID" HeaderText="minYZID" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
