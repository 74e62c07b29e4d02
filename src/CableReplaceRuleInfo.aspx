<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableReplaceRuleInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableReplaceRuleInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabelTHQ" runat="server" Text="替换前型号" /></td><td><gt:gtTextBox ID="txtBeforeModel" CtrlName="txtTHQGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabelTHH" runat="server" Text="替换后型号" /></td><td><gt:gtTextBox ID="txtAfterModel" CtrlName="txtTHHGGZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datMaintainTime" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <gt:gtHiddenField ID="txtSerialNo" CtrlName="txtXH" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="txtReplaceType" CtrlName="txtTHLX" runat="server" />
</asp:Content>
