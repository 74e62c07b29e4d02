<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XHJDDZBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XHJDDZBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel45" runat="server" Text="GtLabel45" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel46" runat="server" Text="GtLabel46" /></td></tr>
        <tr><td>txtBJDXLXHID</td><td><gt:gtTextBox ID="txtBJDXLXHID" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel43" runat="server" Text="GtLabel43" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel26" runat="server" Text="GtLabel26" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel27" runat="server" Text="GtLabel27" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel28" runat="server" Text="GtLabel28" /></td></tr>
        <tr><td>阻燃A级(%)</td><td><gt:gtNumTextBox ID="txtZA" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblXH" runat="server" Text="lblXH" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel20" runat="server" Text="GtLabel20" /></td></tr>
        <tr><td>阻水</td><td><gt:gtNumTextBox ID="txtZS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ2" runat="server" Text="lblTJYZ2" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td></tr>
        <tr><td>耐温90℃(%)</td><td><gt:gtNumTextBox ID="txt90" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel31" runat="server" Text="GtLabel31" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel32" runat="server" Text="GtLabel32" /></td></tr>
        <tr><td>阻燃C级(%)</td><td><gt:gtNumTextBox ID="txtZC" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ8" runat="server" Text="lblTJYZ8" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></td></tr>
        <tr><td>22铠装</td><td><gt:gtNumTextBox ID="txt22KZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ4" runat="server" Text="lblTJYZ4" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></td></tr>
        <tr><td>绞型(%)</td><td><gt:gtNumTextBox ID="txtS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel35" runat="server" Text="GtLabel35" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel36" runat="server" Text="GtLabel36" /></td></tr>
        <tr><td>低烟无卤(%)</td><td><gt:gtNumTextBox ID="txtWDZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ10" runat="server" Text="lblTJYZ10" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel17" runat="server" Text="GtLabel17" /></td></tr>
        <tr><td>辐照</td><td><gt:gtNumTextBox ID="txtF" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel19" runat="server" Text="GtLabel19" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel21" runat="server" Text="GtLabel21" /></td></tr>
        <tr><td>防鼠(%)</td><td><gt:gtNumTextBox ID="txtFS" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel39" runat="server" Text="GtLabel39" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel40" runat="server" Text="GtLabel40" /></td></tr>
        <tr><td>七芯(%)</td><td><gt:gtNumTextBox ID="txtQX" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel22" runat="server" Text="GtLabel22" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel23" runat="server" Text="GtLabel23" /></td></tr>
        <tr><td>62铠装</td><td><gt:gtNumTextBox ID="txt62KZ" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblYZZJSFS" runat="server" Text="lblYZZJSFS" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ9" runat="server" Text="lblTJYZ9" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblCLCBJD" runat="server" Text="lblCLCBJD" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDBJDXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DZHDYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMSX" runat="server" />
</asp:Content>
