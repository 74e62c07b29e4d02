<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ3List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ3List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJ3BSY" runat="server" Text="不适用产品" OnMenuItemClick="btnBJ3BSY_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="按产品用途" />
            <gt:gtTreeNode Value="1" Text="按型号规格" />
            <gt:gtTreeNode Value="2" Text="按简报型号ID" />
        </Nodes>
    </gt:gtToolButton>
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ3_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="CPYT" HeaderText="产品用途" />
            <asp:BoundField DataField="XLXSBJDYZZ3_DYDJFL" HeaderText="电压等级分类" />
            <asp:BoundField DataField="XLXSBJDYZZ3_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZ3_BJSLXX" HeaderText="报价数量下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
