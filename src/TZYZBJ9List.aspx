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
            <asp:BoundField DataField="DTCLID" HeaderText="DTCLID" />
            <asp:BoundField DataField="CPYT" HeaderText="CPYT" />
            <asp:BoundField DataField="DYDJFL" HeaderText="DYDJFL" />
            <asp:BoundField DataField="XLTXID" HeaderText="XLTXID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_DTCLID" HeaderText="XLXSBJDYZZ9_DTCLID" />
            <asp:BoundField DataField="XLXSBJDYZZ9_CPYT" HeaderText="XLXSBJDYZZ9_CPYT" />
            <asp:BoundField DataField="XLXSBJDYZZ9_DYDJFL" HeaderText="XLXSBJDYZZ9_DYDJFL" />
            <asp:BoundField DataField="XLXSBJDYZZ9_XLTXID" HeaderText="XLXSBJDYZZ9_XLTXID" />
            <asp:BoundField DataField="minYZID" HeaderText="minYZID" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
