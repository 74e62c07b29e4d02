<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBML_SelJGBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBML_SelJGBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGB_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" />
            <asp:BoundField DataField="SY" HeaderText="适用" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
