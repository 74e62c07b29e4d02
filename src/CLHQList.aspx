<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCLJGTZ" runat="server" Text="材料价格调整" OnClick="btnCLJGTZ_Click" />
    <gt:gtToolButton ID="btnWLHQ" runat="server" Text="物料行情" OnClick="btnWLHQ_Click" />
    <gt:gtToolButton ID="btnDRCLHQ" runat="server" Text="导入材料行情" OnClick="btnDRCLHQ_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnGRWJGRefer" style="display:none" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSCLHQ_BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <asp:BoundField DataField="XLXSBJCL_BJHQ" HeaderText="报价行情" />
            <asp:BoundField DataField="XLXSBJCL_ZZSL" HeaderText="增值税率%" />
            <asp:BoundField DataField="XLXSCLHQ_WSJG" HeaderText="无税材料价格（元/Kg）" />
            <asp:BoundField DataField="XLXSCLHQ_HSJG" HeaderText="含税材料价格（元/Kg）" />
            <asp:BoundField DataField="XLXSCLHQ_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSCLHQ_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSBJCL_CGY" HeaderText="采购员" />
            <asp:BoundField DataField="XLXSBJCL_HQBDPL" HeaderText="行情变动频率" />
            <asp:BoundField DataField="XLXSCLHQ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSCLHQ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSCLHQ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCLHQ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="HQJCL" HeaderText="行情价差率(%)" />
            <asp:BoundField DataField="XLXSCLHQ_WSJGF" HeaderText="无税加工费" />
            <asp:BoundField DataField="XLXSCLHQ_HSJGF" HeaderText="含税加工费" />
            <asp:BoundField DataField="XLXSCLHQ_WSCGJG" HeaderText="无税采购价格" />
            <asp:BoundField DataField="XLXSCLHQ_HSCGJG" HeaderText="含税采购价格" />
            <asp:BoundField DataField="XLXSBJCL_QYRQ" HeaderText="启用日期" />
            <asp:BoundField DataField="XLXSBJCL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="XLXSBJCL_TYRQ" HeaderText="停用日期" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
