<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnBJYXMSZ" runat="server" Text="btnBJYXMSZ" OnClick="btnBJYXMSZ_Click" />
    <gt:gtButton ID="btnTSCZ" runat="server" Text="btnTSCZ" OnClick="btnTSCZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>客户检索来源</td><td><gt:gtComboBox ID="cbxKHJSLY" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td>项目必填</td><td><gt:gtCheckBox ID="chkXMBT" runat="server" /></td></tr>
        <tr><td>新增客户要求</td><td><gt:gtComboBox ID="cbxXZKHYQ" runat="server" /></td></tr>
        <tr><td>新增项目要求</td><td><gt:gtComboBox ID="cbxXZXMYQ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMRXLBZ" runat="server" Text="lblMRXLBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMRDYDJ" runat="server" Text="lblMRDYDJ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabelJCJLDWS" runat="server" Text="GtLabelJCJLDWS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabelZDYJLDWS" runat="server" Text="GtLabelZDYJLDWS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabelBJSFTJFS" runat="server" Text="GtLabelBJSFTJFS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel25" runat="server" Text="GtLabel25" /></td></tr>
        <tr><td>显示产品目录</td><td><gt:gtCheckBox ID="chkXSCPML" runat="server" /></td></tr>
        <tr><td>不清空调整最低限价</td><td><gt:gtCheckBox ID="chkBQKTZZDXJ" runat="server" /></td></tr>
        <tr><td>复制重置因子值</td><td><gt:gtComboBox ID="cbxFZCHYZZ" runat="server" /></td></tr>
        <tr><td>chkZJBJ</td><td><gt:gtCheckBox ID="chkZJBJ" runat="server" /></td></tr>
        <tr><td>chkFZDR</td><td><gt:gtCheckBox ID="chkFZDR" runat="server" /></td></tr>
        <tr><td>chkQDDR</td><td><gt:gtCheckBox ID="chkQDDR" runat="server" /></td></tr>
        <tr><td>chkWBBJD</td><td><gt:gtCheckBox ID="chkWBBJD" runat="server" /></td></tr>
        <tr><td>chkWBPIC</td><td><gt:gtCheckBox ID="chkWBPIC" runat="server" /></td></tr>
        <tr><td>chkHTDR</td><td><gt:gtCheckBox ID="chkHTDR" runat="server" /></td></tr>
        <tr><td>chkWXCJD</td><td><gt:gtCheckBox ID="chkWXCJD" runat="server" /></td></tr>
        <tr><td>chkBYDCP</td><td><gt:gtCheckBox ID="chkBYDCP" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblPLTJKXX" runat="server" Text="lblPLTJKXX" /></td></tr>
        <tr><td>chkBJXF</td><td><gt:gtCheckBox ID="chkBJXF" runat="server" /></td></tr>
        <tr><td>附件上传格式</td><td><gt:gtTextBox ID="txtZCFJGS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblAJGBLR" runat="server" Text="lblAJGBLR" /></td></tr>
        <tr><td>规格精确筛选</td><td><gt:gtCheckBox ID="chkGGJQSX" runat="server" /></td></tr>
        <tr><td>编码要素</td><td><gt:gtCheckedDropDownList ID="cbxBMYSLIST" runat="server" /></td></tr>
        <tr><td>审价员</td><td><gt:gtCheckedDropDownList ID="cbxSJY" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXJY" runat="server" Text="lblXJY" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblHJY" runat="server" Text="lblHJY" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTBJCLID" runat="server" Text="lblTBJCLID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblLBJCLID" runat="server" Text="lblLBJCLID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel27" runat="server" Text="GtLabel27" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblCPLJGS" runat="server" Text="lblCPLJGS" /></td></tr>
        <tr><td>价格表默认不生效</td><td><gt:gtCheckBox ID="chkJGBMRBSX" runat="server" /></td></tr>
        <tr><td>基价复盘</td><td><gt:gtCheckBox ID="chkJGBJJFP" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblYJTZRYLIST" runat="server" Text="lblYJTZRYLIST" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWBPPZXSX" runat="server" Text="lblWBPPZXSX" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblKSDREJCD" runat="server" Text="lblKSDREJCD" /></td></tr>
        <tr><td>启用报价产品辅助检索</td><td><gt:gtCheckBox ID="chkQYBJCPFZJS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabelDZBM" runat="server" Text="GtLabelDZBM" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblZDR" runat="server" Text="lblZDR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel41" runat="server" Text="GtLabel41" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblSYBJFL" runat="server" Text="lblSYBJFL" /></td></tr>
        <tr><td>自动撞单</td><td><gt:gtCheckBox ID="chkZDZD" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel42" runat="server" Text="GtLabel42" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel44" runat="server" Text="GtLabel44" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel45" runat="server" Text="GtLabel45" /></td></tr>
        <tr><td>撞单确认环节</td><td><gt:gtCheckedDropDownList ID="cbxZDQRHJ" runat="server" /></td></tr>
        <tr><td>不校验</td><td><gt:gtCheckedDropDownList ID="cbxBJY" runat="server" /></td></tr>
        <tr><td>客户+销售员相撞</td><td><gt:gtCheckBox ID="chkKHXSY" runat="server" /></td></tr>
        <tr><td>客户+客户名称重复</td><td><gt:gtCheckBox ID="chkKHMCCF" runat="server" /></td></tr>
        <tr><td>客户名称项目名称重复</td><td><gt:gtCheckBox ID="chkKHMCXMMCCF" runat="server" /></td></tr>
        <tr><td>项目名称重复</td><td><gt:gtCheckBox ID="chkXMMCCF" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel19" runat="server" Text="GtLabel19" /></td></tr>
        <tr><td>产品重复</td><td><gt:gtCheckBox ID="chkCPCF" runat="server" /></td></tr>
        <tr><td>产品重复比例</td><td><gt:gtNumTextBox ID="txtCPCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></td></tr>
        <tr><td>产品+数量重复</td><td><gt:gtCheckBox ID="chkCPSLCF" runat="server" /></td></tr>
        <tr><td>产品+数量重复个数</td><td><gt:gtNumTextBox ID="txtCPSLCFGS" runat="server" /></td></tr>
        <tr><td>产品数量重复比例</td><td><gt:gtNumTextBox ID="txtCPSLCFBL" runat="server" /></td></tr>
        <tr><td>仅型号规格重复</td><td><gt:gtCheckBox ID="chkJXHGGCF" runat="server" /></td></tr>
        <tr><td>型号规格重复比例</td><td><gt:gtNumTextBox ID="txtXHGGCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel33" runat="server" Text="GtLabel33" /></td></tr>
        <tr><td>产品分段重复</td><td><gt:gtCheckBox ID="chkCPFDCF" runat="server" /></td></tr>
        <tr><td>明细条目差比例</td><td><gt:gtNumTextBox ID="txtMXTMCBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel37" runat="server" Text="GtLabel37" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel39" runat="server" Text="GtLabel39" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel40" runat="server" Text="GtLabel40" /></td></tr>
        <tr><td>大于分段数重复比例</td><td><gt:gtNumTextBox ID="txtDYFDSCFBL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></td></tr>
        <tr><td>备案项目名称重复</td><td><gt:gtCheckBox ID="chkBAXMMC" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel22" runat="server" Text="GtLabel22" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel23" runat="server" Text="GtLabel23" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel24" runat="server" Text="GtLabel24" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel17" runat="server" Text="GtLabel17" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="Gtlabel20" runat="server" Text="Gtlabel20" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="Gtlabel21" runat="server" Text="Gtlabel21" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="Gtlabel38" runat="server" Text="Gtlabel38" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel26" runat="server" Text="GtLabel26" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel28" runat="server" Text="GtLabel28" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel31" runat="server" Text="GtLabel31" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel29" runat="server" Text="GtLabel29" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel30" runat="server" Text="GtLabel30" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="txtYZBLYZ" runat="server" Text="txtYZBLYZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTZBLYZZLX" runat="server" Text="lblTZBLYZZLX" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="txtKSDYZ" runat="server" Text="txtKSDYZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblKSDYZZLX" runat="server" Text="lblKSDYZZLX" /></td></tr>
        <tr><td>同步反馈至3版本</td><td><gt:gtCheckBox ID="chkTBFKZ3BB" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLQSTZBM" runat="server" Text="lblWLQSTZBM" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLQSTZR" runat="server" Text="lblWLQSTZR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblJGPSTZBM" runat="server" Text="lblJGPSTZBM" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblJGPSTZR" runat="server" Text="lblJGPSTZR" /></td></tr>
        <tr><td>优先通知尺重表负责人</td><td><gt:gtCheckBox ID="chkYXTZCZBFZR" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
    </table>
    <table>
        <tr id="trHG1" runat="server"><td runat="server"></td></tr>
        <tr id="txttr1" runat="server"><td runat="server"></td></tr>
        <tr id="trHG3" runat="server"><td runat="server"></td></tr>
        <tr id="trHG6" runat="server"><td runat="server"></td></tr>
        <tr id="trHG19" runat="server"><td runat="server"></td></tr>
        <tr><td id="tdWid" runat="server"></td><td id="tdWHR" runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtXZMXKXX" runat="server" />
</asp:Content>
