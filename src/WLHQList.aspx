<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="WLHQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnGRWJGRefer" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
    <gt:gtToolButton ID="btnUpdatePrice" runat="server" Text="更新物料采购价格" OnClick="btnUpdatePrice_Click" />
    <gt:gtToolButton ID="btnPLTZ" runat="server" Text="批量调整" OnDropDown="btnPLTZ_DropDown" OnMenuItemClick="btnPLTZ_MenuItemClick" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="btnCallBack" OnClick="btnCallBack_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSWLHQ_WLID" HeaderText="XLXSWLHQ_WLID" />
            <asp:BoundField DataField="WL_MC" HeaderText="物料名称" />
            <asp:BoundField DataField="WL_GG" HeaderText="规格型号" />
            <asp:BoundField DataField="WL_TZ" HeaderText="图号" />
            <asp:BoundField DataField="WL_CL" HeaderText="材质" />
            <asp:BoundField DataField="XLXSBJCL_ZZSL" HeaderText="XLXSBJCL_ZZSL" />
            <asp:BoundField DataField="BJCL" HeaderText="BJCL" />
            <asp:BoundField DataField="XLXSWLHQ_WSJG" HeaderText="XLXSWLHQ_WSJG" />
            <asp:BoundField DataField="XLXSWLHQ_HSJG" HeaderText="XLXSWLHQ_HSJG" />
            <asp:BoundField DataField="XLXSWLHQ_YXQS" HeaderText="XLXSWLHQ_YXQS" />
            <asp:BoundField DataField="XLXSWLHQ_YXQZ" HeaderText="XLXSWLHQ_YXQZ" />
            <asp:BoundField DataField="XLXSWLHQ_BZ" HeaderText="XLXSWLHQ_BZ" />
            <asp:BoundField DataField="XLXSWLHQ_WHRID" HeaderText="XLXSWLHQ_WHRID" />
            <asp:BoundField DataField="XLXSWLHQ_WHR" HeaderText="XLXSWLHQ_WHR" />
            <asp:BoundField DataField="XLXSWLHQ_WHSJ" HeaderText="XLXSWLHQ_WHSJ" />
            <asp:BoundField DataField="XLXSWLHQ_WSJGF" HeaderText="XLXSWLHQ_WSJGF" />
            <asp:BoundField DataField="XLXSWLHQ_HSJGF" HeaderText="XLXSWLHQ_HSJGF" />
            <asp:BoundField DataField="XLXSWLHQ_WSCGJG" HeaderText="XLXSWLHQ_WSCGJG" />
            <asp:BoundField DataField="XLXSWLHQ_HSCGJG" HeaderText="XLXSWLHQ_HSCGJG" />
            <asp:BoundField DataField="XLXSBJCL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="HQJCL" HeaderText="HQJCL" />
            <asp:BoundField DataField="XLXSBJCL_QYRQ" HeaderText="XLXSBJCL_QYRQ" />
            <asp:BoundField DataField="XLXSBJCL_TYRQ" HeaderText="XLXSBJCL_TYRQ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCallBackFlag" runat="server" />
    <asp:HiddenField ID="txtCallBackNum" runat="server" />
</asp:Content>
