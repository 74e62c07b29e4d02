<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_JGCZB.cs" Inherits="BraraRia.CableSalesQuote.CLYL_JGCZBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ItemTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">ItemCodeDropDown</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="ItemCodeDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">PriceLevelDropDown</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="PriceLevelDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">StructureFilterBox</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="StructureFilterBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">StructureDropDown</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="StructureDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">OnlyUnassignedCheck</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OnlyUnassignedCheck" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
