<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ_ACPWJBJSLTPFList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ_ACPWJBJSLTPFList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_CPWJXX" HeaderText="产品外径下限" />
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_CPWJSX" HeaderText="产品外径上限" />
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_BJSLXX" HeaderText="报价数量下限" />
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="PJWL" HeaderText="盘具物料" />
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJPJWJSLQJ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
