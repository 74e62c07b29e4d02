<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLWL_PLSZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLWL_PLSZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnConfirm" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnCancel" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtButton ID="btnRefreshCLMC" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshCLMC_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ContentTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblQuoteMaterial" runat="server" Text="报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxQuoteMaterial" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtMaterialName" runat="server" />
</asp:Content>
