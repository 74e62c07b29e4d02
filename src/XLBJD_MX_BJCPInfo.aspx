<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_BJCPInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_BJCPInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="BJCPTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTJFW" runat="server" Text="调整范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="trXLBZID" runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLBZID" runat="server" Text="报价标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="trKHWLID" runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHWLID" runat="server" Text="客户物料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHWLID" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
