<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="CLYLZDSQ_MailInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQ_MAILInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnYJGT" runat="server" Text="邮件沟通" OnClick="btnYJGT_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">沟通内容</asp:TableCell><asp:TableCell runat="server"><gt:gtHTMLEditor ID="txtGTGC" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtAFID" runat="server" />
</asp:Content>
