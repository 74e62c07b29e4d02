<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBPZ_HQFZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceCatalogQuoteGroupPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="DeriveCatalogButton" runat="server" Text="派生价格表" OnClick="btnPSJGB_Click" />
    <gt:gtToolButton ID="ReferenceCatalogButton" runat="server" Text="引用价格表" OnClick="btnYYJGB_Click" />
    <gt:gtToolButton ID="MaterialQuoteAdjustButton" runat="server" Text="调整材料行情范围" OnDropDown="btnCLHQTZ_DropDown" OnMenuItemClick="btnCLHQTZ_MenuItemClick" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="QuoteGroupGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBPZJGB_CLHQZH" HeaderText="材料行情组号" />
            <asp:BoundField DataField="XLXSJGBPZJGB_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGBPZJGB_JGBMC" HeaderText="价格表名称" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
