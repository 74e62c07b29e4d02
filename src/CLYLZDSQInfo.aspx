<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQInfo.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnPLSZZDR" runat="server" Text="批量设置制定人" OnClick="btnPLSZZDR_Click" />
    <gt:gtToolButton ID="btnPLSZXDBZ" runat="server" Text="批量设置下单标准" OnClick="btnPLSZXDBZ_Click" />
    <gt:gtToolButton ID="btnDZBZ" runat="server" Text="定制标准" OnClick="btnDZBZ_Click" />
    <gt:gtToolButton ID="btnCLYL" runat="server" Text="材料用量" OnClick="btnCLYL_Click" />
    <gt:gtToolButton ID="btnYJGT" runat="server" Text="邮件沟通" OnClick="btnYJGT_Click" />
    <gt:gtToolButton ID="btnTJYZ" runat="server" Text="统计因子" OnDropDown="btnTJYZ_DropDown" OnMenuItemClick="btnTJYZ_MenuItemClick" />
    <gt:gtToolButton ID="btnYZZQSTJ" runat="server" Text="统计因子值数量" OnClick="btnYZZQSTJ_Click" />
    <gt:gtToolButton ID="btnJGWH" runat="server" Text="价格维护" OnClick="btnJGWH_Click" />
    <gt:gtToolButton ID="btnJSSSHSLJ" runat="server" Text="计算" OnClick="btnJSSSHSLJ_Click" />
    <gt:gtButton ID="btnReLoad" style="display:none" runat="server" Text="" OnClick="btnReLoad_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnCallbackSelJGB" style="display:none" runat="server" Text="" OnClick="btnCallbackSelJGB_Click" />
    <gt:gtButton ID="btnCBZS" runat="server" Text="成本追溯" OnClick="btnCBZS_Click" />
    <asp:LinkButton ID="lblBJDID" runat="server" Text="报价单号" OnClick="lblBJDID_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSQDH" runat="server" Text="申请单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSQDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLCZT" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtLCZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSQRGH" runat="server" Text="申请人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSQRGH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSQSJ" runat="server" Text="申请时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datSQSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJDIDMH" runat="server" Text="报价单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWCSJ" runat="server" Text="完成时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWCSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTXY" runat="server" Text="销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFJS" runat="server" Text="附件数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtFJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBZ" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="grdXLXSBJYLZDMX" runat="server" AutoGenerateColumns="False" CheckBox="True" OnCalculateField="grdXLXSBJYLZDMX_CalculateField" OnAjaxGridCellDoubleClick="grdXLXSBJYLZDMX_OnAjaxGridCellDoubleClick" OnGetDropDownColumnItems="grdXLXSBJYLZDMX_OnGetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_SQDH" HeaderText="申请单号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_XH" HeaderText="序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDXH" HeaderText="报价单序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDXLXHID" HeaderText="线缆型号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDXLGGID" HeaderText="线缆规格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDXLBZID" HeaderText="线缆标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDDYDJID" HeaderText="电压等级" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BJDXDXLBZID" HeaderText="下单线缆标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_ZDRGH" HeaderText="制定人" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_BZDBZ" HeaderText="不生产" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_DZSC" HeaderText="定制生产" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_XLXHID" HeaderText="修订型号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_XLGGID" HeaderText="修订规格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_XLBZID" HeaderText="修订标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_DYDJID" HeaderText="修订电压等级" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_XDXLBZID" HeaderText="下单线缆标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYLZDMX_HSCLCB" HeaderText="含税材料成本" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtWPID" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtWFID" runat="server" />
    <asp:HiddenField ID="txtWFINST" runat="server" />
    <asp:HiddenField ID="txtType" runat="server" />
    <asp:HiddenField ID="txtJGCID_A" runat="server" />
    <asp:HiddenField ID="hidXLXHID" runat="server" />
    <asp:HiddenField ID="hidXLGGID" runat="server" />
    <asp:HiddenField ID="hidXLBZID" runat="server" />
    <asp:HiddenField ID="hidDYDJID" runat="server" />
</asp:Content>
