<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ConductorVoltageRange" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="模型编号" /></td><td><gt:gtComboBox ID="cbxMXBH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="调价因子编码" /></td><td><gt:gtTextBox ID="txtYZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="调价类型" /></td><td><gt:gtComboBox ID="cbxTJLX" runat="server" OnSelectedIndexChanged="cbxTJLX_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="调价因子名称" /></td><td><gt:gtTextBox ID="txtYZMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel14" runat="server" Text="默认调价范围" /></td><td><gt:gtCheckedDropDownList ID="drpMRTJFW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="调因子值方式" /></td><td><gt:gtCheckedDropDownList ID="cbxTYZZYZID" runat="server" OnSelectedIndexChanged="cbxTYZZYZID_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtComboBox ID="cbxTYZZFS" runat="server" /></td></tr>
        <tr><td>调价因子ID</td><td><gt:gtComboBox ID="cbxTJYZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJJFS" runat="server" Text="调价方式" /></td><td><gt:gtComboBox ID="cbxJJFS" runat="server" OnSelectedIndexChanged="cbxJJFS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJMK" runat="server" Text="调价模块" /></td><td><gt:gtComboBox ID="cbxTJMK" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="调价因素" /></td><td><gt:gtComboBox ID="cbxTJYS" runat="server" OnSelectedIndexChanged="cbxTJYS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="调价表" /></td><td><gt:gtComboBox ID="cbxJGBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel17" runat="server" Text="默认同步因子" /></td><td><gt:gtComboBox ID="cbxMRTBYZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel15" runat="server" Text="最小因子值" /></td><td><gt:gtNumTextBox ID="txtZXYZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel16" runat="server" Text="最大因子值" /></td><td><gt:gtNumTextBox ID="txtZDYZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="显示序号" /></td><td><gt:gtNumTextBox ID="txtXSXH" runat="server" /></td></tr>
        <tr><td>互斥</td><td><gt:gtCheckBox ID="chkHCBZ" runat="server" /></td></tr>
        <tr><td>不参与调价</td><td><gt:gtCheckBox ID="chkBCYTJ" runat="server" /></td></tr>
        <tr><td>按报价产品校验因子值</td><td><gt:gtCheckBox ID="chkABJCPJYYZZ" runat="server" /></td></tr>
        <tr><td>显示因子金额</td><td><gt:gtCheckBox ID="chkXSYZJE" runat="server" /></td></tr>
        <tr><td>启用工艺工序导航</td><td><gt:gtCheckBox ID="chkSFFZF" runat="server" /></td></tr>
        <tr><td>因子值只读</td><td><gt:gtCheckBox ID="chkYZZZD" runat="server" OnCheckedChanged="chkYZZZD_OnCheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td>因子值不为0</td><td><gt:gtCheckBox ID="chkYZZBT" runat="server" /></td></tr>
        <tr><td>报价手动调整反算因子值</td><td><gt:gtCheckBox ID="chkBJSDTZFSYZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="只读事务" /></td><td><gt:gtCheckedDropDownList ID="cbxZDWPIDLIST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="工作流事务" /></td><td><gt:gtCheckedDropDownList ID="cbxWPIDLIST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_MXBH" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZMC" runat="server" />
    <asp:HiddenField ID="txtOLD_TJYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_TYZZYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_JJFS" runat="server" />
</asp:Content>
