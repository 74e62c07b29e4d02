<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDXDRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDXDRInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="LayoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">导入栏目</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">复制内容</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFZNR" runat="server" TextMode="MultiLine" Rows="20" Columns="100" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
