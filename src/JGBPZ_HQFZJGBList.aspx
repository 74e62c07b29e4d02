<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBPZ_HQFZJGBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceTableList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="PriceGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdJGB_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGB_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGB_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSJGB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGB_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSJGB_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSJGB_BJLY" HeaderText="表价来源" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
