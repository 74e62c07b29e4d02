<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJDInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJDInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnWJGL" runat="server" Text="文件管理" OnClick="btnWJGL_Click" />
    <gt:gtToolButton ID="btnBJSM" runat="server" Text="报价说明" OnClick="btnBJSM_Click" />
    <gt:gtToolButton ID="btnDZ" runat="server" Text="定" OnClick="btnDZ_Click" />
    <gt:gtToolButton ID="btnMXOper" runat="server" Text="明细操作" OnDropDown="btnMXOper_DropDown" OnMenuItemClick="btnMXOper_MenuItemClick" OnClick="btnMXOper_Click" />
    <gt:gtToolButton ID="btnAIZXQK" runat="server" Text="" />
    <gt:gtToolButton ID="btnPLTJNEW" runat="server" Text="批量调价" OnClick="btnPLTJNEW_Click" />
    <gt:gtToolButton ID="btnDRCS" runat="server" Text="按复制内容导入报价产品" OnClick="btnDRCS_Click" />
    <gt:gtToolButton ID="btnBJCPJX" runat="server" Text="线缆报价深度解析导入" OnClick="btnBJCPJX_Click" />
    <gt:gtToolButton ID="btnTBSJKSLR" runat="server" Text="投标数据快速录入" OnClick="btnTBSJKSLR_Click" />
    <gt:gtToolButton ID="btnBJLR" runat="server" Text="报价录入" OnClick="btnBJLR_Click" />
    <gt:gtToolButton ID="btnAGXJLUHZ" runat="server" Text="线缆销售报价单价差" OnClick="btnAGXJLUHZ_Click" />
    <gt:gtToolButton ID="btnCLCB" runat="server" Text="材料成本" OnClick="btnCLCB_Click" OnDropDown="btnCLCB_DropDown" OnMenuItemClick="btnCLCB_MenuItemClick" />
    <gt:gtToolButton ID="btnLJ" runat="server" Text="材料行情" OnClick="btnLJ_Click" OnDropDown="btnLJ_DropDown" OnMenuItemClick="btnLJ_MenuItemClick" />
    <gt:gtToolButton ID="btnFZGX" runat="server" Text="报价产品工艺工序" OnClick="btnBZGX_Click" />
    <gt:gtToolButton ID="btnBJ" runat="server" Text="报价" OnClick="btnBJ_Click" OnDropDown="btnBJ_DropDown" OnMenuItemClick="btnBJ_MenuItemClick" />
    <gt:gtToolButton ID="btnBDBJ" runat="server" Text="比对报价" OnDropDown="btnBDBJ_DropDown" OnMenuItemClick="btnBDBJ_MenuItemClick" />
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnOnlyRefresh_Click" />
    <gt:gtToolButton ID="btnCLCYZD" runat="server" Text="材料差异指定" OnDropDown="btnCLCYZD_DropDown" OnMenuItemClick="btnCLCYZD_MenuItemClick" OnClick="btnCLCYZD_Click" />
    <gt:gtToolButton ID="btnYLZDFP" runat="server" Text="预领制单分配" OnDropDown="btnYLZDFP_DropDown" OnMenuItemClick="btnYLZDFP_MenuItemClick" OnClick="btnYLZDFP_Click" />
    <gt:gtToolButton ID="btnZDFX" runat="server" Text="撞单分析" OnClick="btnZDFX_Click" />
    <gt:gtToolButton ID="btnBJFK" runat="server" Text="报价反馈" OnClick="btnBJFK_Click" />
    <gt:gtToolButton ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
    <gt:gtToolButton ID="btnQXSend" runat="server" Text="取消发送" OnClick="btnQXSend_Click" />
    <gt:gtToolButton ID="btnKHWL" runat="server" Text="客户物料" OnClick="btnKHWL_Click" />
    <gt:gtToolButton ID="btnCXJS" runat="server" Text="重新计算" OnClick="btnCXJS_Click" />
    <gt:gtToolButton ID="btnJSCQFJ" runat="server" Text="计算成本附件" OnClick="btnJSCQFJ_Click" />
    <gt:gtToolButton ID="btnZCJH" runat="server" Text="主材计划" OnClick="btnZCJH_Click" />
    <gt:gtButton ID="txtKHChange" runat="server" Text="" style="display:none" />
    <gt:gtButton ID="btnReLoad" runat="server" Text="" style="display:none" OnClick="btnReLoad_Click" />
    <gt:gtButton ID="btnRefreshOper" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshOper_Click" />
    <gt:gtButton ID="btnRefreshGLBJD" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshGLBJD_Click" />
    <gt:gtButton ID="btnRefreshCLHQTZ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDRBJDMX_Click" />
    <gt:gtButton ID="btnRefreshWBBJD" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshWBBJD_Click" />
    <gt:gtButton ID="btnRefreshBJDYZ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJDYZ_Click" />
    <gt:gtButton ID="btnRefreshYFYZ1" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshYFYZ1_Click" />
    <gt:gtButton ID="btnRefreshYFYZ2" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshYFYZ2_Click" />
    <gt:gtButton ID="btnRefreshYFYZ3" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshYFYZ3_Click" />
    <gt:gtButton ID="btnRefreshBJSL" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJSL_Click" />
    <gt:gtButton ID="btnRefreshJGBBJTZ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshJGBBJTZ_Click" />
    <gt:gtButton ID="btnRefreshJGBBJSC" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshJGBBJSC_Click" />
    <gt:gtButton ID="btnRefreshBJSF" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJSF_Click" />
    <gt:gtButton ID="btnRefreshBJXF" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJXF_Click" />
    <gt:gtButton ID="btnRefreshBJJCL" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJJCL_Click" />
    <gt:gtButton ID="btnRefreshLJJCL" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshLJJCL_Click" />
    <gt:gtButton ID="btnRefreshBJXJ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJXJ_Click" />
    <gt:gtButton ID="btnRefreshBJPLTJ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshBJPLTJ_Click" />
    <gt:gtButton ID="btnRefreshPLTZBZ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshPLTZBZ_Click" />
    <gt:gtButton ID="btnRefreshKHWL" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshKHWL_Click" />
    <gt:gtButton ID="btnCODECLASS" runat="server" Text="" style="display:none" OnClick="btnCODECLASS_Click" />
    <gt:gtButton ID="btnRefreshYZZCheck" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshYZZCheck_Click" />
    <gt:gtButton ID="btnRefTLJ" runat="server" Text="按报价日期刷新铜铝价" OnClick="btnRefTLJ_Click" />
    <gt:gtButton ID="btnPFZP" runat="server" Text="批发政策" OnClick="btnPFZP_Click" />
    <gt:gtButton ID="btnPFJE" runat="server" Text="批发价格" OnClick="btnPFJE_Click" />
    <gt:gtButton ID="btnShowFJXX" runat="server" Text="显示附件信息" OnClick="btnShowFJXX_Click" />
    <gt:gtButton ID="btnRefreshFKQXTJB" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshFKQXTJB_Click" />
    <gt:gtButton ID="btnZDBZ" runat="server" Text="" style="display:none" OnClick="btnZDBZ_Click" />
    <gt:gtButton ID="lblBJDID" runat="server" Text="" />
    <asp:LinkButton ID="lblJGBID" runat="server" Text="价格表" OnClick="lblJGBID_Click" />
    <asp:LinkButton ID="lblTJ" runat="server" Text="铜价" OnClick="lblTJ_Click" />
    <asp:LinkButton ID="lblLJ" runat="server" Text="铝价" />
    <asp:LinkButton ID="lblZJE" runat="server" Text="总金额" OnClick="lblZJE_Click" />
    <asp:LinkButton ID="linkZZL" runat="server" Text="总重量" OnClick="linkZZL_Click" />
    <gt:gtButton ID="lblZLGZCLS" runat="server" Text="重量规则" OnClick="lblZLGZCLS_Click" />
    <asp:LinkButton ID="linkSYDWID" runat="server" Text="销售单位" OnClick="linkSYDWID_Click" />
    <asp:LinkButton ID="linkKH" runat="server" Text="客户" OnClick="linkKH_Click" />
    <gt:gtButton ID="lblFKQXTJB" runat="server" Text="付款期限调价表" OnClick="lblFKQXTJB_OnClientClick" />
    <asp:LinkButton ID="linkKHDH" runat="server" Text="客户单号" OnClick="linkKHDH_Click" />
    <asp:LinkButton ID="linkXM" runat="server" Text="项目" OnClick="linkXM_Click" />
    <asp:LinkButton ID="lblPJLX" runat="server" Text="付款方式" OnClick="lblPJLX_Click" />
    <asp:LinkButton ID="lblFKSM" runat="server" Text="付款说明" OnClick="lblFKSM_Click" />
    <asp:LinkButton ID="lblBZ" runat="server" Text="备注" OnClick="lblBZ_Click" />
    <gt:gtToolButton ID="btnCostCalc" runat="server" Text="材料成本" OnClick="btnCLCB_Click" />
    <asp:LinkButton ID="lblTopLink" runat="server" Text="铜价" />
    <asp:LinkButton ID="lblLowLink" runat="server" Text="铝价" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidCustomerList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidProjectList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><asp:TextBox ID="hidAddressList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJRQ" runat="server" Text="报价日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datQuotationDate" runat="server" CtrlName="datBJRQ" OnTextChanged="datBJRQ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJGBIDMH" runat="server" Text="价格表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJGBID" runat="server" OnSelectedIndexChanged="cbxJGBID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJMH" runat="server" Text="铜价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTJ" runat="server" OnTextChanged="txtTJ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLJMH" runat="server" Text="铝价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">净铜</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtJY" runat="server" Text="0" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJFL" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CategoryCombo" runat="server" CtrlName="cbxBJFLID" OnSelectedIndexChanged="cbxBJFLID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSQYID" runat="server" Text="销售区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSQYID" runat="server" OnSelectedIndexChanged="cbxXSQYID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lbllblZJEMH" runat="server" Text="总金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="LinkZZLMH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZZL" runat="server" Text="总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblKB1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="linkSYDWIDMH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSYDWID" runat="server" Text="使用单位" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSYDWID" runat="server" OnSelectedIndexChanged="cbxSYDWID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户ID</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSJL" runat="server" Text="销售经理" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSJLMC" runat="server" OnSelectedIndexChanged="cbxXSJLMC_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblKH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="linkKHMH" runat="server" Text="客户编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">客户</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCustomer" runat="server" CtrlName="txtKH" OnTextChanged="txtKH_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSBMID" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXSBMID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTXY" runat="server" Text="业务员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTXY" runat="server" OnSelectedIndexChanged="cbxTXY_SelectedIndexChanged" AutoPostBack="true" /><gt:gtAjaxComboBox ID="acbxTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHLXR" runat="server" Text="客户联系人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHLXR" runat="server" OnTextChanged="txtKHLXR_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLXDH" runat="server" Text="联系电话" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtLXDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">行政区划</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CustomerProvinceList" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CustomerCityList" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CustomerCountyList" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">预中标</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYZBRQ" runat="server" Text="预中标日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYZBRQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJHJHRQS" runat="server" Text="计划交货日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datJHJHRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJHJHRQZ" runat="server" Text="计划交货日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datJHJHRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">主材计划</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZCJH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFKQXNR" runat="server" Text="付款期限" /><asp:LinkButton ID="linkFKQXNR" runat="server" Text="付款期限" OnClick="linkFKQXNR_Click" /><gt:gtLabel ID="linkFKQXNRMH" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFKQXNR" runat="server" /><gt:gtComboBox ID="cbxFKQXNR" runat="server" OnSelectedIndexChanged="cbxFKQXNR_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="linkKHDHMH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHDH" runat="server" Text="客户单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="linkXMMH" runat="server" Text="项目所在地" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDPRO" runat="server" OnSelectedIndexChanged="cbxKHSZDPRO_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" OnSelectedIndexChanged="cbxKHSZDCITY_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCOUNTY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXM" runat="server" Text="项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" OnTextChanged="txtXM_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblPJLXMH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFKSMMH" runat="server" Text="票据类型" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPJLX" runat="server" OnSelectedIndexChanged="cbxPJLX_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">付款说明</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFKSM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXXDZ" runat="server" Text="详细地址" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtDetailAddress" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWPID" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtLCZT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLRL" runat="server" Text="利润率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLRL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBZMH" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCZJSXY" runat="server" Text="承兑结算协议" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCZJSXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkKQZYZDBS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFJS" runat="server" Text="附件数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtFJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税价格</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="TaxInclusiveCheck" runat="server" OnCheckedChanged="chkJZBJHS_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDYZ" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">基准报价函数</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJZBJHS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTJYSList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">基价(出厂价)</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBIDS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGCIDS" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">表价来源</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJLY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtYZWPIDList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBTJYS" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计算保留方式</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJSBLFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtReadOnlyYZ" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBTYZ" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXSJEYZ" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFSYZ" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">只读事务</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtZDWPIDList" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整价格表表价</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTZJGBBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整报价单行情料价</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTZBJDHQLJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">最低限价价差率</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDXJJCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">成本估价差率</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLJJCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtPFYZID" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZPFYZID" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">导入时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="txtDRSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFirstBJSL" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFirstJLDW" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblFJXX" runat="server" Text="附加信息" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblHJXX" runat="server" Text="合计信息" /></asp:TableCell><asp:TableCell runat="server"><gt:gtHTMLEditor ID="txtHJXX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><input type="text" id="IsKHChange" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTopLabel" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="AdjustmentBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLowLabel" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="LeftoverNumBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server" Visible="false"><asp:TableCell runat="server">验收阶段</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="AcceptanceStageBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server" Visible="false"><asp:TableCell runat="server">供应商</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SupplierBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trHQJCJY" runat="server"><td runat="server"><gt:gtLabel ID="lblHQJCJY" runat="server" Text="" /></td></tr>
        <tr id="trST" runat="server"><td runat="server"></td></tr>
        <tr id="trYSDW" runat="server"><td runat="server"></td></tr>
        <tr id="rowSupplierUnit" runat="server"><td runat="server"><gt:gtLabel ID="lblYSJDID" runat="server" Text="验收阶段" /></td><td runat="server"><gt:gtComboBox ID="cbxYSJDID" runat="server" OnSelectedIndexChanged="cbxYSJDID_SelectedIndexChanged" AutoPostBack="true" /></td><td runat="server"><gt:gtLabel ID="lblGYSID" runat="server" Text="供应商" /></td><td runat="server"><gt:gtComboBox ID="cbxGYSID" runat="server" /></td><td runat="server"><gt:gtLabel ID="lblYSFY" runat="server" Text="运输费用" /></td><td runat="server"><gt:gtNumTextBox ID="txtYSFY" runat="server" /></td></tr>
        <tr><td id="Td1" runat="server"></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdQuotationItems" runat="server" AutoGenerateColumns="False" CheckBox="True" OnNewRecord="grdXLBJDMX_NewRecord" OnCopyRecord="grdXLBJDMX_CopyRecord" OnGetDropDownColumnItems="grdXLBJDMX_GetDropDownColumnItems" OnGetDropListColumnItems="grdXLBJDMX_GetDropListColumnItems" OnCalculateField="grdXLBJDMX_CalculateField" OnColumnFilter="grdXLBJDMX_ColumnFilter">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="RNum" HeaderText="" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <gt:gtAjaxGridViewColumn DataField="OLD_XLXSBJDMX_XH" HeaderText="" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLBZID" HeaderText="标准" EditType="DropDownList" />
            <gt:gtAjaxGridViewColumn DataField="XLBZ_XLBZMS" HeaderText="工艺说明" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLYSID" HeaderText="颜色" EditType="DropDownList" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WLID" HeaderText="物料编码" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_ZHCPMLMC" HeaderText="组合产品目录" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CPMLMC" HeaderText="产品目录" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_GYKH" HeaderText="工艺卡号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_PWQDID" HeaderText="配网清单" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_PWQDWLMC" HeaderText="配网清单物料名称" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_PWQDMS" HeaderText="配网清单描述" />
            <gt:gtAjaxGridViewColumn DataField="XLWLXX" HeaderText="" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WGCPBZ" HeaderText="外购" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDHQCLCB" HeaderText="报价单行情料价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLCB" HeaderText="线缆材料成本" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBJJ" HeaderText="基价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJ" HeaderText="价格表表价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_LSJGBBJ" HeaderText="历史价格表表价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJGXSJ" HeaderText="表价更新时间" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JMBGS" HeaderText="截面表格式" />
        </Columns>
    </gt:gtAjaxGridView>
    <a id="aRefTLJ" runat="server"></a>
    <div id="divFJXXLabel" runat="server"></div>
    <div id="divFJXX" runat="server"></div>
    <gt:gtPager ID="pgBar" runat="server" />
    <div id="divBarQY" runat="server"></div>
    <div id="divAiButton" runat="server"></div>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtZDZDLX" runat="server" />
    <asp:HiddenField ID="txtWFID" runat="server" />
    <asp:HiddenField ID="txtWPID" runat="server" />
    <asp:HiddenField ID="txtWFINST" runat="server" />
    <asp:HiddenField ID="txtHANDLER" runat="server" />
    <asp:HiddenField ID="txtAWAITER" runat="server" />
    <asp:HiddenField ID="maxXH" runat="server" />
    <asp:HiddenField ID="ctrlState" runat="server" />
    <asp:HiddenField ID="txtCLHQJGBID" runat="server" />
    <asp:HiddenField ID="txtNEWBJDID" runat="server" />
    <asp:HiddenField ID="txtJSCQDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtJSCQFJS" runat="server" />
    <asp:HiddenField ID="IsXJY" runat="server" />
    <asp:HiddenField ID="IsSJY" runat="server" />
    <asp:HiddenField ID="IsHJY" runat="server" />
    <asp:HiddenField ID="CanCopyMX" runat="server" />
    <asp:HiddenField ID="txtXSSXFilter" runat="server" />
    <asp:HiddenField ID="txtXLXHIDFilter" runat="server" />
    <asp:HiddenField ID="txtXLGGIDFilter" runat="server" />
    <asp:HiddenField ID="txtXLBZIDFilter" runat="server" />
    <asp:HiddenField ID="txtDYDJIDFilter" runat="server" />
    <asp:HiddenField ID="txtXLYSIDFilter" runat="server" />
    <asp:HiddenField ID="txtBJCPFilter" runat="server" />
    <asp:HiddenField ID="txtCPMLFilter" runat="server" />
    <asp:HiddenField ID="txtZHCPMLFilter" runat="server" />
    <asp:HiddenField ID="txtBJU074" runat="server" />
    <asp:HiddenField ID="txtJGBBJFilter" runat="server" />
    <asp:HiddenField ID="txtZDXJJCLFilter" runat="server" />
    <asp:HiddenField ID="txtBZFilter" runat="server" />
    <asp:HiddenField ID="txtPLSZYZList" runat="server" />
    <asp:HiddenField ID="txtPLSZAll" runat="server" />
    <asp:HiddenField ID="txtPLSZJMBGS" runat="server" />
    <asp:HiddenField ID="txtBJSL" runat="server" />
    <asp:HiddenField ID="txtJGBBJTZ" runat="server" />
    <asp:HiddenField ID="txtBJSF" runat="server" />
    <asp:HiddenField ID="txtBJXF" runat="server" />
    <asp:HiddenField ID="txtTZZ" runat="server" />
    <asp:HiddenField ID="txtOLDTJ" runat="server" />
    <asp:HiddenField ID="txtOLDLJ" runat="server" />
    <asp:HiddenField ID="txtOLDBJDID" runat="server" />
    <asp:HiddenField ID="txtOLDBJDID2" runat="server" />
    <asp:HiddenField ID="txtPLSZBZID" runat="server" />
    <asp:HiddenField ID="txtPLSZKHWLID" runat="server" />
    <asp:HiddenField ID="txtMRBZID" runat="server" />
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtXMID" runat="server" />
    <asp:HiddenField ID="txtOLDXM" runat="server" />
    <asp:HiddenField ID="txtZDM" runat="server" />
    <asp:HiddenField ID="txtSMID" runat="server" />
    <asp:HiddenField ID="txtSQR" runat="server" />
    <asp:HiddenField ID="txtSQRGH" runat="server" />
    <asp:HiddenField ID="txtZDQRRGH" runat="server" />
    <asp:HiddenField ID="txtSQRID" runat="server" />
    <asp:HiddenField ID="txtSQRQ" runat="server" />
    <asp:HiddenField ID="txtYBJDIDS" runat="server" />
    <asp:HiddenField ID="txtZT" runat="server" />
    <asp:HiddenField ID="txtLogicValid" runat="server" />
    <asp:HiddenField ID="txtOldJGBID" runat="server" />
    <asp:HiddenField ID="txtRefOldJGBBJ" runat="server" />
    <asp:HiddenField ID="txtPTBB" runat="server" />
    <asp:HiddenField ID="txtBGQKHID" runat="server" />
    <asp:HiddenField ID="txtBGQKH" runat="server" />
    <asp:HiddenField ID="txtFZBZ" runat="server" />
    <asp:HiddenField ID="txtBJSQDH" runat="server" />
    <asp:HiddenField ID="txtHidKHID" runat="server" />
    <asp:HiddenField ID="txtIsWebCtrl" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtCustomize" runat="server" />
</asp:Content>
