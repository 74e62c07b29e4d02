<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableQuoteExtraPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteExtraPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblKZXXMC" runat="server" Text="附加信息名称" /></td><td><gt:gtTextBox ID="txtKZXXMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblSJLX" runat="server" Text="数据类型" /></td><td><gt:gtComboBox ID="cbxSJLX" runat="server" OnSelectedIndexChanged="cbxSJLX_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblSRFS" runat="server" Text="输入方式" /></td><td><gt:gtComboBox ID="cbxSRFS" runat="server" OnSelectedIndexChanged="cbxSRFS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblSZXQSZ" runat="server" Text="缺省值" /></td><td><gt:gtNumTextBox ID="txtSZXQSZ" runat="server" /></td></tr>
        <tr><td></td><td><gt:gtTextBox ID="txtZFXQSZ" runat="server" /></td></tr>
        <tr><td></td><td><gt:gtDateTimeTextBox ID="datRQXQSZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMJLB" runat="server" Text="枚举列表" /></td><td><gt:gtTextBox ID="txtMJLB" runat="server" OnTextChanged="txtMJLB_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMJSQL" runat="server" Text="SQL命令" /></td><td><gt:gtTextBox ID="txtMJSQL" runat="server" OnTextChanged="txtMJSQL_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td>必填</td><td><gt:gtCheckBox ID="chkBT" runat="server" /></td></tr>
        <tr><td>查询条件</td><td><gt:gtCheckBox ID="chkCXTJ" runat="server" /></td></tr>
        <tr><td>在列表中显示</td><td><gt:gtCheckBox ID="chkLBXS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWIDTH" runat="server" Text="显示宽度" /></td><td><gt:gtNumTextBox ID="txtWIDTH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="显示行数" /></td><td><gt:gtNumTextBox ID="txtROWS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJLDW" runat="server" Text="计量单位" /></td><td><gt:gtTextBox ID="txtJLDW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="编辑顺序" /></td><td><gt:gtNumTextBox ID="txtBJSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="适用报价分类" /></td><td><gt:gtCheckedDropDownList ID="cbxSYBJFL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="维护步骤" /></td><td><gt:gtCheckedDropDownList ID="cbxWHBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="显示步骤" /></td><td><gt:gtCheckedDropDownList ID="cbxXSBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtKZZD" runat="server" />
    <asp:HiddenField ID="txtBH" runat="server" />
    <asp:HiddenField ID="txtQSZ_hid" runat="server" />
</asp:Content>
