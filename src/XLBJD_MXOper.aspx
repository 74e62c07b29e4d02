<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MXOper.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MXOper" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefreshCPYT" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshCPYT_Click" />
    <gt:gtToolButton ID="ProductCategoryButton" runat="server" Text="" OnClick="btnJXSKCCX_Click" />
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
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税标志</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="TaxIncludedBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceLevelCombo" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="芯线结构" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PriceCodeBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="助记码" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ZjmBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">查库存</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="StockCheck" runat="server" OnCheckedChanged="chkCKC_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">勾选录入</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkSELDR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ElectricStandardLabel" runat="server" Text="导电标准要求" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="ElectricStandardCombo" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxTreeView ID="LeftQueryTree" runat="server" OnSelectedNodeChanged="LeftQueryTree_SelectedNodeChanged" OnTreeNodePopulate="LeftQueryTree_TreeNodePopulate" OnTreeNodeMenuClick="LeftQueryTree_TreeNodeMenuClick" />
    <gt:gtAjaxGridView ID="QueryGrid" runat="server" AutoGenerateColumns="False" OnCalculateField="QueryGrid_CalculateField" OnGetDropDownColumnItems="grdXLBJDMX_GetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXHID" HeaderText="型号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLGGID" HeaderText="规格" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLBZID" HeaderText="标准" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="DYDJID" HeaderText="电压等级" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLYSID" HeaderText="颜色" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="OLDJLDW" HeaderText="计量单位" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="JLDW" HeaderText="计量单位" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WGCPBZ" HeaderText="完工产品标志" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" EditType="Number" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJ" HeaderText="价格表表价" EditType="Number" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBJJ" HeaderText="价格表基价" EditType="Number" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLCB" HeaderText="线缆材料成本" EditType="Number" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="SELDR" HeaderText="勾选录入" EditType="CheckBox" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDHQCLCB" HeaderText="报价单行情料价" EditType="Number" CalculateField="True" />
        </Columns>
    </gt:gtAjaxGridView>
    <asp:UpdatePanel ID="UPQueryTree" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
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
