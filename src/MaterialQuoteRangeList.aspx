<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="MaterialQuoteRangeList.aspx.cs" Inherits="BraraRia.CableSalesQuote.MaterialQuoteRangeList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnFD" runat="server" Text="设定分段" OnClick="btnFD_Click" />
    <gt:gtToolButton ID="btnKR" runat="server" Text="扩充分段" OnClick="btnKR_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSCLHQFD_BJCLID" HeaderText="XLXSCLHQFD_BJCLID" />
            <asp:BoundField DataField="XLXSCLHQFD_CLHQDH" HeaderText="XLXSCLHQFD_CLHQDH" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGS" HeaderText="XLXSCLHQFD_HSJGS" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGZ" HeaderText="XLXSCLHQFD_HSJGZ" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGS" HeaderText="XLXSCLHQFD_CLJGS" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGZ" HeaderText="XLXSCLHQFD_CLJGZ" />
            <asp:BoundField DataField="XLXSCLHQFD_WHR" HeaderText="XLXSCLHQFD_WHR" />
            <asp:BoundField DataField="XLXSCLHQFD_WHRID" HeaderText="XLXSCLHQFD_WHRID" />
            <asp:BoundField DataField="XLXSCLHQFD_WHSJ" HeaderText="XLXSCLHQFD_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
