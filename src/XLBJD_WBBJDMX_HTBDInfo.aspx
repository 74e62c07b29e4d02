<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJDR.cs" Inherits="BraraRia.CableSalesQuote.ExternalQuoteContractImportPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="OkButton" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="LayoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SupplierLabel" runat="server" Text="合同编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtHTBH" runat="server" OnTextChanged="txtHTBH_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">合同名称</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtHTMC" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
