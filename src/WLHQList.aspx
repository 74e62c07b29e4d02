<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="WLHQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnGRWJGRefer" style="display:none" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
    <gt:gtToolButton ID="btnUpdatePrice" runat="server" Text="更新物料采购价格" OnClick="btnUpdatePrice_Click" />
    <gt:gtToolButton ID="btnPLTZ" runat="server" Text="批量调整" OnDropDown="btnPLTZ_DropDown" OnMenuItemClick="btnPLTZ_MenuItemClick" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSWLHQ_WLID" HeaderText="物料编码" />
            <asp:BoundField DataField="WL_MC" HeaderText="物料名称" />
            <asp:BoundField DataField="WL_GG" HeaderText="规格型号" />
            <asp:BoundField DataField="WL_TZ" HeaderText="图号" />
            <asp:BoundField DataField="WL_CL" HeaderText="材质" />
            <asp:BoundField DataField="XLXSBJCL_ZZSL" HeaderText="增值税率%" />
            <asp:BoundField DataField="BJCL" HeaderText="报价材料" />
            <asp:BoundField DataField="XLXSWLHQ_WSJG" HeaderText="无税材料价格（元/Kg）" />
            <asp:BoundField DataField="XLXSWLHQ_HSJG" HeaderText="含税材料价格（元/Kg）" />
            <asp:BoundField DataField="XLXSWLHQ_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSWLHQ_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSWLHQ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSWLHQ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSWLHQ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSWLHQ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSWLHQ_WSJGF" HeaderText="无税加工费" />
            <asp:BoundField DataField="XLXSWLHQ_HSJGF" HeaderText="含税加工费" />
            <asp:BoundField DataField="XLXSWLHQ_WSCGJG" HeaderText="无税采购价格" />
            <asp:BoundField DataField="XLXSWLHQ_HSCGJG" HeaderText="含税采购价格" />
            <asp:BoundField DataField="XLXSBJCL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="HQJCL" HeaderText="行情价差率(%)" />
            <asp:BoundField DataField="XLXSBJCL_QYRQ" HeaderText="启用日期" />
            <asp:BoundField DataField="XLXSBJCL_TYRQ" HeaderText="停用日期" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCallBackFlag" runat="server" />
    <asp:HiddenField ID="txtCallBackNum" runat="server" />
</asp:Content>
