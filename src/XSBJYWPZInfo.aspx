<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnBZTXS" runat="server" Text="标准提示色" OnClick="btnBZTXS_Click" />
    <gt:gtButton ID="btnBJYXMSZ" runat="server" Text="报价项目设置" OnClick="btnBJYXMSZ_Click" />
    <gt:gtButton ID="btnTSCZ" runat="server" Text="项目名称特殊词组" OnClick="btnTSCZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="模块" /></td><td><gt:gtComboBox ID="cbxMDID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="客户检索来源" /></td><td><gt:gtComboBox ID="cbxKHJSLY" runat="server" /></td></tr>
        <tr><td>客户必填</td><td><gt:gtCheckBox ID="chkKHBT" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="项目检索来源" /></td><td><gt:gtComboBox ID="cbxXMJSLY" runat="server" /></td></tr>
        <tr><td>项目必填</td><td><gt:gtCheckBox ID="chkXMBT" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelKHYQ" runat="server" Text="新增客户要求" /></td><td><gt:gtComboBox ID="cbxXZKHYQ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelXMYQ" runat="server" Text="新增项目要求" /></td><td><gt:gtComboBox ID="cbxXZXMYQ" runat="server" /></td></tr>
        <tr><td>售前项目备案管理</td><td><gt:gtCheckBox ID="chkSQXMBAGL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMRXLBZ" runat="server" Text="默认线缆标准ID" /></td><td><gt:gtComboBox ID="cbxMRXLBZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMRDYDJ" runat="server" Text="默认电压等级" /></td><td><gt:gtComboBox ID="cbxMRDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelJCJLDWS" runat="server" Text="计量单位" /></td><td><gt:gtCheckedDropDownList ID="cbxJCJLDWS" runat="server" OnSelectedIndexChanged="cbxJCJLDWS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelZDYJLDWS" runat="server" Text="自定义计量单位" /></td><td><gt:gtTextBox ID="txtZDYJLDWS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelBJSFTJFS" runat="server" Text="报价上浮" /></td><td><gt:gtComboBox ID="cbxBJSFTJFS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel25" runat="server" Text="报价下浮" /></td><td><gt:gtComboBox ID="cbxBJXFTJFS" runat="server" /></td></tr>
        <tr><td>报价产品锁定时记录原报价产品</td><td><gt:gtCheckBox ID="chkSJJLYBJCP" runat="server" /></td></tr>
        <tr><td>显示产品目录</td><td><gt:gtCheckBox ID="chkXSCPML" runat="server" /></td></tr>
        <tr><td>不清空调整最低限价</td><td><gt:gtCheckBox ID="chkBQKTZZDXJ" runat="server" /></td></tr>
        <tr><td>不清空调整报价</td><td><gt:gtCheckBox ID="chkBQKTZBJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFZCZYZ" runat="server" Text="复制重置因子值" /></td><td><gt:gtComboBox ID="cbxFZCHYZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMXKXX" runat="server" Text="新增明细可选项" /></td><td><gt:gtCheckBox ID="chkZJBJ" runat="server" OnCheckedChanged="chkZJBJ_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkWJDR" runat="server" OnCheckedChanged="chkWJDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkFZDR" runat="server" OnCheckedChanged="chkFZDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkQDDR" runat="server" OnCheckedChanged="chkQDDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkWLDR" runat="server" OnCheckedChanged="chkWLDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkWBBJD" runat="server" OnCheckedChanged="chkWBBJD_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkWBPIC" runat="server" OnCheckedChanged="chkWBPIC_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkGSDR" runat="server" OnCheckedChanged="chkGSDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkHTDR" runat="server" OnCheckedChanged="chkHTDR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkWXCJD" runat="server" OnCheckedChanged="chkWXCJD_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkGWCP" runat="server" OnCheckedChanged="chkGWCP_Changed" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtCheckBox ID="chkBYDCP" runat="server" OnCheckedChanged="chkBYDCP_Changed" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPLTJKXX" runat="server" Text="批量调价可选项" /></td><td><gt:gtCheckBox ID="chkBJSSWR" runat="server" OnCheckedChanged="chkBJSSWR_Changed" AutoPostBack="true" /></td></tr>
        <tr><td>报价下浮</td><td><gt:gtCheckBox ID="chkBJXF" runat="server" OnCheckedChanged="chkBJXF_Changed" AutoPostBack="true" /></td></tr>
        <tr><td>报价上浮</td><td><gt:gtCheckBox ID="chkBJSF" runat="server" OnCheckedChanged="chkBJSF_Changed" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblZCFJGS" runat="server" Text="附件上传格式" /></td><td><gt:gtTextBox ID="txtZCFJGS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblAJGBLR" runat="server" Text="型号精确筛选" /></td><td><gt:gtCheckBox ID="chkXHJQSX" runat="server" /></td></tr>
        <tr><td>规格精确筛选</td><td><gt:gtCheckBox ID="chkGGJQSX" runat="server" /></td></tr>
        <tr><td>默认勾选录入</td><td><gt:gtCheckBox ID="chkMRGXLR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBMYSLIST" runat="server" Text="编码要素" /></td><td><gt:gtCheckedDropDownList ID="cbxBMYSLIST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblSJY" runat="server" Text="审价员" /></td><td><gt:gtCheckedDropDownList ID="cbxSJY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXJY" runat="server" Text="询价员" /></td><td><gt:gtCheckedDropDownList ID="cbxXJY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblHJY" runat="server" Text="核价员" /></td><td><gt:gtCheckedDropDownList ID="cbxHJY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="材料用量追加方式" /></td><td><gt:gtCheckedDropDownList ID="cbxCLYLZJFS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTBJCLID" runat="server" Text="铜报价材料" /></td><td><gt:gtComboBox ID="cbxTBJCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblLBJCLID" runat="server" Text="铝报价材料" /></td><td><gt:gtComboBox ID="cbxLBJCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel27" runat="server" Text="调价不需要更换价格目录" /></td><td><gt:gtCheckedDropDownList ID="cbxTJBXYGHJGML" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPLJGS" runat="server" Text="出厂价价格表扩充产品料价公式" /></td><td><gt:gtComboBox ID="cbxCPLJGS" runat="server" /></td></tr>
        <tr><td>价格表默认不生效</td><td><gt:gtCheckBox ID="chkJGBMRBSX" runat="server" /></td></tr>
        <tr><td>允许非长度计量单位</td><td><gt:gtCheckBox ID="chkJLDW" runat="server" /></td></tr>
        <tr><td>基价复盘</td><td><gt:gtCheckBox ID="chkJGBJJFP" runat="server" /></td></tr>
        <tr><td>按栏目新增报价材料</td><td><gt:gtCheckBox ID="chkALMXZBJCL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblYJTZRYLIST" runat="server" Text="邮件通知人员" /></td><td><gt:gtCheckedDropDownList ID="cbxYJTZRYLIST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWBPPZXSX" runat="server" Text="电压&amp;标准匹配执行" /></td><td><gt:gtComboBox ID="cbxWBPPZXSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblKSDREJCD" runat="server" Text="快速导入二级菜单" /></td><td><gt:gtComboBox ID="cbxKSDREJCD" runat="server" /></td></tr>
        <tr><td>启用报价产品辅助检索</td><td><gt:gtCheckBox ID="chkQYBJCPFZJS" runat="server" /></td></tr>
        <tr><td>通用型号替换是否跳过可报型号</td><td><gt:gtCheckBox ID="chkTHSFTGKBXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelDZBM" runat="server" Text="制定部门IDS" /></td><td><gt:gtCheckedDropDownList ID="cbxZDBMIDS" runat="server" OnSelectedIndexChanged="OncbxZDBMIDS_SelectChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblZDR" runat="server" Text="制定人工号S" /></td><td><gt:gtCheckedDropDownList ID="cbxZDRGHS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel41" runat="server" Text="默认制定人" /></td><td><gt:gtComboBox ID="cbxMRZDR" runat="server" /></td></tr>
        <tr><td>报价分类IDS</td><td><gt:gtComboBox ID="cbxBJFLIDS" runat="server" OnSelectedIndexChanged="cbxBJFLIDS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td>自动撞单</td><td><gt:gtCheckBox ID="chkZDZD" runat="server" /></td></tr>
        <tr><td>隐藏价格相关栏目</td><td><gt:gtCheckBox ID="chkYCJGXGLM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel42" runat="server" Text="自动撞单类型" /></td><td><gt:gtCheckedDropDownList ID="cbxZDZDLX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel44" runat="server" Text="自动撞单月份" /></td><td><gt:gtNumTextBox ID="txtZDYF" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel45" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel43" runat="server" Text="撞单确认环节" /></td><td><gt:gtCheckedDropDownList ID="cbxZDQRHJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel46" runat="server" Text="不校验" /></td><td><gt:gtCheckedDropDownList ID="cbxBJY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="客户+销售员相撞" /></td><td><gt:gtCheckBox ID="chkKHXSY" runat="server" /></td></tr>
        <tr><td>客户联系人重复</td><td><gt:gtCheckBox ID="chkKHLXRCF" runat="server" /></td></tr>
        <tr><td>客户+客户名称重复</td><td><gt:gtCheckBox ID="chkKHMCCF" runat="server" /></td></tr>
        <tr><td>客户电话重复</td><td><gt:gtCheckBox ID="chkLXDHCF" runat="server" /></td></tr>
        <tr><td>客户名称项目名称重复</td><td><gt:gtCheckBox ID="chkKHMCXMMCCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="项目名称重复" /></td><td><gt:gtCheckBox ID="chkXMMCCF" runat="server" /></td></tr>
        <tr><td>项目客户名称相撞</td><td><gt:gtCheckBox ID="chkXMKHMCXZ" runat="server" /></td></tr>
        <tr><td>项目名称词组重复</td><td><gt:gtCheckBox ID="chkXMMCCZCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="词组重复个数" /></td><td><gt:gtNumTextBox ID="txtCZCFGS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="产品重复" /></td><td><gt:gtCheckBox ID="chkCPCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="产品重复比例" /></td><td><gt:gtNumTextBox ID="txtCPCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel14" runat="server" Text="产品重复个数" /></td><td><gt:gtNumTextBox ID="txtCPCFGS" runat="server" /></td></tr>
        <tr><td>产品+数量重复</td><td><gt:gtCheckBox ID="chkCPSLCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel15" runat="server" Text="产品+数量重复个数" /></td><td><gt:gtNumTextBox ID="txtCPSLCFGS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel47" runat="server" Text="产品数量重复比例" /></td><td><gt:gtNumTextBox ID="txtCPSLCFBL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel48" runat="server" Text="仅型号规格重复" /></td><td><gt:gtCheckBox ID="chkJXHGGCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="型号规格重复比例" /></td><td><gt:gtNumTextBox ID="txtXHGGCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel16" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel33" runat="server" Text="不区分标准" /></td><td><gt:gtCheckedDropDownList ID="cbxCPCFXLBZ" runat="server" /></td></tr>
        <tr><td>产品分段重复</td><td><gt:gtCheckBox ID="chkCPFDCF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel32" runat="server" Text="明细条目差比例" /></td><td><gt:gtNumTextBox ID="txtMXTMCBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel34" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel37" runat="server" Text="明细分段数" /></td><td><gt:gtNumTextBox ID="txtMXFDS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel39" runat="server" Text="小于分段数重复比例" /></td><td><gt:gtNumTextBox ID="txtXYFDSCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel40" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel35" runat="server" Text="大于分段数重复比例" /></td><td><gt:gtNumTextBox ID="txtDYFDSCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel36" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="备案项目客户名称重复" /></td><td><gt:gtCheckBox ID="chkBAXMKHMC" runat="server" /></td></tr>
        <tr><td>备案项目名称重复</td><td><gt:gtCheckBox ID="chkBAXMMC" runat="server" /></td></tr>
        <tr><td>备案项目名称+销售员重复</td><td><gt:gtCheckBox ID="chkBAXMXSY" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel22" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="diyWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel23" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="diyWHSJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel24" runat="server" Text="APP查价筛选方式" /></td><td><gt:gtComboBox ID="cbxXSFS" runat="server" OnSelectedIndexChanged="OncbxXSFS_SelectChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel17" runat="server" Text="允许查看的产品目录" /></td><td><gt:gtCheckedDropDownList ID="cbxCPML" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="Gtlabel20" runat="server" Text="铜导体归属材料ID" /></td><td><gt:gtCheckedDropDownList ID="cbxTDTGSCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="Gtlabel21" runat="server" Text="铝导体归属材料ID" /></td><td><gt:gtCheckedDropDownList ID="cbxLDTGSCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="Gtlabel38" runat="server" Text="中标利润公式" /></td><td><gt:gtComboBox ID="cbxZBLRGS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel26" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblSYBJFL" runat="server" Text="适用报价分类" /></td><td><gt:gtComboBox ID="cbxSYBJFL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel28" runat="server" Text="价格表ID" /></td><td><gt:gtComboBox ID="cbxSYJGB" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel31" runat="server" Text="微信会员价格表ID" /></td><td><gt:gtComboBox ID="cbxWXHYJGBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel29" runat="server" Text="移动端审批样式" /></td><td><gt:gtComboBox ID="cbxBBYSXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel30" runat="server" Text="默认计算方式" /></td><td><gt:gtComboBox ID="cbxMRJSFS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="txtYZBLYZ" runat="server" Text="调整比例因子" /></td><td><gt:gtComboBox ID="cbxTZBLYZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTZBLYZZLX" runat="server" Text="调整比例因子因子值" /></td><td><gt:gtComboBox ID="cbxTZBLYZZLX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="txtKSDYZ" runat="server" Text="扣税点因子" /></td><td><gt:gtComboBox ID="cbxKSDYZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblKSDYZZLX" runat="server" Text="扣税点因子值" /></td><td><gt:gtComboBox ID="cbxKSDYZZLX" runat="server" /></td></tr>
        <tr><td>同步反馈至3版本</td><td><gt:gtCheckBox ID="chkTBFKZ3BB" runat="server" /></td></tr>
        <tr><td>反馈时自动生成工程项目</td><td><gt:gtCheckBox ID="chkFKSZDSCGCXM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWLQSTZBM" runat="server" Text="物料缺失通知部门" /></td><td><gt:gtCheckedDropDownList ID="cbxWLQSTZBM" runat="server" OnSelectedIndexChanged="OncbxWLQSTZBM_SelectChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWLQSTZR" runat="server" Text="物料缺失通知人" /></td><td><gt:gtCheckedDropDownList ID="cbxWLQSTZR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJGPSTZBM" runat="server" Text="物料缺失通知部门" /></td><td><gt:gtCheckedDropDownList ID="cbxJGPSTZBM" runat="server" OnSelectedIndexChanged="OncbxJGPSTZBM_SelectChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJGPSTZR" runat="server" Text="结构派生通知人" /></td><td><gt:gtCheckedDropDownList ID="cbxJGPSTZR" runat="server" /></td></tr>
        <tr><td>优先通知尺重表负责人</td><td><gt:gtCheckBox ID="chkYXTZCZBFZR" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel18" runat="server" Text="" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="trHG1" runat="server"><td runat="server"></td></tr>
        <tr id="trHG2" runat="server"><td runat="server"></td></tr>
        <tr id="txttr1" runat="server"><td runat="server"></td></tr>
        <tr id="trHG3" runat="server"><td runat="server"></td></tr>
        <tr id="trHG4" runat="server"><td runat="server"></td></tr>
        <tr id="trHG5" runat="server"><td runat="server"></td></tr>
        <tr id="tr1" runat="server"><td runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></td><td runat="server"><gt:gtCheckedDropDownList ID="cbx1" runat="server" /></td></tr>
        <tr id="trHG8" runat="server"><td runat="server"></td></tr>
        <tr id="trHG6" runat="server"><td runat="server"></td></tr>
        <tr id="trHG7" runat="server"><td runat="server"></td></tr>
        <tr id="trHG19" runat="server"><td runat="server"></td></tr>
        <tr id="trHG21" runat="server"><td runat="server"></td></tr>
        <tr><td id="tdWid" runat="server"></td><td id="tdWHR" runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDMDID" runat="server" />
    <asp:HiddenField ID="txtXZMXKXX" runat="server" />
    <asp:HiddenField ID="txtPLTJKXX" runat="server" />
</asp:Content>
