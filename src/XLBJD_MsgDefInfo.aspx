<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MsgDefInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MsgDefInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblSMID" runat="server" Text="信息编号" /></td><td><gt:gtTextBox ID="txtSMID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ContentLabel" runat="server" Text="信息内容" /></td><td><gt:gtTextBox ID="ContentTextBox" CtrlName="txtSMNR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel18" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="WriteTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="ColumnCodeField" CtrlName="txtZDM" runat="server" />
</asp:Content>
