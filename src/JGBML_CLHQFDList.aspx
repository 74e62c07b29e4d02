<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBML_CLHQFDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBML_CLHQFDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdCLHQFD" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBCLHQFD_BJCLID" HeaderText="XLXSJGBCLHQFD_BJCLID" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="XLXSBJCL_BJCLMC" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_HSJGS" HeaderText="XLXSJGBCLHQFD_HSJGS" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_HSJGZ" HeaderText="XLXSJGBCLHQFD_HSJGZ" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_CLJGS" HeaderText="XLXSJGBCLHQFD_CLJGS" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_CLJGZ" HeaderText="XLXSJGBCLHQFD_CLJGZ" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHR" HeaderText="XLXSJGBCLHQFD_WHR" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHRID" HeaderText="XLXSJGBCLHQFD_WHRID" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHSJ" HeaderText="XLXSJGBCLHQFD_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
