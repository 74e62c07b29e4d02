<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BJSMInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BJSMInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="ConfirmButton" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" />
    <asp:Button ID="btnOK" runat="server" Text="btnOK" />
    <asp:Button ID="btnRefresh" runat="server" Text="btnRefresh" />
    <asp:LinkButton ID="lblCYSM" runat="server" Text="lblCYSM" OnClick="lblCYSM_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="HeaderLabel" runat="server" Text="HeaderLabel" /></td><td><gt:gtComboBox ID="CommonRemarkCombo" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="RemarkLabel" runat="server" Text="RemarkLabel" /></td><td><gt:gtTextBox ID="RemarkTextBox" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
