<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/TreeGridMasterPage.master" AutoEventWireup="true" CodeBehind="WJGLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WJGLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnSelectFile" runat="server" Text="btnSelectFile" />
    <gt:gtButton ID="btnAtt" runat="server" Text="下载" OnClick="btnAtt_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtIsAttByClient" runat="server" />
</asp:Content>
