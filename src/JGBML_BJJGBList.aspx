<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBML_BJJGBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBML_BJJGBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnIns" runat="server" Text="新增" OnClick="btnIns_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="CPML" HeaderText="产品目录" />
            <asp:BoundField DataField="XLXSJGB_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGB_JGCIDS" HeaderText="基价价格表" />
            <asp:BoundField DataField="XLXSJGB_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSJGB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
