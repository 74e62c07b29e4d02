<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/TreeGridMasterPage.master" AutoEventWireup="true" CodeBehind="WJGLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WJGLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnAtt" runat="server" Text="btnAtt" OnClick="btnAtt_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
