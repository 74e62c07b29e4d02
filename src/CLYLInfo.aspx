<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCLYL" runat="server" Text="材料用量" OnClick="btnCLYL_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" />
    <asp:LinkButton ID="lblXLBZID" runat="server" Text="定制标准" OnClick="lblXLBZID_Click" />
    <asp:LinkButton ID="lblJGCZB" runat="server" Text="结构尺重表" OnClick="lblJGCZB_Click" />
    <gt:gtButton ID="btnJGCZB" runat="server" Text="结构尺重表" OnClick="btnJGCZB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtLCZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLGGID" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGGID" runat="server" OnTextChanged="txtXLGGID_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lbllblXLBZIDMH" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDYDJID" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJGCZB" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="产品目录" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLID" runat="server" Text="物料编码" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLWLID" runat="server" OnTextChanged="txtXLWLID_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblGCID" runat="server" Text="工厂" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxGCID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLMC" runat="server" Text="物料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLGG" runat="server" Text="规格型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLGG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLTZ" runat="server" Text="图号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLTZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWLCL" runat="server" Text="材质" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJLDW" runat="server" Text="计量单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJLDW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBZ" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtWPID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLBZID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPWLID" runat="server" />
    <asp:HiddenField ID="txtOLD_GCID" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
    <asp:HiddenField ID="txtInsXLXLB" runat="server" />
    <asp:HiddenField ID="dtNow" runat="server" />
    <asp:HiddenField ID="txtOldJGCZBID" runat="server" />
    <asp:HiddenField ID="txtBJDID" runat="server" />
</asp:Content>
