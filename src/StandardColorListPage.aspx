<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="StandardColorListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.StandardColorListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJBZTXS_XLBZID" HeaderText="线缆标准ID" />
            <asp:BoundField DataField="XLXSBJBZTXS_TXS" HeaderText="提醒色" />
            <asp:BoundField DataField="XLXSBJBZTXS_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJBZTXS_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJBZTXS_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
