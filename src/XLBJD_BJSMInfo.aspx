<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BJSMInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BJSMInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
    <asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnOK_OnClick" />
    <asp:Button ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_OnClick" />
    <asp:LinkButton ID="lblCYSM" runat="server" Text="常用说明" OnClick="lblCYSM_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="LayoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="HeaderLabel" runat="server" Text="常用说明" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CommonRemarkCombo" runat="server" OnSelectedIndexChanged="cbxCYSM_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="RemarkLabel" runat="server" Text="报价说明" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="RemarkTextBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
