<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CX_JGBMXInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CX_JGBMXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="序号" /></td><td><gt:gtNumTextBox ID="txtXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="型号" /></td><td><gt:gtTextBox ID="txtXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="标准" /></td><td><gt:gtTextBox ID="txtST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></td><td><gt:gtTextBox ID="txtDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="有效期始" /></td><td><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="有效期止" /></td><td><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="无税表价" /></td><td><gt:gtNumTextBox ID="txtWSCPJJ" runat="server" CtrlName="txtWSBJ" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="含税表价" /></td><td><gt:gtNumTextBox ID="txtCPJJ" runat="server" CtrlName="txtHSBJ" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <div id="divTZYZ" runat="server"></div>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_XH" runat="server" />
</asp:Content>
