<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CablePriceDetailQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CablePriceDetailQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="DetailCodeLabel" runat="server" Text="模型编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="DetailCodeList" CtrlName="cbxMXBH" runat="server" OnSelectedIndexChanged="cbxMXBH_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJGBID" runat="server" Text="调价表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceTableList" CtrlName="cbxJGBID" runat="server" OnSelectedIndexChanged="cbxJGBID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ModelBox" CtrlName="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelExactCheck" CtrlName="chkXLXHIDJQPP" runat="server" OnCheckedChanged="chkXLXHIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="导体材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="MaterialList" CtrlName="cbxDTCLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecBox" CtrlName="txtXLGGID" runat="server" OnTextChanged="txtXLGGID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecExactCheck" CtrlName="chkXLGGIDJQPP" runat="server" OnCheckedChanged="chkXLGGIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ConstructionList" CtrlName="cbxST" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageList" CtrlName="cbxDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="AdjustIdBox" CtrlName="txtJGCZBID2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="AdjustTableList" CtrlName="cbxJGCZBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="结构尺重表版本号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="AdjustBatchBox" CtrlName="txtJGCZBBBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="价格核查" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceRelationList" CtrlName="cbxJGHC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="无价格表因素1" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="InsulationList" CtrlName="cbxWJGBYS1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="无材料清单" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ListPresenceList" CtrlName="cbxWCLQD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="零值因子" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ExtraPriceList" CtrlName="cbxLZYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="外购产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="OutsourcedList" CtrlName="cbxWGCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="线缆产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CableProductList" CtrlName="cbxXLCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="CategoryRow" runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceTableRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
