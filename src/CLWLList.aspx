<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLWLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLWLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="btnJGCZBDR" runat="server" Text="按报价材料匹配物料导入" OnClick="btnJGCZBDR_Click" />
    <gt:gtButton ID="btnRefreshDR" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDR_Click" />
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置报价材料" OnClick="btnPLSZ_Click" />
    <gt:gtToolButton ID="btnXLJGCZB" runat="server" Text="结构尺重表" OnClick="btnXLJGCZB_Click" />
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh1_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJCLWL_WLID" HeaderText="物料编码" />
            <asp:BoundField DataField="WL_MC" HeaderText="物料名称" />
            <asp:BoundField DataField="WL_GG" HeaderText="规格型号" />
            <asp:BoundField DataField="WL_TZ" HeaderText="图号" />
            <asp:BoundField DataField="WL_CL" HeaderText="材质" />
            <asp:BoundField DataField="WL_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJCLWL_BJCLID" HeaderText="报价材料" />
            <asp:BoundField DataField="XLXSBJCLWL_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJCLWL_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJCLWL_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJCLWL_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJCLID" runat="server" />
</asp:Content>
