<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YJYZTJInfo.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YJYZTJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="ConfirmButton" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <asp:LinkButton ID="linkYJ" runat="server" Text="linkYJ" OnClick="linkYJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>txtCLZZL</td><td><gt:gtNumTextBox ID="txtCLZZL" runat="server" /></td></tr>
        <tr><td>txtPJZPZ</td><td><gt:gtNumTextBox ID="txtPJZPZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td>txtYFDJ</td><td><gt:gtNumTextBox ID="txtYFDJ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblOLDYFJE" runat="server" Text="lblOLDYFJE" /></td></tr>
        <tr><td>txtJGBBJZJE</td><td><gt:gtNumTextBox ID="txtJGBBJZJE" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></td></tr>
        <tr><td>txtBZJD</td><td><gt:gtNumTextBox ID="txtBZJD" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblYZID" runat="server" Text="lblYZID" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblDW" runat="server" Text="lblDW" /></td></tr>
        <tr><td>chkYBJ</td><td><gt:gtCheckBox ID="chkYBJ" runat="server" /></td></tr>
        <tr><td>chkFWG</td><td><gt:gtCheckBox ID="chkFWG" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="trPJ" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtPFYZID" runat="server" />
</asp:Content>
