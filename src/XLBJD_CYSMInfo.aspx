<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CYSMInfo.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CYSMInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="lblSMID" runat="server" Text="意见编号" /></td><td><gt:gtTextBox ID="txtSMID" runat="server" /></td></tr>
        <tr><td>默认标志</td><td><gt:gtCheckBox ID="DefaultCheckBox" CtrlName="chkMRBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="说明主题" /></td><td><gt:gtTextBox ID="SubjectBox" CtrlName="txtSMZT" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ContentLabel" runat="server" Text="说明内容" /></td><td><gt:gtTextBox ID="ContentBox" CtrlName="txtSMNR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="CustomerLabel" runat="server" Text="客户" /></td><td><gt:gtTextBox ID="CustomerBox" CtrlName="txtKH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="MaintainerLabel" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="MaintainTimeLabel" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MaintainTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="RemarkTypeField" CtrlName="txtZDM" runat="server" />
</asp:Content>
