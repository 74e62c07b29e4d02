<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFSYCPMLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYFSYCPMLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDQYFB4SY1_CPMLID" HeaderText="产品目录ID" />
            <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
            <asp:BoundField DataField="XLXSBJDQYFB4SY1_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDQYFB4SY1_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDQYFB4SY1_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJDQYFB4SY1_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
