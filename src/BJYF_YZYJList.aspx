<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YZYJ.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YZYJList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQX" runat="server" Text="btnQX" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXSSX</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSX" runat="server" Text="lblXSSX" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZDYFDW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYFDW" runat="server" Text="lblZDYFDW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXZQH</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXZQH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYF</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYF" runat="server" Text="lblYF" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYF_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYF_DW" runat="server" Text="lblYF_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZ" runat="server" OnTextChanged="txtYZ_TextChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYJ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ" runat="server" Text="lblYJ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYJ_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ_DW" runat="server" Text="lblYJ_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYL</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCLZZL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCLZZL" runat="server" Text="lblCLZZL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCZZL_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCZZL_DW" runat="server" Text="lblCZZL_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYFJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtBJZJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtYFJSGS" runat="server" />
</asp:Content>
