<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CPWLCLLYHZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CPWLCLLYHZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="btnDR" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="CalcWeightButton" runat="server" Text="CalcWeightButton" OnClick="btnZS_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtInfo" runat="server" />
</asp:Content>
