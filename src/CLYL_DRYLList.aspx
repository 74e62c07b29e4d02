<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_DRYLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_DRYLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>工厂</td><td><gt:gtComboBox ID="cbxGCID" runat="server" /></td></tr>
        <tr><td>cbxPIID</td><td><gt:gtCheckedDropDownList ID="cbxPIID" runat="server" /></td></tr>
        <tr><td>txtCP_WLID</td><td><gt:gtTextBox ID="txtCP_WLID" runat="server" /></td></tr>
        <tr><td>txtCPWLMC</td><td><gt:gtTextBox ID="txtCPWLMC" runat="server" /></td></tr>
        <tr><td>txtCPWLGG</td><td><gt:gtTextBox ID="txtCPWLGG" runat="server" /></td></tr>
        <tr><td>物料ID</td><td><gt:gtTextBox ID="txtWLID" runat="server" /></td></tr>
        <tr><td>物料名称</td><td><gt:gtTextBox ID="txtWLMC" runat="server" /></td></tr>
        <tr><td>规格型号</td><td><gt:gtTextBox ID="txtWLGG" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="MaterialGrid" runat="server" AutoGenerateColumns="True" />
    <gt:gtPagePanel ID="MaterialPage" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
