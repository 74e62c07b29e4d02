<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MXOper.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MXOper" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefreshCPYT" runat="server" Text="刷新" OnClick="btnRefreshCPYT_Click" />
    <gt:gtToolButton ID="ProductCategoryButton" runat="server" Text="" />
    <gt:gtToolButton ID="RefreshCatalogButton" runat="server" Text="" OnClick="btnSXSJD_Click" />
    <gt:gtToolButton ID="BatchUpdateButton" runat="server" Text="批量生成销售明细信息" OnClick="btnPLSXXX_Click" />
    <gt:gtToolButton ID="btnPLLR" runat="server" Text="批量录入" OnClick="btnPLLR_Click" />
    <gt:gtButton ID="btnInsMX" runat="server" Text="新增明细" OnClick="btnInsMX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><input type="text" id="txtScrollTop" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelCodeLabel" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ModelCodeBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelCodeRoundCheck" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecRoundCheck" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="StandardLabel" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="StandardCombo" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="TaxIncludedBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceLevelCombo" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PriceCodeBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="助记码" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ZjmBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">查库存</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="StockCheck" runat="server" OnCheckedChanged="chkCKC_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">勾选录入</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkSELDR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ElectricStandardLabel" runat="server" Text="导电标准要求" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="ElectricStandardCombo" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxTreeView ID="LeftQueryTree" runat="server" OnSelectedNodeChanged="LeftQueryTree_SelectedNodeChanged" OnTreeNodePopulate="LeftQueryTree_TreeNodePopulate" OnTreeNodeMenuClick="LeftQueryTree_TreeNodeMenuClick" />
    <gt:gtAjaxGridView ID="QueryGrid" runat="server" AutoGenerateColumns="False" OnCalculateField="QueryGrid_CalculateField" OnGetDropDownColumnItems="grdXLBJDMX_GetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="WLID" HeaderText="WLID" />
            <gt:gtAjaxGridViewColumn DataField="WL_MC" HeaderText="物料名称" />
            <gt:gtAjaxGridViewColumn DataField="XLXHID" HeaderText="XLXHID" />
            <gt:gtAjaxGridViewColumn DataField="XLGGID" HeaderText="XLGGID" />
            <gt:gtAjaxGridViewColumn DataField="XLBZID" HeaderText="XLBZID" />
            <gt:gtAjaxGridViewColumn DataField="DYDJID" HeaderText="DYDJID" />
            <gt:gtAjaxGridViewColumn DataField="XLYSID" HeaderText="XLYSID" />
            <gt:gtAjaxGridViewColumn DataField="OLDJLDW" HeaderText="OLDJLDW" />
            <gt:gtAjaxGridViewColumn DataField="JLDW" HeaderText="JLDW" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WGCPBZ" HeaderText="XLXSBJDMX_WGCPBZ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJ" HeaderText="价格表表价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZQCPBJ" HeaderText="XLXSBJDMX_TZQCPBJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZCPBJ" HeaderText="XLXSBJDMX_TZCPBJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CPBJ" HeaderText="报价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZQBJJE" HeaderText="XLXSBJDMX_TZQBJJE" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZBJJE" HeaderText="XLXSBJDMX_TZBJJE" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" />
            <gt:gtAjaxGridViewColumn DataField="TZHDJ" HeaderText="TZHDJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBJJ" HeaderText="XLXSBJDMX_JGBJJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLCB" HeaderText="线缆材料成本" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJJCL" HeaderText="价格表表价价差率(%)" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJJCE" HeaderText="价格表表价价差额" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLZL" HeaderText="XLXSBJDMX_CLZL" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZQZDXJ" HeaderText="XLXSBJDMX_TZQZDXJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZZDXJ" HeaderText="XLXSBJDMX_TZZDXJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_ZDXJ" HeaderText="XLXSBJDMX_ZDXJ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_ZDXJJCL" HeaderText="XLXSBJDMX_ZDXJJCL" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BZ" HeaderText="备注" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WHRID" HeaderText="维护人工号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WHR" HeaderText="维护人" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WHSJ" HeaderText="维护时间" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XSSX" HeaderText="XLXSBJDMX_XSSX" />
            <gt:gtAjaxGridViewColumn DataField="SELDR" HeaderText="SELDR" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JSJG" HeaderText="XLXSBJDMX_JSJG" />
            <gt:gtAjaxGridViewColumn DataField="HasCLQD" HeaderText="有无清单" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGFBZ" HeaderText="XLXSBJDMX_JGFBZ" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_ZDXJBJDID" HeaderText="XLXSBJDMX_ZDXJBJDID" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDHQCLCB" HeaderText="XLXSBJDMX_BJDHQCLCB" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLCBJCL" HeaderText="XLXSBJDMX_CLCBJCL" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJLJJCL" HeaderText="XLXSBJDMX_JGBBJLJJCL" />
            <gt:gtAjaxGridViewColumn DataField="MAXKYSL" HeaderText="MAXKYSL" />
            <gt:gtAjaxGridViewColumn DataField="KYSL" HeaderText="KYSL" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ01" HeaderText="TZYZ_BJ01" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ02" HeaderText="TZYZ_BJ02" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ03" HeaderText="TZYZ_BJ03" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ04" HeaderText="TZYZ_BJ04" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ05" HeaderText="TZYZ_BJ05" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ06" HeaderText="TZYZ_BJ06" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ07" HeaderText="TZYZ_BJ07" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ08" HeaderText="TZYZ_BJ08" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ09" HeaderText="TZYZ_BJ09" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ10" HeaderText="TZYZ_BJ10" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ11" HeaderText="TZYZ_BJ11" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ12" HeaderText="TZYZ_BJ12" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ13" HeaderText="TZYZ_BJ13" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ14" HeaderText="TZYZ_BJ14" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ15" HeaderText="TZYZ_BJ15" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ16" HeaderText="TZYZ_BJ16" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ17" HeaderText="TZYZ_BJ17" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ18" HeaderText="TZYZ_BJ18" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ19" HeaderText="TZYZ_BJ19" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ20" HeaderText="TZYZ_BJ20" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_BJ" HeaderText="TZYZ_BJ" />
        </Columns>
    </gt:gtAjaxGridView>
    <asp:UpdatePanel ID="UPQueryTree" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <gt:gtPager ID="pgBar" runat="server" />
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="DetailTab" runat="server" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="DetailPanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCURMX" runat="server" />
    <asp:HiddenField ID="CurrentDetailSort" runat="server" />
    <asp:HiddenField ID="txtSelXHID" runat="server" />
    <asp:HiddenField ID="txtPLSZYZList" runat="server" />
    <asp:HiddenField ID="QuoteAdjustFlag" runat="server" />
    <asp:HiddenField ID="QuoteDeductFlag" runat="server" />
    <asp:HiddenField ID="txtTZZ" runat="server" />
    <asp:HiddenField ID="QuoteRefPath" runat="server" />
    <asp:HiddenField ID="PriceGroupSearch" runat="server" />
</asp:Content>
