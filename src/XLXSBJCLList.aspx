<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJCLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLXSBJCLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQuoteSegments" runat="server" Text="材料行情分段" OnClick="btnCLHQFD_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJCL_BJCLID" HeaderText="XLXSBJCL_BJCLID" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="XLXSBJCL_BJCLMC" />
            <asp:BoundField DataField="XLXSBJCL_BJJZ" HeaderText="XLXSBJCL_BJJZ" />
            <asp:BoundField DataField="XLXSBJCL_JTZ" HeaderText="XLXSBJCL_JTZ" />
            <asp:BoundField DataField="XLXSBJCL_JLZ" HeaderText="XLXSBJCL_JLZ" />
            <asp:BoundField DataField="XLXSBJCL_BJHQ" HeaderText="XLXSBJCL_BJHQ" />
            <asp:BoundField DataField="XLXSBJCL_CLHQFD" HeaderText="XLXSBJCL_CLHQFD" />
            <asp:BoundField DataField="XLXSBJCL_ZZSL" HeaderText="XLXSBJCL_ZZSL" />
            <asp:BoundField DataField="XLXSBJCL_JGYBJCLID" HeaderText="XLXSBJCL_JGYBJCLID" />
            <asp:BoundField DataField="XLXSBJCL_CGY" HeaderText="XLXSBJCL_CGY" />
            <asp:BoundField DataField="XLXSBJCL_HQBDPL" HeaderText="XLXSBJCL_HQBDPL" />
            <asp:BoundField DataField="XLXSBJCL_ZCSCPZ" HeaderText="XLXSBJCL_ZCSCPZ" />
            <asp:BoundField DataField="XLXSBJCL_ZCSCID" HeaderText="XLXSBJCL_ZCSCID" />
            <asp:BoundField DataField="XLXSBJCL_SFQR" HeaderText="XLXSBJCL_SFQR" />
            <asp:BoundField DataField="XLXSBJCL_QYRQ" HeaderText="XLXSBJCL_QYRQ" />
            <asp:BoundField DataField="XLXSBJCL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="XLXSBJCL_TYRQ" HeaderText="XLXSBJCL_TYRQ" />
            <asp:BoundField DataField="XLXSBJCL_BZ" HeaderText="XLXSBJCL_BZ" />
            <asp:BoundField DataField="XLXSBJCL_WHRID" HeaderText="XLXSBJCL_WHRID" />
            <asp:BoundField DataField="XLXSBJCL_WHR" HeaderText="XLXSBJCL_WHR" />
            <asp:BoundField DataField="XLXSBJCL_WHSJ" HeaderText="XLXSBJCL_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
