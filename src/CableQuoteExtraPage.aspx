<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableQuoteExtraPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteExtraPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="lblKZXXMC" runat="server" Text="lblKZXXMC" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblSJLX" runat="server" Text="lblSJLX" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblSRFS" runat="server" Text="lblSRFS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblSZXQSZ" runat="server" Text="lblSZXQSZ" /></td></tr>
        <tr><td>txtZFXQSZ</td><td><gt:gtTextBox ID="txtZFXQSZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMJLB" runat="server" Text="lblMJLB" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMJSQL" runat="server" Text="lblMJSQL" /></td></tr>
        <tr><td>必填</td><td><gt:gtCheckBox ID="chkBT" runat="server" /></td></tr>
        <tr><td>在列表中显示</td><td><gt:gtCheckBox ID="chkLBXS" runat="server" /></td></tr>
        <tr><td>显示宽度</td><td><gt:gtNumTextBox ID="txtWIDTH" runat="server" /></td></tr>
        <tr><td>显示行数</td><td><gt:gtNumTextBox ID="txtROWS" runat="server" /></td></tr>
        <tr><td>计量单位</td><td><gt:gtTextBox ID="txtJLDW" runat="server" /></td></tr>
        <tr><td>编辑顺序</td><td><gt:gtNumTextBox ID="txtBJSX" runat="server" /></td></tr>
        <tr><td>适用报价分类</td><td><gt:gtCheckedDropDownList ID="cbxSYBJFL" runat="server" /></td></tr>
        <tr><td>维护步骤</td><td><gt:gtCheckedDropDownList ID="cbxWHBZ" runat="server" /></td></tr>
        <tr><td>显示步骤</td><td><gt:gtCheckedDropDownList ID="cbxXSBZ" runat="server" /></td></tr>
        <tr><td>维护人</td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td>维护时间</td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtKZZD" runat="server" />
    <asp:HiddenField ID="txtQSZ_hid" runat="server" />
</asp:Content>
