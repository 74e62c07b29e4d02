<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJFLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnTJYZ" runat="server" Text="调价因子" OnClick="btnTJYZ_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnAJSYCLM" runat="server" Text="按角色隐藏栏目" OnClick="btnAJSYCLM_Click" />
    <gt:gtButton ID="btnSZ" runat="server" Text="最低限价公式" OnClick="btnSZ_Click" />
    <gt:gtButton ID="btnJSJGSSZ" runat="server" Text="计算价格公式" OnClick="btnJSJGSSZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="LABEL" runat="server" Text="报价分类号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSXH" runat="server" Text="显示序号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtXSXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="报价分类名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel33" runat="server" Text="报价分类特征码" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLTZM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel25" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="价格表类型" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxMXBH" runat="server" OnSelectedIndexChanged="cbxMXBH_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="价格表调价因素" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxJGBTJYSS" runat="server" OnSelectedIndexChanged="cbxJGBTJYSS_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="适用价格表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxJGBIDS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="适用销售区域" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxXSQYIDS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="产品目录" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPMLID" runat="server" OnSelectedIndexChanged="cbxCPMLID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">锁定价格表材料行情范围</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkSDJGBCLHQFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel26" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="报价产品辅助检索" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJCPFZJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">不按标准覆盖电压</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBABZFGDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">仅加载价格型号</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJJZJGBXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号按报价次数倒排</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXHABJCSDP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号规格右模糊检索</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXHGGYMHJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel47" runat="server" Text="报价一致校验" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJYZJY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel20" runat="server" Text="报价低于表价提醒色" /></asp:TableCell><asp:TableCell runat="server"><gt:gtColorComboBox ID="cbxBJDYBJTXS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel21" runat="server" Text="表价缺失提醒色" /></asp:TableCell><asp:TableCell runat="server"><gt:gtColorComboBox ID="cbxBJQSTXS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel39" runat="server" Text="最低限价价差率下限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDXJJCLXX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel40" runat="server" Text="超限提醒色" /></asp:TableCell><asp:TableCell runat="server"><gt:gtColorComboBox ID="cbxZDXJJCLTXS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel27" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel22" runat="server" Text="报价默认小数位数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCPBJMRXSWS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">仅录入报价产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJLRBJCP" runat="server" OnCheckedChanged="chkJLRBJCP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">录入因子</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxLRYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel46" runat="server" Text="可见价格环节" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxKJJGHJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel45" runat="server" Text="可见价格栏目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxKJJGLM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="表价价差率公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="料价价差率类型" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxLJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJLJJCLLX" runat="server" Text="表价料价价差率公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJLJJCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZDXJQZBJDFL" runat="server" Text="最低限价取自报价的分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxZDXJQZBJDFL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="最低限价公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtZDXJGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel28" runat="server" Text="最低限价价差率公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxZDXJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel44" runat="server" Text="意向价价差率公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxYXJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel43" runat="server" Text="结算价公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJSJGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel35" runat="server" Text="截面比公式适用因子" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJMBGSYZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示意向价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSYXJ" runat="server" OnCheckedChanged="chkXSYXJ_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示印字</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示最低限价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSDZXJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示价格表基价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSJGBJJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示价格表表价价差额</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSJGBBJJCE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示原产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSYSCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示包号</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSBH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示产品报价限价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSCPBJXJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel29" runat="server" Text="显示调整报价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTZCPBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示调整报价金额</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTZBJJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示调整最低限价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTZZDXJ" runat="server" OnCheckedChanged="chkXSTZZDXJ_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">默认查库存</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkMRCKC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="调整价格表表价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZJGBBJ" runat="server" OnSelectedIndexChanged="OncbxTZJGBBJSelected" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel32" runat="server" Text="价格表表价别名" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBBJBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整表价报价不变</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTZBJBJBB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel37" runat="server" Text="调整报价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="报价别名" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel36" runat="server" Text="调整报价单行情料价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZBJDHQLJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel41" runat="server" Text="报价单行情料价别名" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDHQLJBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="铜报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTBJCLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="铝报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxLBJCLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel34" runat="server" Text="料价价差率批量调价范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxLJJCLPLTJFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">铜铝价调整默认更新其他材料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTLJTZGXQTCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel30" runat="server" Text="记录报价单行情" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJLBJDHQ" runat="server" OnCheckedChanged="chkJLBJDHQ_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">按报价单行情计算表价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkABJDHQJSBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="报价单行情来源" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJDHQLY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整材料行情</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTZCLHQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整物料行情</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTZWLHQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel31" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel19" runat="server" Text="重量关注材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxZLGZCLS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel38" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计运费</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJYF" runat="server" OnCheckedChanged="chkJYF_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价含运费</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJHYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel17" runat="server" Text="运费物料ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxYFWLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="启用日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datQYSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">停用标志</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTYBZ" runat="server" OnCheckedChanged="chkTYBZ_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="停用日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datTYSJ" runat="server" OnTextChanged="datTYSJ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAttachList ID="altAttachList" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDBJFLID" runat="server" />
    <asp:HiddenField ID="txtBJDYBJTXS" runat="server" />
    <asp:HiddenField ID="txtBJQSTXS" runat="server" />
    <asp:HiddenField ID="txtZDXJJCLTXS" runat="server" />
    <asp:HiddenField ID="txtValue" runat="server" />
    <asp:HiddenField ID="txtJSJGSValue" runat="server" />
    <asp:HiddenField ID="txtOLD_TBJCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_LBJCLID" runat="server" />
    <asp:HiddenField ID="txtDOCGRPID" runat="server" />
    <asp:HiddenField ID="txtFJS" runat="server" />
</asp:Content>
