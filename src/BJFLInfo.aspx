<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJFLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnSZ" runat="server" Text="btnSZ" OnClick="btnSZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价分类号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示序号</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtXSXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价分类名称</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价分类特征码</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJFLTZM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel8</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel9</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">锁定价格表材料行情范围</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkSDJGBCLHQFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel13</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">不按标准覆盖电压</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBABZFGDY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号按报价次数倒排</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXHABJCSDP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel47</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel47" runat="server" Text="GtLabel47" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel20</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel20" runat="server" Text="GtLabel20" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel21</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel21" runat="server" Text="GtLabel21" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel39</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel39" runat="server" Text="GtLabel39" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel40</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel40" runat="server" Text="GtLabel40" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel27</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel27" runat="server" Text="GtLabel27" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价默认小数位数</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCPBJMRXSWS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">录入因子</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxLRYZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel46</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel46" runat="server" Text="GtLabel46" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel45</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel45" runat="server" Text="GtLabel45" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel7</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel12</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJLJJCLLX</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJLJJCLLX" runat="server" Text="lblBJLJJCLLX" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZDXJQZBJDFL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDXJQZBJDFL" runat="server" Text="lblZDXJQZBJDFL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel24</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="GtLabel24" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">最低限价价差率公式</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxZDXJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">意向价价差率公式</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxYXJJCLLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtJSJGS</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJSJGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel35</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel35" runat="server" Text="GtLabel35" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示意向价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSYXJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示最低限价</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSDZXJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示价格表表价价差额</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSJGBBJJCE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示包号</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSBH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel29</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel29" runat="server" Text="GtLabel29" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示调整报价金额</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSTZBJJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">默认查库存</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkMRCKC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整价格表表价</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZJGBBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">价格表表价别名</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBBJBM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel37</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel37" runat="server" Text="GtLabel37" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel42</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="GtLabel42" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel36</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel36" runat="server" Text="GtLabel36" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel41</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel41" runat="server" Text="GtLabel41" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel15</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel16</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel34</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel34" runat="server" Text="GtLabel34" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">铜铝价调整默认更新其他材料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTLJTZGXQTCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">记录报价单行情</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJLBJDHQ" runat="server" OnCheckedChanged="chkJLBJDHQ_CheckedChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel23</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="GtLabel23" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">调整材料行情</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTZCLHQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel31</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel31" runat="server" Text="GtLabel31" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">重量关注材料</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxZLGZCLS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价含运费</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJHYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">运费物料ID</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxYFWLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">启用日期</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datQYSJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel11</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel18</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="GtLabel18" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAttachList ID="altAttachList" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtBJDYBJTXS" runat="server" />
    <asp:HiddenField ID="txtZDXJJCLTXS" runat="server" />
    <asp:HiddenField ID="txtJSJGSValue" runat="server" />
    <asp:HiddenField ID="txtOLD_LBJCLID" runat="server" />
    <asp:HiddenField ID="txtFJS" runat="server" />
</asp:Content>
