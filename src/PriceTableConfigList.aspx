<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="PriceTableConfigList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceTableConfigList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="DeriveButton" runat="server" Text="派生价格表" OnClick="btnPSJGB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBPZ_JGBPZDH" HeaderText="配置单号" />
            <asp:BoundField DataField="XLXSJGBPZ_MXBH" HeaderText="价格表类型" />
            <asp:BoundField DataField="XLXSJGBPZ_TJYS" HeaderText="价格表调价因素" />
            <asp:BoundField DataField="CPML" HeaderText="产品目录" />
            <asp:BoundField DataField="XLXSJGBPZ_BJCLIDS" HeaderText="行情分段材料" />
            <asp:BoundField DataField="XLXSJGBPZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSJGBPZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGBPZ_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSJGBPZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
