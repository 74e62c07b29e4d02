<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYFList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnYFJZQJ" runat="server" Text="" OnClick="btnYFJZQJ_Click" />
    <gt:gtToolButton ID="btnSYCPML" runat="server" Text="适用产品目录" OnClick="btnSYCPML_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnInsert" style="display:none" runat="server" Text="新增" OnClick="btnInsert_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XZQHXX" HeaderText="地区" />
            <asp:BoundField DataField="XLXSBJDQYFZB_YFJSFS" HeaderText="运费计算方式" />
            <asp:BoundField DataField="XLXSBJDQYFZB_YSJL" HeaderText="运距" />
            <asp:BoundField DataField="XLXSBJDQYFZB_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJDQYFB_YFJZQH" HeaderText="计重区号" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYFJZQHList" runat="server" />
    <asp:HiddenField ID="txtYLJZQHList" runat="server" />
    <asp:HiddenField ID="txtYFJJQHList" runat="server" />
    <asp:HiddenField ID="txtYFJSFS" runat="server" />
</asp:Content>
