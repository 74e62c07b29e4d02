<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ6Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ6Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">FromCostSheetCheckBox</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="FromCostSheetCheckBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">ModelComboBox</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">VoltageLevelDropDown</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="VoltageLevelDropDown" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="LossGrid" runat="server" AutoGenerateColumns="True" />
    <gt:gtPagePanel ID="LossPanel" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_DYDJIDS" runat="server" />
</asp:Content>
