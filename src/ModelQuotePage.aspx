<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="ModelQuotePage.aspx.cs" Inherits="BraraRia.CableSalesQuote.ModelQuotePage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <asp:LinkButton ID="lblDWZS" runat="server" Text="lblDWZS" OnClick="lblDWZS_Click" />
    <asp:LinkButton ID="lblXHJDDZB" runat="server" Text="lblXHJDDZB" OnClick="lblXHJDDZB_Click" />
    <asp:LinkButton ID="lblJJYZ01" runat="server" Text="lblJJYZ01" />
    <asp:LinkButton ID="lblJJYZ03" runat="server" Text="lblJJYZ03" />
    <asp:LinkButton ID="lblJJYZ05" runat="server" Text="lblJJYZ05" />
    <asp:LinkButton ID="lblJJYZ07" runat="server" Text="lblJJYZ07" />
    <asp:LinkButton ID="lblJJYZ09" runat="server" Text="lblJJYZ09" />
    <asp:LinkButton ID="lblSY01" runat="server" Text="lblSY01" />
    <asp:LinkButton ID="lblSY03" runat="server" Text="lblSY03" />
    <asp:LinkButton ID="lblSY05" runat="server" Text="lblSY05" />
    <asp:LinkButton ID="lblSY07" runat="server" Text="lblSY07" />
    <asp:LinkButton ID="lblSY09" runat="server" Text="lblSY09" />
    <asp:LinkButton ID="lblSY11" runat="server" Text="lblSY11" />
    <asp:LinkButton ID="lblSY13" runat="server" Text="lblSY13" />
    <asp:LinkButton ID="lblSY15" runat="server" Text="lblSY15" />
    <asp:LinkButton ID="lblSY17" runat="server" Text="lblSY17" />
    <asp:LinkButton ID="lblSY19" runat="server" Text="lblSY19" />
    <asp:LinkButton ID="lblBJYZ01" runat="server" Text="lblBJYZ01" />
    <asp:LinkButton ID="lblBJYZ03" runat="server" Text="lblBJYZ03" />
    <asp:LinkButton ID="lblBJYZ05" runat="server" Text="lblBJYZ05" />
    <asp:LinkButton ID="lblBJYZ07" runat="server" Text="lblBJYZ07" />
    <asp:LinkButton ID="lblBJYZ09" runat="server" Text="lblBJYZ09" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJFLID</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJFLID" runat="server" Text="lblBJFLID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXLXHID</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="lblXLXHID" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCPML</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCPML" runat="server" Text="lblCPML" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblXHJDDZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXHJDDZ" runat="server" Text="lblXHJDDZ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblMH" runat="server" Text="lblMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblJGBTJYZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblJGBTJYZ" runat="server" Text="lblJGBTJYZ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblSYJGB</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblSYJGB" runat="server" Text="lblSYJGB" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblBJDTJYZ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblBJDTJYZ" runat="server" Text="lblBJDTJYZ" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trCPMLSpace" runat="server"><td runat="server"></td></tr>
        <tr id="trXHJDDZBSpace" runat="server"><td runat="server"></td></tr>
        <tr id="trJGMLLine" runat="server"><td runat="server"></td></tr>
        <tr id="trJGML" runat="server"><td runat="server"></td></tr>
        <tr id="trJJYZ1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trJJYZ2" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB2" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB3Space" runat="server"><td runat="server"></td></tr>
        <tr id="trSYJGB4" runat="server"><td runat="server"></td></tr>
        <tr id="trBJYZ1Space" runat="server"><td runat="server"></td></tr>
        <tr id="trBJYZ2" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
