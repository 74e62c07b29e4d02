<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_JEBLTJInfo.cs" Inherits="BraraRia.CableSalesQuote.BJYF_JEBLTJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="FreightTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="CopperRatioLabel" runat="server" Text="铜产品(%)" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTCPBL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="AluminumRatioLabel" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="AluminumRatioBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="有表价产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="StandardPriceCheck" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OutsourcedCheck" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="InHouseCheck" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="RegionIdField" runat="server" />
    <asp:HiddenField ID="txtOldTCPBL" runat="server" />
    <asp:HiddenField ID="txtOldLCPBL" runat="server" />
</asp:Content>
