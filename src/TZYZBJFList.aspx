<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJFList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJFList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="GtToolButton1" OnClick="btnSCSC_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZF_JGBID" HeaderText="XLXSBJDYZZF_JGBID" />
            <asp:BoundField DataField="DYDJID" HeaderText="DYDJID" />
            <asp:BoundField DataField="XXJGID" HeaderText="XXJGID" />
            <asp:BoundField DataField="DTCLID" HeaderText="DTCLID" />
            <asp:BoundField DataField="BJSLSX" HeaderText="BJSLSX" />
            <asp:BoundField DataField="BJSLXX" HeaderText="BJSLXX" />
            <asp:BoundField DataField="XLXSBJDYZZF_DYDJID" HeaderText="XLXSBJDYZZF_DYDJID" />
            <asp:BoundField DataField="XLXSBJDYZZF_XXJGID" HeaderText="XLXSBJDYZZF_XXJGID" />
            <asp:BoundField DataField="XLXSBJDYZZF_DTCLID" HeaderText="XLXSBJDYZZF_DTCLID" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLSX" HeaderText="XLXSBJDYZZF_BJSLSX" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLXX" HeaderText="XLXSBJDYZZF_BJSLXX" />
            <asp:BoundField DataField="minYZID" HeaderText="minYZID" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
