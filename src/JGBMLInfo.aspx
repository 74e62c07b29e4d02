<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="JGBMLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBMLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQXTJ" runat="server" Text="btnQXTJ" OnClick="btnQXTJ_Click" />
    <gt:gtToolButton ID="btnCOPY3" runat="server" Text="btnCOPY3" OnClick="btnCOPY3_Click" />
    <gt:gtButton ID="btnLoarRecord" runat="server" Text="btnLoarRecord" OnClick="btnLoarRecord_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="layoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">价格表编号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">产品目录</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">价格表名称</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblTBJCLIDMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTBJCLIDMH" runat="server" Text="lblTBJCLIDMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblTBJCLIDDW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTBJCLIDDW" runat="server" Text="lblTBJCLIDDW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblLBJCLIDMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLBJCLIDMH" runat="server" Text="lblLBJCLIDMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblLBJCLIDDW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLBJCLIDDW" runat="server" Text="lblLBJCLIDDW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期始</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期止</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调价因素</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJYS" runat="server" OnSelectedIndexChanged="cbxTJYS_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">基价来源</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJJLY" runat="server" OnSelectedIndexChanged="cbxJJLY_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">表价来源</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJLY" runat="server" OnSelectedIndexChanged="cbxBJLY_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计算保留方式</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJSBLFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblWSJGLY</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGLY" runat="server" Text="lblWSJGLY" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblSL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblSL" runat="server" Text="lblSL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblFH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFH" runat="server" Text="lblFH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblTJR</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTJR" runat="server" Text="lblTJR" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblTJZT</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTJZT" runat="server" Text="lblTJZT" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调价开始时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datTJKSSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调价完成时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datTJWCSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDRZT</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDRZT" runat="server" Text="lblDRZT" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel10</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel42</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="GtLabel42" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel43</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel43" runat="server" Text="GtLabel43" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trTJSJ" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="ctrlState" runat="server" />
    <asp:HiddenField ID="txtOLDJGBID" runat="server" />
    <asp:HiddenField ID="txtJGBIDS" runat="server" />
    <asp:HiddenField ID="txtOLDJGBMC" runat="server" />
    <asp:HiddenField ID="txtCOPYJGBID" runat="server" />
</asp:Content>
