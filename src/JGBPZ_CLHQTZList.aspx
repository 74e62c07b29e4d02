<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CableQuotePriceCatalogList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuotePriceCatalogList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="QuoteGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdHQFD_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSCLHQFD_CLHQDH" HeaderText="XLXSCLHQFD_CLHQDH" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGS" HeaderText="XLXSCLHQFD_HSJGS" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGZ" HeaderText="XLXSCLHQFD_HSJGZ" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGS" HeaderText="XLXSCLHQFD_CLJGS" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGZ" HeaderText="XLXSCLHQFD_CLJGZ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
