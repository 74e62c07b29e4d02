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
            <asp:BoundField DataField="XLXSBJDYZZH_YZID" HeaderText="XLXSBJDYZZH_YZID" />
            <asp:BoundField DataField="XLXSTZYZ_JJFS" HeaderText="调价方式" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLXHID" HeaderText="XLXSBJDYZZH_XLXHID" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMSX" HeaderText="XLXSBJDYZZH_ZXJMSX" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMXX" HeaderText="XLXSBJDYZZH_ZXJMXX" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLSX" HeaderText="XLXSBJDYZZH_BJSLSX" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLXX" HeaderText="XLXSBJDYZZH_BJSLXX" />
            <asp:BoundField DataField="XLXSBJDYZZH_DYDJID" HeaderText="XLXSBJDYZZH_DYDJID" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLYSID" HeaderText="XLXSBJDYZZH_XLYSID" />
            <asp:BoundField DataField="XLXSBJDYZZH_YZZ" HeaderText="XLXSBJDYZZH_YZZ" />
            <asp:BoundField DataField="XLXSBJDYZZH_WHR" HeaderText="XLXSBJDYZZH_WHR" />
            <asp:BoundField DataField="XLXSBJDYZZH_WHRID" HeaderText="XLXSBJDYZZH_WHRID" />
            <asp:BoundField DataField="XLXSBJDYZZH_WHSJ" HeaderText="XLXSBJDYZZH_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
