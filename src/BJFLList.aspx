<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJFLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="BtnPriceVerify" runat="server" Text="调价因子" OnClick="btnTJYZ_Click" />
    <gt:gtToolButton ID="BtnCustomer" runat="server" Text="客户" OnClick="btnKH_OnClick" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="CategoryGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJFL_BJFLID" HeaderText="报价分类号" />
            <asp:BoundField DataField="XLXSBJFL_BJFLMC" HeaderText="报价分类名称" />
            <asp:BoundField DataField="XLXSBJFL_XSXH" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJFL_JGBTJYSS" HeaderText="价格表调价因素" />
            <asp:BoundField DataField="XLXSBJFL_JGBIDS" HeaderText="适用价格表" />
            <asp:BoundField DataField="XLXSBJFL_XSQYIDS" HeaderText="适用销售区域" />
            <asp:BoundField DataField="XLXSBJFL_QYRQ" HeaderText="启用日期" />
            <asp:BoundField DataField="XLXSBJFL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="XLXSBJFL_TYRQ" HeaderText="停用日期" />
            <asp:BoundField DataField="XLXSBJFL_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJFL_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJFL_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJFL_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJFL_MRCKC" HeaderText="默认查库存" />
            <asp:BoundField DataField="XLXSBJFL_CPMLID" HeaderText="产品目录" />
            <asp:BoundField DataField="XLXSBJFL_SDJGBCLHQFW" HeaderText="锁定价格表材料行情范围" />
            <asp:BoundField DataField="XLXSBJFL_XSJGBJJ" HeaderText="显示价格表基价" />
            <asp:BoundField DataField="XLXSBJFL_XSJGBBJJCE" HeaderText="显示价格表表价价差额" />
            <asp:BoundField DataField="XLXSBJFL_BJJCLLX" HeaderText="表价价差率公式" />
            <asp:BoundField DataField="XLXSBJFL_TZCLHQ" HeaderText="调整材料行情" />
            <asp:BoundField DataField="XLXSBJFL_TZJGBBJ" HeaderText="调整价格表表价" />
            <asp:BoundField DataField="XLXSBJFL_BJDHQLY" HeaderText="报价单行情来源" />
            <asp:BoundField DataField="XLXSBJFL_LJJCLLX" HeaderText="料价价差率类型" />
            <asp:BoundField DataField="XLXSBJFL_XSTZCPBJ" HeaderText="显示调整报价" />
            <asp:BoundField DataField="XLXSBJFL_ZDXJGS" HeaderText="最低限价公式" />
            <asp:BoundField DataField="XLXSBJFL_XSTZBJJE" HeaderText="显示调整报价金额" />
            <asp:BoundField DataField="XLXSBJFL_XTCPBJYZ" HeaderText="报价一致校验" />
            <asp:BoundField DataField="XLXSBJFL_BJCPFZJS" HeaderText="报价产品辅助检索" />
            <asp:BoundField DataField="XLXSBJFL_XHABJCSDP" HeaderText="型号按报价次数倒排" />
            <asp:BoundField DataField="XLXSBJFL_JYF" HeaderText="计运费" />
            <asp:BoundField DataField="XLXSBJFL_YFWLID" HeaderText="运费物料ID" />
            <asp:BoundField DataField="XLXSBJFL_BJHYF" HeaderText="报价含运费" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
