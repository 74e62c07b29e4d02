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
            <asp:BoundField DataField="XLXSCLHQFD_CLHQDH" HeaderText="材料行情段号" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGS" HeaderText="含税价格始" />
            <asp:BoundField DataField="XLXSCLHQFD_HSJGZ" HeaderText="含税价格终" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGS" HeaderText="材料价格始" />
            <asp:BoundField DataField="XLXSCLHQFD_CLJGZ" HeaderText="材料价格终" />
            <asp:BoundField DataField="JGBXX" HeaderText="价格表" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
