<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="StructureWeightImportPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.StructureWeightImportPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnImport" runat="server" Text="btnImport" OnClick="btnImport_Click" />
    <gt:gtToolButton ID="btnCancel" runat="server" Text="btnCancel" OnClick="btnCancel_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td><td><gt:gtComboBox ID="cbxImportContent" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblFileName" runat="server" Text="lblFileName" /></td><td><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></td></tr>
        <tr><td>chkSheet</td><td><gt:gtCheckBox ID="chkSheet" runat="server" OnCheckedChanged="chkSheet_CheckedChanged" /></td></tr>
        <tr><td>cbxSheetList</td><td><gt:gtComboBox ID="cbxSheetList" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTitle" runat="server" Text="lblTitle" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblMaterialHint" runat="server" Text="lblMaterialHint" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtLastPath" runat="server" />
    <asp:HiddenField ID="txtReturn" runat="server" />
</asp:Content>
