<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="BJDTJQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJDTJQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="汇总方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxHZFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="报价日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="报价日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">流程状态</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxWFState" CtrlName="cbxSTATE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="客户" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="销售单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXSDW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="产品用途" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPYT" runat="server" OnSelectedIndexChanged="OncbxCPYT_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示明细</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSMX" runat="server" OnCheckedChanged="chkXSMX_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">产品分导体材料展示</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkDTCLZS" runat="server" OnCheckedChanged="chkDTCLZS_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">多次报价查询所有</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkDCBJCXSY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell12" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
