<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJPF_ZPList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJPF_ZPList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQKPF" runat="server" Text="btnQKPF" OnClick="btnQKPF_Click" />
    <asp:LinkButton ID="newXLWJ" runat="server" Text="newXLWJ" OnClick="newXLWJ_Click" />
    <asp:LinkButton ID="lblZDZPCD" runat="server" Text="lblZDZPCD" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXSSX</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSX" runat="server" Text="lblXSSX" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtBJCP</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXLWJ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtXLWJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJMSMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJMSMH" runat="server" Text="lblBJMSMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDW_M</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_M" runat="server" Text="lblDW_M" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtPFYZZ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZXWQBS</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZXWQBS" runat="server" Text="lblZXWQBS" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtZDZPCD</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDZPCD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblPJZJE</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZJE" runat="server" Text="lblPJZJE" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDW_PJZJE</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_PJZJE" runat="server" Text="lblDW_PJZJE" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtFDYQ</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFDYQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtZXZPCD</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZXZPCD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblPJZPZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZPZ" runat="server" Text="lblPJZPZ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDW_PJZPZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_PJZPZ" runat="server" Text="lblDW_PJZPZ" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtXTCPBJYZ" runat="server" />
    <asp:HiddenField ID="txtXLGGID" runat="server" />
    <asp:HiddenField ID="txtDYDJID" runat="server" />
    <asp:HiddenField ID="txtDWZL" runat="server" />
    <asp:HiddenField ID="txtNewXLWJ" runat="server" />
    <asp:HiddenField ID="txtPJHS" runat="server" />
</asp:Content>
