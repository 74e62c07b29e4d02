<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ_YZZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceAdjustmentFactorList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSJGBYZZ_YZID" HeaderText="调价因子编码" />
            <asp:BoundField DataField="XLXSJGBYZZ_YZZ" HeaderText="因子值" />
            <asp:BoundField DataField="XLXSJGBYZZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGBYZZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSJGBYZZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
