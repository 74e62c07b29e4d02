<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="JGBMLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBMLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnXLXSJGBMX" runat="server" Text="价格表明细" OnClick="btnXLXSJGBMX_Click" />
    <gt:gtToolButton ID="btnQXTJ" runat="server" Text="取消计算" OnClick="btnQXTJ_Click" />
    <gt:gtToolButton ID="btnBJJGB" runat="server" Text="报价价格表" OnClick="btnBJJGB_Click" />
    <gt:gtToolButton ID="btnCOPY3" runat="server" Text="一键复制" OnClick="btnCOPY3_Click" />
    <gt:gtToolButton ID="btnTBZXSJGB" runat="server" Text="同步至销售价格表" OnClick="btnTBZXSJGB_Click" />
    <gt:gtButton ID="btnLoarRecord" style="display:none" runat="server" Text="刷新" OnClick="btnLoarRecord_Click" />
    <asp:LinkButton ID="lblTBJCLID" runat="server" Text="材料价格调整" OnClick="llblTBJCLID_Click" />
    <asp:LinkButton ID="lblLBJCLID" runat="server" Text="材料价格调整" OnClick="lblLBJCLID_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="layoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="价格表编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="产品目录" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="价格表名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTBJCLIDMH" runat="server" Text="铜报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTBJCLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTBJCLIDDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLBJCLIDMH" runat="server" Text="铝报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLBJCLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLBJCLIDDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="有效期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJBR" runat="server" Text="有效期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="调价因素" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJYS" runat="server" OnSelectedIndexChanged="cbxTJYS_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="基价来源" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJJLY" runat="server" OnSelectedIndexChanged="cbxJJLY_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="表价来源" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJLY" runat="server" OnSelectedIndexChanged="cbxBJLY_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="计算保留方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJSBLFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSL" runat="server" Text="税率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtSL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFH" runat="server" Text="%" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJZT" runat="server" Text="调价状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJKSSJ" runat="server" Text="调价开始时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datTJKSSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJWCSJ" runat="server" Text="调价完成时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datTJWCSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDRZT" runat="server" Text="导入状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxDRZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="明细排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxMXPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel43" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trWSJGLY" runat="server"><td runat="server"><gt:gtLabel ID="lblWSJGLY" runat="server" Text="无税价格来源" /></td><td runat="server"><gt:gtComboBox ID="cbxWSJGLY" runat="server" /></td></tr>
        <tr id="trTJR" runat="server"><td runat="server"><gt:gtLabel ID="lblTJR" runat="server" Text="调价人" /></td><td runat="server"><gt:gtComboBox ID="cbxTJR" runat="server" /></td></tr>
        <tr id="trTJSJ" runat="server"><td runat="server"></td></tr>
        <tr id="tr1" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJSGS" runat="server" />
    <asp:HiddenField ID="ctrlState" runat="server" />
    <asp:HiddenField ID="txtMXBH" runat="server" />
    <asp:HiddenField ID="txtOLDJGBID" runat="server" />
    <asp:HiddenField ID="txtOLDTJYS" runat="server" />
    <asp:HiddenField ID="txtJGBIDS" runat="server" />
    <asp:HiddenField ID="txtXSQYIDS" runat="server" />
    <asp:HiddenField ID="txtOLDJGBMC" runat="server" />
    <asp:HiddenField ID="txtOLDBJLY" runat="server" />
    <asp:HiddenField ID="txtCOPYJGBID" runat="server" />
    <asp:HiddenField ID="txtMXPXFS" runat="server" />
</asp:Content>
