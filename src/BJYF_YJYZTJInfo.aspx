<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YJYZTJInfo.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YJYZTJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="ConfirmButton" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <asp:LinkButton ID="linkYJ" runat="server" Text="linkYJ" OnClick="linkYJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td><td><gt:gtNumTextBox ID="txtCLZZL" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPJZPZ" runat="server" Text="lblPJZPZ" /></td><td><gt:gtNumTextBox ID="txtPJZPZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblPJZPZ_DW" runat="server" Text="lblPJZPZ_DW" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="总重量" /></td><td><gt:gtNumTextBox ID="txtZZL" runat="server" OnTextChanged="txtZZL_TextChanged" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblOLDZZL" runat="server" Text="lblOLDZZL" /></td></tr>
        <tr><td><gt:gtLabel ID="linkYJMH" runat="server" Text="linkYJMH" /></td><td><gt:gtNumTextBox ID="txtYFDJ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td><td><gt:gtNumTextBox ID="txtYFJE" runat="server" OnTextChanged="txtYFJE_TextChanged" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblYFJSGS" runat="server" Text="lblYFJSGS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblOLDYFJE" runat="server" Text="lblOLDYFJE" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBJZJE" runat="server" Text="lblBJZJE" /></td><td><gt:gtNumTextBox ID="txtJGBBJZJE" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></td><td><gt:gtNumTextBox ID="txtYFBJZJE" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td><td><gt:gtNumTextBox ID="txtBZJD" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></td></tr>
        <tr><td><gt:gtLabel ID="lblYZID" runat="server" Text="综合加点" /></td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblDW" runat="server" Text="lblDW" /></td></tr>
        <tr><td><gt:gtLabel ID="lblOLDYZZ" runat="server" Text="lblOLDYZZ" /></td><td><gt:gtCheckBox ID="chkYBJ" runat="server" /></td></tr>
        <tr><td>chkWG</td><td><gt:gtCheckBox ID="chkWG" runat="server" /></td></tr>
        <tr><td>chkFWG</td><td><gt:gtCheckBox ID="chkFWG" runat="server" /></td></tr>
    </table>
    <table>
        <tr id="trPJ" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtPFYZID" runat="server" />
</asp:Content>
