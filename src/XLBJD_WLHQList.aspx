<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WLHQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="BJCLID" HeaderText="物料编码" />
            <asp:BoundField DataField="BJCLMC" HeaderText="物料名称" />
            <asp:BoundField DataField="BJJLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="BJDWSJG" HeaderText="无税材料价格（元/Kg）" />
            <asp:BoundField DataField="BJDHSJG" HeaderText="含税材料价格（元/Kg）" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
