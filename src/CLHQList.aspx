<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnWLHQ" runat="server" Text="btnWLHQ" OnClick="btnWLHQ_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="True" OnRowDoubleClick="grdContentGrid_RowDoubleClick" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
