<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJCList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJCList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh2" runat="server" Text="btnRefresh2" OnClick="btnRefresh2_Click" />
    <gt:gtButton ID="btnYZZTZ" runat="server" Text="btnYZZTZ" OnClick="btnYZZTZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
    <asp:HiddenField ID="txtYZZ_JGBID" runat="server" />
    <asp:HiddenField ID="txtYZZ_ZXJMSX" runat="server" />
    <asp:HiddenField ID="txtTZZ" runat="server" />
</asp:Content>
