<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJFList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJFList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="GtToolButton1" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZF_JGBID" HeaderText="XLXSBJDYZZF_JGBID" />
            <asp:BoundField DataField="XLXSBJDYZZF_YZID" HeaderText="XLXSBJDYZZF_YZID" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_YZID" HeaderText="OLD_XLXSBJDYZZF_YZID" />
            <asp:BoundField DataField="XLXSBJDYZZF_DYDJID" HeaderText="XLXSBJDYZZF_DYDJID" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_DYDJID" HeaderText="OLD_XLXSBJDYZZF_DYDJID" />
            <asp:BoundField DataField="XLXSBJDYZZF_XXJGID" HeaderText="XLXSBJDYZZF_XXJGID" />
            <asp:BoundField DataField="XLXSBJDYZZF_DTCLID" HeaderText="XLXSBJDYZZF_DTCLID" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_XXJGID" HeaderText="OLD_XLXSBJDYZZF_XXJGID" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_DTCLID" HeaderText="OLD_XLXSBJDYZZF_DTCLID" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLSX" HeaderText="XLXSBJDYZZF_BJSLSX" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_BJSLSX" HeaderText="OLD_XLXSBJDYZZF_BJSLSX" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLXX" HeaderText="XLXSBJDYZZF_BJSLXX" />
            <asp:BoundField DataField="OLD_XLXSBJDYZZF_BJSLXX" HeaderText="OLD_XLXSBJDYZZF_BJSLXX" />
            <asp:BoundField DataField="XLXSBJDYZZF_YZZ" HeaderText="XLXSBJDYZZF_YZZ" />
            <asp:BoundField DataField="XLXSBJDYZZF_WHR" HeaderText="XLXSBJDYZZF_WHR" />
            <asp:BoundField DataField="XLXSBJDYZZF_WHRID" HeaderText="XLXSBJDYZZF_WHRID" />
            <asp:BoundField DataField="XLXSBJDYZZF_WHSJ" HeaderText="XLXSBJDYZZF_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
