<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_XZWLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_XZWLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXLB_WLID" HeaderText="物料编码" />
            <asp:BoundField DataField="WL_MC" HeaderText="物料名称" />
            <asp:BoundField DataField="WL_GG" HeaderText="规格型号" />
            <asp:BoundField DataField="WL_TZ" HeaderText="图号" />
            <asp:BoundField DataField="WL_CL" HeaderText="材质" />
            <asp:BoundField DataField="WL_JLDW" HeaderText="计量单位" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
