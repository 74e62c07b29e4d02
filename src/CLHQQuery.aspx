<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="参考日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datCKRQ" runat="server" OnTextChanged="OndatCKRQChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="材料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="报价行情" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJHQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">按结构尺重表查询报价材料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkCXByJGCZB" runat="server" OnCheckedChanged="chkCXByJGCZB_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxDYDJID" CtrlName="cbxDYDJ" runat="server" OnSelectedIndexChanged="cbxDYDJID_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJGCZB" CtrlName="cbxJGCZBID" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="结构尺重表版本号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGCZBBBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">用量为0的材料不显示</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYLWLBXS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="采购员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCGY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="行情变动频率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxHQBDPL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">行情未设</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkHQWS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示停用材料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTYCL" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
