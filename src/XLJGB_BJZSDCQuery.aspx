<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_BJZSDCQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLJGB_BJZSDCQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">展示表价组成</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZSBJZC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">展示基价组成</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkZSJJZC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示材料成本</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBXSCLCB" CtrlName="chkXSCLCB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税价格</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkHSBJ" CtrlName="chkHSBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell1" runat="server" /><asp:TableCell ID="lblZSJJZC" runat="server" /><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
