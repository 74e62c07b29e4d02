<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCLYL" runat="server" Text="btnCLYL" OnClick="btnCLYL_Click" />
    <gt:gtButton ID="btnRefresh1" runat="server" Text="btnRefresh1" />
    <asp:LinkButton ID="lblJGCZB" runat="server" Text="lblJGCZB" OnClick="lblJGCZB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>型号</td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" /></td></tr>
        <tr><td>txtLCZT</td><td><gt:gtTextBox ID="txtLCZT" runat="server" /></td></tr>
        <tr><td>规格</td><td><gt:gtTextBox ID="txtXLGGID" runat="server" OnTextChanged="txtXLGGID_TextChanged" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lbllblXLBZIDMH" runat="server" Text="lbllblXLBZIDMH" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblDYDJID" runat="server" Text="lblDYDJID" /></td></tr>
        <tr><td>cbxJGCZB</td><td><gt:gtComboBox ID="cbxJGCZB" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLID" runat="server" Text="lblWLID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblGCID" runat="server" Text="lblGCID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLMC" runat="server" Text="lblWLMC" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLGG" runat="server" Text="lblWLGG" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLTZ" runat="server" Text="lblWLTZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWLCL" runat="server" Text="lblWLCL" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblJLDW" runat="server" Text="lblJLDW" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblBZ" runat="server" Text="lblBZ" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHR" runat="server" Text="lblWHR" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblWHSJ" runat="server" Text="lblWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLBZID" runat="server" />
    <asp:HiddenField ID="txtOLD_CPWLID" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
    <asp:HiddenField ID="txtInsXLXLB" runat="server" />
    <asp:HiddenField ID="txtOldJGCZBID" runat="server" />
</asp:Content>
