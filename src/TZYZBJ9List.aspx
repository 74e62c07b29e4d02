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
            <asp:BoundField DataField="XLXSBJDYZZ9_JGBID" HeaderText="XLXSBJDYZZ9_JGBID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_YZID" HeaderText="XLXSBJDYZZ9_YZID" />
            <asp:BoundField DataField="XLXSTZYZ_JJFS" HeaderText="调价方式" />
            <asp:BoundField DataField="XLXSBJDYZZ9_DTCLID" HeaderText="XLXSBJDYZZ9_DTCLID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_CPYT" HeaderText="XLXSBJDYZZ9_CPYT" />
            <asp:BoundField DataField="XLXSBJDYZZ9_DYDJFL" HeaderText="XLXSBJDYZZ9_DYDJFL" />
            <asp:BoundField DataField="XLXSBJDYZZ9_XLTXID" HeaderText="XLXSBJDYZZ9_XLTXID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_YZZ" HeaderText="XLXSBJDYZZ9_YZZ" />
            <asp:BoundField DataField="XLXSBJDYZZ9_WHR" HeaderText="XLXSBJDYZZ9_WHR" />
            <asp:BoundField DataField="XLXSBJDYZZ9_WHRID" HeaderText="XLXSBJDYZZ9_WHRID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_WHSJ" HeaderText="XLXSBJDYZZ9_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
