<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJKList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJKList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZK_JGBID" HeaderText="XLXSBJDYZZK_JGBID" />
            <asp:BoundField DataField="XLXSBJDYZZK_YZID" HeaderText="XLXSBJDYZZK_YZID" />
            <asp:BoundField DataField="XLXSTZYZ_JJFS" HeaderText="调价方式" />
            <asp:BoundField DataField="XLXSBJDYZZK_DTLX" HeaderText="XLXSBJDYZZK_DTLX" />
            <asp:BoundField DataField="XLXSBJDYZZK_DYDJID" HeaderText="XLXSBJDYZZK_DYDJID" />
            <asp:BoundField DataField="XLXSBJDYZZK_YZZ" HeaderText="XLXSBJDYZZK_YZZ" />
            <asp:BoundField DataField="XLXSBJDYZZK_WHR" HeaderText="XLXSBJDYZZK_WHR" />
            <asp:BoundField DataField="XLXSBJDYZZK_WHRID" HeaderText="XLXSBJDYZZK_WHRID" />
            <asp:BoundField DataField="XLXSBJDYZZK_WHSJ" HeaderText="XLXSBJDYZZK_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="AdjustFactorListField" runat="server" />
</asp:Content>
