<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJ_YF.cs" Inherits="BraraRia.CableSalesQuote.FreightPieceRateList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJYFJJQJ_YFJJQH" HeaderText="计件区号" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_YFJJQJMC" HeaderText="区间名称" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_PJWJSX" HeaderText="盘具外径上限" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_PJCZ" HeaderText="盘具材质" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_PJWJXX" HeaderText="盘具外径下限" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_YFJSGS" HeaderText="计算公式" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJYFJJQJ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
