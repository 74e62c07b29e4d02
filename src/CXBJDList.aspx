<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQuoteConfirm" runat="server" Text="btnQuoteConfirm" />
    <gt:gtToolButton ID="btnCancelSplit" runat="server" Text="btnCancelSplit" />
    <gt:gtButton ID="btnSetOrderModel" runat="server" Text="btnSetOrderModel" />
    <gt:gtButton ID="btnSetProductionType" runat="server" Text="btnSetProductionType" />
    <gt:gtButton ID="btnMaterialAdjust" runat="server" Text="btnMaterialAdjust" />
    <gt:gtButton ID="btnRefreshAndQR" runat="server" Text="btnRefreshAndQR" OnClick="btnRefreshAndQR_Click" />
    <gt:gtButton ID="btnSetOrderModelBatch" runat="server" Text="btnSetOrderModelBatch" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtSalesDept</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSalesDept" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtSalesArea</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtSalesArea" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtInfo" runat="server" />
    <asp:HiddenField ID="txtSelBJDXH" runat="server" />
    <asp:HiddenField ID="txtSelWLID" runat="server" />
    <asp:HiddenField ID="txtModelId" runat="server" />
    <asp:HiddenField ID="txtOrderModelLineNo" runat="server" />
    <asp:HiddenField ID="txtAppendFeedback" runat="server" />
</asp:Content>
