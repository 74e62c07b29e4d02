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
            <asp:BoundField DataField="BJCLID" HeaderText="材料名称" />
            <asp:BoundField DataField="BJCLMC" HeaderText="BJCLMC" />
            <asp:BoundField DataField="BJJLDW" HeaderText="BJJLDW" />
            <asp:BoundField DataField="BJDWSJG" HeaderText="BJDWSJG" />
            <asp:BoundField DataField="BJDHSJG" HeaderText="BJDHSJG" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
