<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSYBJSQInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSYBJSQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJMX" runat="server" Text="报价明细" OnClick="btnBJMX_Click" />
    <gt:gtToolButton ID="btnBJFK" runat="server" Text="报价反馈" OnClick="btnBJFK_Click" />
    <gt:gtButton ID="btnReLoad" runat="server" Text="" style="display:none" OnClick="btnReLoad_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKH" runat="server" Text="客户" style="display:none" /></asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidKH" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXM" runat="server" Text="项目" style="display:none" /></asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidXM" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJZT" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWFState" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJRQ" runat="server" Text="报价日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQ" runat="server" OnTextChanged="OndatBJRQ_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJFLID" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJFLID" runat="server" OnSelectedIndexChanged="OncbxBJFL_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSYDWID" runat="server" Text="销售单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSYDWID" runat="server" OnSelectedIndexChanged="OncbxXSDW_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSBMID" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户ID</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHID" runat="server" OnTextChanged="txtKHID_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">项目</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFKSM" runat="server" Text="付款说明" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFKSM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBZ" runat="server" Text="报价备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCZJSXY" runat="server" Text="有无技术协议" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCZJSXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHSZD" runat="server" Text="地区" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDPRO" runat="server" OnSelectedIndexChanged="cbxKHSZDPRO_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYLDZSJ" runat="server" Text="用量制定申请时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datYLDZSJQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="Gtlabel3" runat="server" Text="用量制定完成时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datYLDZSJZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYLZDLCZT" runat="server" Text="用量制定流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtYLZDLCZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTXY" runat="server" Text="销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" OnSelectedIndexChanged="OncbxTXY_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTXYBMID" runat="server" Text="交接邮件部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXYBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTXYDH" runat="server" Text="移动电话" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTXYDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFJS" runat="server" Text="附件数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtFJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFJXX" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="tr3" runat="server"><td runat="server"></td></tr>
    </table>
    <div id="divBJZTLabel" runat="server"></div>
    <div id="divFJXXLabel" runat="server"></div>
    <div id="divFJXX" runat="server"></div>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWPID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtCLHQJGBID" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtSQR" runat="server" />
    <asp:HiddenField ID="txtSQRGH" runat="server" />
    <asp:HiddenField ID="txtSQRID" runat="server" />
    <asp:HiddenField ID="txtSQRQ" runat="server" />
</asp:Content>
