<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="MaterialQuoteRangeList.aspx.cs" Inherits="BraraRia.CableSalesQuote.MaterialQuoteRangeList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnFD" runat="server" Text="设定分段" OnClick="btnFD_Click" />
    <gt:gtToolButton ID="btnKR" runat="server" Text="扩充分段" OnClick="btnKR_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSCLHQFD_BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="XLXSCLHQFD_CLHQDH" HeaderText="材料行情段号" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGS" HeaderText="含税价格始" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGZ" HeaderText="含税价格终" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGS" HeaderText="材料价格始" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGZ" HeaderText="材料价格终" />
            <asp:BoundField DataField="XLXSCLHQFD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCLHQFD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSCLHQFD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
