<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJCPPJDWZLInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJCPPJDWZLInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblXLBJPJDWZL_XLXHID" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLBJPJDWZL_DYDJID" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLBJPJDWZL_XLGGID" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLBJPJDWZL_XLBZID" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxXLBZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblDWZL" runat="server" Text="单位重量" /></td><td><gt:gtNumTextBox ID="txtDWZL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBJCPJLDW" runat="server" Text="报价产品计量单位" /></td><td><gt:gtTextBox ID="txtBJCPJLDW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="cbxoldXLXHID" runat="server" />
    <asp:HiddenField ID="cbxoldDYDJID" runat="server" />
    <asp:HiddenField ID="txtoldXLGGID" runat="server" />
    <asp:HiddenField ID="cbxoldXLBZID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
