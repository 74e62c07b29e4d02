<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="TJYZJDKCBQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.AdjustmentFactorExpansionQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="扩充前线缆型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKCQXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">扩充前型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chKCQXHJQPP" CtrlName="chkKCQXHJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="扩充后线缆型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKCHXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">扩充后型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chKCHXHJQPP" CtrlName="chkKCHXHJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell1" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
