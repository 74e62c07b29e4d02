<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_PZGS.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PZGSMXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblEXCELLM" runat="server" Text="EXCEL栏目" /></td><td><gt:gtTextBox ID="txtEXCELLM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBJLM" runat="server" Text="报价栏目" /></td><td><gt:gtComboBox ID="cbxBJLM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBZ" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtPZXH" runat="server" />
    <asp:HiddenField ID="txtOLD_EXCELLM" runat="server" />
</asp:Content>
