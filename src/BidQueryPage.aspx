<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="BidQueryPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.BidQueryPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="查询对象" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="QueryTargetBox" CtrlName="cbxCXDX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="BidCategoryBox" CtrlName="cbxBJFLID" runat="server" OnSelectedIndexChanged="cbxBJFLID_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor01Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor02Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor03Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor04Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor05Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor06Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor07Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor08Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor09Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor10Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor11Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor12Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor13Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor14Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor15Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor16Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor17Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor18Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor19Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor20Label" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor01EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor02EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor03EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor04EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor05EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor06EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor07EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor08EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor09EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor10EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor11EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor12EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor13EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor14EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor15EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor16EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor17EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor18EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor19EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="PriceFactor20EndLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel19" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxWFState" CtrlName="cbxSTATE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="报价日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="BidDateStartBox" CtrlName="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="报价日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="BidDateEndBox" CtrlName="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel22" runat="server" Text="申请人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="SubmitterBox" CtrlName="cbxSQRGH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelNumberLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ModelNumberText" CtrlName="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelNumberExactCheck" CtrlName="chkXLXHIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecText" CtrlName="txtXLGGID" runat="server" OnTextChanged="txtXLGGID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecExactCheck" CtrlName="chkXLGGIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SeriesBox" CtrlName="cbxXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceListBox" CtrlName="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel30" runat="server" Text="报价产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="QuoteProductText" CtrlName="txtBJCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel29" runat="server" Text="定制生产" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="DeliveryCycleBox" CtrlName="cbxDZSC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel27" runat="server" Text="报价数量>=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="QuantityText" CtrlName="txtBJSLS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="QuantityUnitLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel28" runat="server" Text="报价数量<=" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="QuantityEndText" CtrlName="txtBJSLZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="QuantityEndUnitLabel" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="反馈状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PaymentStatusBox" CtrlName="cbxFKZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="反馈日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="PaymentDateStartBox" CtrlName="datFKRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="反馈日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="PaymentDateEndBox" CtrlName="datFKRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="中标" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="BidResultBox" CtrlName="cbxZB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价单号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="BidIdExactCheck" CtrlName="chkBJDIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="销售单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesUnitBox" CtrlName="cbxXSDW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="销售区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesAreaBox" CtrlName="cbxXSQY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesDeptBox" CtrlName="cbxXSBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesPersonBox" CtrlName="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="客户" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="CustomerText" CtrlName="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel17" runat="server" Text="客户联系人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ContactText" CtrlName="txtKHLXR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel20" runat="server" Text="付款期限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PaymentTermText" CtrlName="txtFKQX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel25" runat="server" Text="报价总金额始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJZJES" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel26" runat="server" Text="报价总金额止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="AdvanceAmountEndText" CtrlName="txtBJZJEZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="产品用途" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ProductUsageBox" CtrlName="cbxCPYT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="允许查看的产品目录" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ProductCategoryBox" CtrlName="cbxCPML" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel21" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SortModeBox" CtrlName="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">多次报价查询所有</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="IncludeUsageCheck" CtrlName="chkDCBJCXSY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="PriceFactor01Row" runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor02Row" runat="server"><asp:TableCell ID="TableCell1" runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor03Row" runat="server"><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor04Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor05Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor06Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor07Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor08Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor09Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor10Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor11Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor12Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor13Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor14Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor15Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor16Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor17Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor18Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor19Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor20Row" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor01EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor02EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor03EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor04EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor05EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor06EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor07EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor08EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor09EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor10EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor11EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor12EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor13EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor14EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor15EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor16EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor17EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor18EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor19EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceFactor20EndRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
