<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJZJ_JSBC.aspx.cs" Inherits="BraraRia.CableSalesQuote.FreightFormulaInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnConfirm" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnCancel" runat="server" Text="取消" OnClick="btnQX_Click" />
    <asp:LinkButton ID="LinkYJ" runat="server" Text="运价" OnClick="LinkYJ_Click" />
    <asp:LinkButton ID="LinkYJU" runat="server" Text="运距" OnClick="LinkYJU_Click" />
    <asp:LinkButton ID="LinkYL" runat="server" Text="运率" OnClick="LinkYL_Click" />
    <asp:LinkButton ID="LinkYZ" runat="server" Text="运重" OnClick="LinkYZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYFJSGS" runat="server" Text="计算公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtYFJSGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
