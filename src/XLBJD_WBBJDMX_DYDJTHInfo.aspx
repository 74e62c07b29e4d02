<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_DYDJTHInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDMX_DYDJTHInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="外部电压等级" /></td><td><gt:gtTextBox ID="txtWBDYDJID" runat="server" /></td></tr>
        <tr><td>旧外部电压等级</td><td><gt:gtTextBox ID="txtOLDWBDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="系统电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td>旧系统电压等级</td><td><gt:gtTextBox ID="txtOLDDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
