<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="YWYList.aspx.cs" Inherits="BraraRia.CableSalesQuote.YWYList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XSY_XSYBH" HeaderText="销售员编码" />
            <asp:BoundField DataField="XSY_TXY" HeaderText="销售员姓名" />
            <asp:BoundField DataField="XSY_SJ" HeaderText="移动电话" />
            <asp:BoundField DataField="XSY_ZJM" HeaderText="助记码" />
            <asp:BoundField DataField="XSY_DH" HeaderText="固定电话" />
            <asp:BoundField DataField="XSBM" HeaderText="销售部门" />
            <asp:BoundField DataField="XSY_ZZ" HeaderText="住址" />
            <asp:BoundField DataField="XSY_DQ" HeaderText="地区" />
            <asp:BoundField DataField="XSQY" HeaderText="区域" />
            <asp:BoundField DataField="XSY_RSGWMC" HeaderText="岗位" />
            <asp:BoundField DataField="XSY_YH" HeaderText="用户工号" />
            <asp:BoundField DataField="XSY_SJXSYBH" HeaderText="上级销售员编码" />
            <asp:BoundField DataField="SJXSYMC" HeaderText="上级销售员姓名" />
            <asp:BoundField DataField="XSY_QYRQ" HeaderText="启用日期" />
            <asp:BoundField DataField="XSY_TYRQ" HeaderText="停用日期" />
            <asp:BoundField DataField="XSY_TYBZ" HeaderText="停用" />
            <asp:BoundField DataField="XSY_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XSY_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
