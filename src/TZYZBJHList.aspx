<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJHList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJHList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZH_JGBID" HeaderText="XLXSBJDYZZH_JGBID" />
            <asp:BoundField DataField="XLXHID" HeaderText="XLXHID" />
            <asp:BoundField DataField="DYDJID" HeaderText="DYDJID" />
            <asp:BoundField DataField="XLYSMC" HeaderText="XLYSMC" />
            <asp:BoundField DataField="ZXJMSX" HeaderText="ZXJMSX" />
            <asp:BoundField DataField="ZXJMXX" HeaderText="ZXJMXX" />
            <asp:BoundField DataField="BJSLSX" HeaderText="BJSLSX" />
            <asp:BoundField DataField="BJSLXX" HeaderText="BJSLXX" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLXHID" HeaderText="XLXSBJDYZZH_XLXHID" />
            <asp:BoundField DataField="XLXSBJDYZZH_DYDJID" HeaderText="XLXSBJDYZZH_DYDJID" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLYSID" HeaderText="XLXSBJDYZZH_XLYSID" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMSX" HeaderText="XLXSBJDYZZH_ZXJMSX" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMXX" HeaderText="XLXSBJDYZZH_ZXJMXX" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLSX" HeaderText="XLXSBJDYZZH_BJSLSX" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLXX" HeaderText="XLXSBJDYZZH_BJSLXX" />
            <asp:BoundField DataField="minYZID" HeaderText="minYZID" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
