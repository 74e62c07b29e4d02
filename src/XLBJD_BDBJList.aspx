<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BDBJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BDBJList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="MaterialRateButton" runat="server" Text="MaterialRateButton" />
    <gt:gtToolButton ID="BatchRecoveryButton" runat="server" Text="BatchRecoveryButton" />
    <gt:gtButton ID="AdjustPriceButton" runat="server" Text="AdjustPriceButton" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtVALUE" runat="server" />
    <asp:HiddenField ID="quoteSeqField" runat="server" />
    <asp:HiddenField ID="refQuoteSeqField" runat="server" />
</asp:Content>
