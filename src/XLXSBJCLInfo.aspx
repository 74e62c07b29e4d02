<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BWXMLKB.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteMaterialPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblHQBDPL" runat="server" Text="行情变动频率" style="display:none" /></td><td><asp:TextBox ID="hidHQBDPL" runat="server" style="display:none" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="材料编码" /></td><td><gt:gtTextBox ID="txtBJCLID" runat="server" /></td></tr>
        <tr><td>确认</td><td><gt:gtCheckBox ID="chkQR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="报价行情" /></td><td><gt:gtComboBox ID="cbxBJHQ" runat="server" /></td></tr>
        <tr><td>材料行情分段</td><td><gt:gtCheckBox ID="chkCLHQFD" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBJCLMC" runat="server" Text="材料名称" /></td><td><gt:gtTextBox ID="txtBJCLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblZZSL" runat="server" Text="增值税率%" /></td><td><gt:gtNumTextBox ID="txtZZSL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblZZSLTag" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblJGYL" runat="server" Text="加工原报价材料ID" /></td><td><gt:gtComboBox ID="cbxJGYBJCLID" runat="server" /></td></tr>
        <tr><td>报价计重</td><td><gt:gtCheckBox ID="chkBJJZ" runat="server" OnCheckedChanged="chkBJJZ_CheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td>计铜重</td><td><gt:gtCheckBox ID="chkJTZ" runat="server" OnCheckedChanged="chkJTZ_CheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td>计铝重</td><td><gt:gtCheckBox ID="chkJLZ" runat="server" OnCheckedChanged="chkJLZ_CheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCGY" runat="server" Text="采购员" /></td><td><gt:gtTextBox ID="txtCGY" runat="server" /></td></tr>
        <tr><td>行情变动频率</td><td><gt:gtTextBox ID="txtHQBDPL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="主材市场" /></td><td><gt:gtComboBox ID="cbxZCSC" runat="server" OnSelectedIndexChanged="OncbxZCSCSelectedChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="主材市场品种" /></td><td><gt:gtComboBox ID="cbxZCSCPZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="启用日期" /></td><td><gt:gtDateTimeTextBox ID="datQYRQ" runat="server" /></td></tr>
        <tr><td>停用标志</td><td><gt:gtCheckBox ID="chkTYBZ" runat="server" OnCheckedChanged="chkTYBZ_CheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="停用日期" /></td><td><gt:gtDateTimeTextBox ID="datTYRQ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBZ" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOldBJCLID" runat="server" />
    <asp:HiddenField ID="txtOLDCLHQFD" runat="server" />
    <asp:HiddenField ID="txtOLDZZSL" runat="server" />
    <asp:HiddenField ID="txtOldTYBZ" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDJTZ" runat="server" />
    <asp:HiddenField ID="txtOLDJLZ" runat="server" />
</asp:Content>
