<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFJZQJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WeightBandFreightList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQH" HeaderText="计重区号" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZQJMC" HeaderText="区间名称" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZXX" HeaderText="计重区间下限" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJZSX" HeaderText="计重区间上限" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJSGS" HeaderText="计算公式" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_YFJSGS3" HeaderText="计算公式3" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJYFJZQJ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
