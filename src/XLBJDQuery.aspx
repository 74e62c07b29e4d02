<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJDQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJDQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">事务</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">待处理人</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxWFAWAITER" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">流程状态</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxSTATE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价日期始</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价日期止</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价单号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价分类</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售单位</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXHDW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售部门</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxXSBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">销售员</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户单号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">项目</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价备注</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价总金额始</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="numBJZJES" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价总金额止</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="numBJZJEZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">反馈结果</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxFKJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">主材计划生成情况</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxZCJHSCQK" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">排序方式</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
