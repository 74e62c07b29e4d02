<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TJYZJDKainitList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorExtensionList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnTJYZJDKCB" runat="server" Text="调价因子加点扩充表" OnClick="btnTJYZJDKCB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSTZYZ_MXBH" HeaderText="模型编号" />
            <asp:BoundField DataField="XLXSTZYZ_YZID" HeaderText="调价因子编码" />
            <asp:BoundField DataField="XLXSTZYZ_XSXH" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" />
            <asp:BoundField DataField="XLXSTZYZ_YZZJDKCJSFS" HeaderText="因子值加点扩充计算方式" />
            <asp:BoundField DataField="XLXSTZYZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSTZYZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSTZYZ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="JJFS" HeaderText="调价方式" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
