<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJEList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJEList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="GtToolButton1" />
    <gt:gtToolButton ID="btnTBSJ" runat="server" Text="btnTBSJ" OnClick="btnTBSJ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
</asp:Content>
