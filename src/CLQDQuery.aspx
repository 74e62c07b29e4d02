<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="N_XLXSBJ8_CLQDQuery.cs" Inherits="BraraRia.CableSalesQuote.CLQDQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">系统型号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXHID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkXLXHIDJQPP</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXLXHIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkXLGGIDJQPP</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXLGGIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">产品目录</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCPMLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">标准</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxST" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">电压等级</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtJGCZBID2</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGCZBID2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxJGCZB</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxJGCZB" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">结构尺重表版本号</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGCZBBBID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">cbxPXFS</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkXSBJCLWL</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSBJCLWL" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
