<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ4Query.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ4Query" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="调价表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJGBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="材料用量制定单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCLYLZDDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtXLXH" runat="server" Text="线缆型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtYZZYSZ" runat="server" Text="因子值已设置" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="drpYZZYSZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtYZZWSZ" runat="server" Text="因子值未设置" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="drpYZZWSZ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
