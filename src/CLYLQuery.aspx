<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="WorkflowLabel" runat="server" Text="事务" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="WorkflowComboBox" CtrlName="cbxSW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="Label7" runat="server" Text="待处理人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxWFAWAITER" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="FlowStatusLabel" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="FlowStatusList" CtrlName="cbxWPID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="JgczbComboBox" CtrlName="cbxJGCZBID" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="结构尺重表版本号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="JgczbVersionText" CtrlName="txtJGCZBBBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="产品目录" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ProductCategoryComboBox" CtrlName="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="XlxhComboBox" CtrlName="cbxXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="XlggText" CtrlName="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="物料ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="物料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="MaterialNameText" CtrlName="txtWLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="工厂" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="GcComboBox" CtrlName="cbxGCID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SortComboBox" CtrlName="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="调用报价单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="DybjdText" CtrlName="txtDYBJDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="TableRow2" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="TableRow3" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="TableRow6" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="TableRow8" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="TableRow4" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
