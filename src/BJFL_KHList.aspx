<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXS_BJFL_KHList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFL_KHList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJFLKH_BJFLID" HeaderText="报价分类ID" />
            <asp:BoundField DataField="XLXSBJFLKH_KHID" HeaderText="客户ID" />
            <asp:BoundField DataField="XLXSBJFLKH_BZ" HeaderText="备注" />
            <asp:BoundField DataField="KH_MC" HeaderText="客户名称" />
            <asp:BoundField DataField="XLXSBJFLKH_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJFLKH_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJFLKH_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
