<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ2List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ2List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJ2BSY" runat="server" Text="不适用产品" OnMenuItemClick="btnBJ2BSY_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="1" Text="按产品用途" />
        </Nodes>
    </gt:gtToolButton>
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ2_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="DYSX" HeaderText="电压上限" DataFormatString="{0:0.####}" />
            <asp:BoundField DataField="DYXX" HeaderText="电压下限" DataFormatString="{0:0.####}" />
            <asp:BoundField DataField="XLXSBJDYZZ2_DYJLDW" HeaderText="电压计量单位" />
            <asp:BoundField DataField="XLXSBJDYZZ2_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZ2_BJSLXX" HeaderText="报价数量下限" />
            <asp:BoundField DataField="DTCL" HeaderText="导体材料" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="quoteVoltageListField" runat="server" />
</asp:Content>
