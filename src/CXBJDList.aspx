<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBatchSet" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" OnDropDown="btnPLSZ_OnDropDown" OnMenuItemClick="btnPLSZ_MenuItemClick" />
    <gt:gtToolButton ID="btnQuoteConfirm" runat="server" Text="报价单反馈" OnClick="btnBJDQR_Click" OnDropDown="btnBJDQR_OnDropDown" OnMenuItemClick="btnBJDQR_MenuItemClick" />
    <gt:gtToolButton ID="btnCF" runat="server" Text="拆分" OnClick="btnCF_Click" />
    <gt:gtToolButton ID="btnCancelSplit" runat="server" Text="取消拆分" OnClick="btnQXCF_Click" />
    <gt:gtButton ID="btnQuoteFeedback" style="display:none" runat="server" Text="报价反馈" OnClick="btnBJFK_Click" />
    <gt:gtButton ID="btnSetOrderModel" style="display:none" runat="server" Text="设置下单型号" OnClick="btnXDXH_Click" />
    <gt:gtButton ID="btnSetOrderStandard" style="display:none" runat="server" Text="设置下单标准" OnClick="btnXDBZ_Click" />
    <gt:gtButton ID="btnSetProductionType" style="display:none" runat="server" Text="设置生产类型" OnClick="btnDZSC_Click" />
    <gt:gtButton ID="btnColorAdjust" style="display:none" runat="server" Text="颜色调整" OnClick="btnYSTZ_Click" />
    <gt:gtButton ID="btnMaterialAdjust" style="display:none" runat="server" Text="物料调整" OnClick="btnWLTZ_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefreshAndQR" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshAndQR_Click" />
    <gt:gtButton ID="btnRefreshZT" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshZT_Click" />
    <gt:gtButton ID="btnSetOrderModelBatch" style="display:none" runat="server" Text="" OnClick="btnXDXLXHSZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSalesDept" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSalesDept" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSalesArea" runat="server" Text="销售区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSalesArea" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="YS" HeaderText="颜色" />
            <asp:BoundField DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <asp:BoundField DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" />
            <asp:BoundField DataField="XLXSBJDMX_CPBJ" HeaderText="报价" />
            <asp:BoundField DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" />
            <asp:BoundField DataField="XLJGCZBML_FZR" HeaderText="负责人" />
            <asp:BoundField DataField="XLXSBJDMX_WLZDR" HeaderText="物料指定人" />
            <asp:BoundField DataField="XLXSBJDMX_WLZDSJ" HeaderText="物料指定时间" />
            <asp:BoundField DataField="XLXSBJDMX_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDMX_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDMX_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJDMX_DZSC" HeaderText="定制生产" />
            <asp:BoundField DataField="XLXSBJDMX_BJWS" HeaderText="报价无税" />
            <asp:BoundField DataField="XLXSBJDMX_ZB" HeaderText="中标状态" />
            <asp:BoundField DataField="ZBSL" HeaderText="中标数量" />
            <asp:BoundField DataField="ZBJE" HeaderText="中标金额" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="销售员" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XMD" HeaderText="项目所在地" />
            <asp:BoundField DataField="WLID" HeaderText="物料编码" />
            <asp:BoundField DataField="WLXX" HeaderText="物料信息" />
            <asp:BoundField DataField="XLXSBJDMX_XDXLXHID" HeaderText="下单型号" />
            <asp:BoundField DataField="XLXSBJDMX_XDXLBZID" HeaderText="下单标准" Visible="False" />
            <asp:BoundField DataField="XDXLBZ" HeaderText="下单标准" />
            <asp:BoundField DataField="HT_HTBH" HeaderText="合同编号" />
            <asp:BoundField DataField="SO_SOID" HeaderText="销售订单号" />
            <asp:BoundField DataField="SOTH_THDID" HeaderText="退货单号" />
            <asp:BoundField DataField="XLXSBJD_XSBMID" HeaderText="销售部门" />
            <asp:BoundField DataField="XLXSBJD_XSQYID" HeaderText="销售区域" />
            <asp:BoundField DataField="XLXSBJFKCFMX_CFXH" HeaderText="拆分序号" Visible="False" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <script type="text/javascript">
    function PageCtrl(id) { return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]'); }
    function SelectLine(sBJDID, sBJDXH) {
        PageCtrl('txtSelBJDID').value = sBJDID;
        PageCtrl('txtSelBJDXH').value = sBJDXH;
    }
    // Order model (XDXH), order standard (XDBZ), production type (DZSC) and colour (YS) links of a quote line.
    function CellClick(sKind, sBJDID, sBJDXH) {
        SelectLine(sBJDID, sBJDXH);
        var buttons = { XDXH: 'btnSetOrderModel', XDBZ: 'btnSetOrderStandard', DZSC: 'btnSetProductionType', YS: 'btnColorAdjust' };
        if (buttons[sKind]) PageCtrl(buttons[sKind]).click();
        return false;
    }
    // Bid state, bid quantity and bid amount links (ZB, ZBSL, ZBJE): the line's feedback.
    function CellClickZB(sKind, sBJDID, sBJDXH, sCFXH) {
        SelectLine(sBJDID, sBJDXH);
        PageCtrl('txtSelSplitNo').value = sCFXH;
        PageCtrl('btnQuoteFeedback').click();
        return false;
    }
    // Material link (WLID): the line's material adjustment.
    function WLTZClick(sKind, sBJDID, sBJDXH, sWLID, sCFXH) {
        SelectLine(sBJDID, sBJDXH);
        PageCtrl('txtSelWLID').value = sWLID;
        PageCtrl('txtSelSplitNo').value = sCFXH;
        PageCtrl('btnMaterialAdjust').click();
        return false;
    }
    </script>
    <asp:HiddenField ID="txtInfo" runat="server" />
    <asp:HiddenField ID="txtSelBJDID" runat="server" />
    <asp:HiddenField ID="txtSelBJDXH" runat="server" />
    <asp:HiddenField ID="txtSelSplitNo" runat="server" />
    <asp:HiddenField ID="txtSelWLID" runat="server" />
    <asp:HiddenField ID="txtNeedConfirm" runat="server" />
    <asp:HiddenField ID="txtModelId" runat="server" />
    <asp:HiddenField ID="txtStandardId" runat="server" />
    <asp:HiddenField ID="txtOrderModelLineNo" runat="server" />
    <asp:HiddenField ID="txtProductionType" runat="server" />
    <asp:HiddenField ID="txtAppendFeedback" runat="server" />
</asp:Content>
