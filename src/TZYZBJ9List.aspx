<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ9List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ9List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ9_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="DTCLID" HeaderText="导体材料" />
            <asp:BoundField DataField="CPYT" HeaderText="产品用途" />
            <asp:BoundField DataField="XLXSBJDYZZ9_DYDJFL" HeaderText="电压等级分类" />
            <asp:BoundField DataField="XLXSBJDYZZ9_XLTXID" HeaderText="线缆特性" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
