<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLCBQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLCBQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示负表价原因</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSFBJYY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">展示表价组成</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZSBJZC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">展示基价组成</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZSJJZC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示材料成本</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBXSCLCB" CtrlName="chkXSCLCB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示工艺备注</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXSGYBZ" CtrlName="chkGYBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="是否是JGE价格表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJGBLX" CtrlName="txtISJGE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="tbrXSGYBZ" runat="server"><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell1" runat="server" /><asp:TableCell ID="lblZSJJZC" runat="server" /><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell4" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
