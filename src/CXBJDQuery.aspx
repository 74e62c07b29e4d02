<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJDQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJDQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="报价日期范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="QuoteDateRange" CtrlName="datBJRQFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="查询范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="QueryScope" CtrlName="cbxCXFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="报价日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="QuoteDateStart" CtrlName="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="报价日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="QuoteDateEnd" CtrlName="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesRep" CtrlName="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SalesDeptLabel" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="SalesDept" CtrlName="cbxBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SalesRegionLabel" runat="server" Text="销售区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesRegion" CtrlName="cbxXSQY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="客户" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Customer" CtrlName="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SortOrder" CtrlName="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">查询中标但未匹配物料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SameProductFilter" CtrlName="chkCXZBDWPPWL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">查询型号与报价产品不一致</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="MatchModelFilter" CtrlName="chkCXXHYBJCPBYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">不显示他人负责的产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="AssistProductFilter" CtrlName="chkBXSTRFZCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="报价产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Product" CtrlName="txtBJCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Model" CtrlName="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelFuzzyMatch" CtrlName="chkXLXHIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="Spec" CtrlName="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecFuzzyMatch" CtrlName="chkXLGGIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="Grade" CtrlName="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="StatusLabel" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="Status" CtrlName="cbxST" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="是否被调用" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="DeliveryNote" CtrlName="txtSFBDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">是否中标</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="BiddingFilter" CtrlName="chkSFZB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">是否签订合同</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ContractFilter" CtrlName="chkSFQDHT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">是否下订单</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OrderFilter" CtrlName="chkSFXDD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">是否发货</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ShipFilter" CtrlName="chkSFFH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="QuoteDateRangeRow" runat="server"><asp:TableCell ID="TableCell1" runat="server" /></asp:TableRow>
        <asp:TableRow ID="QueryScopeRow" runat="server"><asp:TableCell ID="TableCell4" runat="server" /></asp:TableRow>
        <asp:TableRow ID="QuoteNoRow" runat="server"><asp:TableCell ID="TableCell5" runat="server" /></asp:TableRow>
        <asp:TableRow ID="QuoteDateStartRow" runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
        <asp:TableRow ID="QuoteDateEndRow" runat="server"><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SalesRepRow" runat="server"><asp:TableCell ID="TableCell6" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SalesDeptRow" runat="server"><asp:TableCell ID="TableCell7" runat="server" /></asp:TableRow>
        <asp:TableRow ID="SalesRegionRow" runat="server"><asp:TableCell ID="TableCell8" runat="server" /></asp:TableRow>
        <asp:TableRow ID="CustomerRow" runat="server"><asp:TableCell ID="TableCell9" runat="server" /></asp:TableRow>
        <asp:TableRow ID="ProjectRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="SortRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="ModelRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="ModelMatchRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="SpecRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="SpecMatchRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="GradeRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="RemarkRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
