<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="DDGL_ZHCPBGL_WYFTZLKCGHVIEW_SwitchBJ.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLJGB_PLDRQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblXLXHID" runat="server" Text="系统型号" /></td><td><gt:gtTextBox ID="txtXLXHID" runat="server" /></td></tr>
        <tr><td>chkXLXHIDJQPP</td><td><gt:gtCheckBox ID="chkXLXHIDJQPP" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLGGID" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td>chkXLGGIDJQPP</td><td><gt:gtCheckBox ID="chkXLGGIDJQPP" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblST" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBZMC" runat="server" Text="lblBZMC" /></td><td><gt:gtTextBox ID="txtBZMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></td><td><gt:gtComboBox ID="cbxGYFLSSGC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></td><td><gt:gtCheckedDropDownList ID="cbxJGCZB" runat="server" /></td></tr>
        <tr><td>chkFJDDZB</td><td><gt:gtCheckBox ID="chkFJDDZB" runat="server" /></td></tr>
        <tr><td>chkJCXFDZBZ</td><td><gt:gtCheckBox ID="chkJCXFDZBZ" runat="server" /></td></tr>
    </table>
    <asp:Table runat="server">
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell2" runat="server" /><asp:TableCell ID="TableCell1" runat="server" /><asp:TableCell ID="TableCell4" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
