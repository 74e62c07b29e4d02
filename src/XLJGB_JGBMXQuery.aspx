<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CablePriceDetailQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CablePriceDetailQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="DetailCodeLabel" runat="server" Text="模型编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="DetailCodeList" runat="server" CtrlName="cbxMXBH" OnSelectedIndexChanged="cbxMXBH_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJGBID" runat="server" Text="调价表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceTableList" runat="server" CtrlName="cbxJGBID" OnSelectedIndexChanged="cbxJGBID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ModelBox" runat="server" CtrlName="txtXLXHID" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelExactCheck" runat="server" CtrlName="chkXLXHIDJQPP" OnCheckedChanged="chkXLXHIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="导体材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="MaterialList" runat="server" CtrlName="cbxDTCLID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecBox" runat="server" CtrlName="txtXLGGID" OnTextChanged="txtXLGGID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecExactCheck" runat="server" CtrlName="chkXLGGIDJQPP" OnCheckedChanged="chkXLGGIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ConstructionList" runat="server" CtrlName="cbxST" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="VoltageList" runat="server" CtrlName="cbxDYDJ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="AdjustIdBox" runat="server" CtrlName="txtJGCZBID2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="AdjustTableList" runat="server" CtrlName="cbxJGCZBID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="结构尺重表版本号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="AdjustBatchBox" runat="server" CtrlName="txtJGCZBBBID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="价格核查" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="PriceRelationList" runat="server" CtrlName="cbxJGHC" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="无价格表因素1" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="InsulationList" runat="server" CtrlName="cbxWJGBYS1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="无材料清单" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ListPresenceList" runat="server" CtrlName="cbxWCLQD" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="零值因子" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ExtraPriceList" CtrlName="cbxLZYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="外购产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="OutsourcedList" runat="server" CtrlName="cbxWGCP" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="线缆产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CableProductList" runat="server" CtrlName="cbxXLCP" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="CategoryRow" runat="server"><asp:TableCell ID="TableCell3" runat="server" /></asp:TableRow>
        <asp:TableRow ID="PriceTableRow" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
