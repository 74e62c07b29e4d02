<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJPF_FDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJPF_FDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCalcByMaxLength" runat="server" Text="最大长度匹配" OnClick="btnCalcByMaxLength_Click" />
    <gt:gtToolButton ID="btnRecycleAllReels" runat="server" Text="回收所有盘具" OnClick="btnHSSYPJ_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
