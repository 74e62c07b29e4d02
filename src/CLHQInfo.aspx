<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="PriceTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZZSL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSL" runat="server" Text="lblZZSL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZZSLTag</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSLTag" runat="server" Text="lblZZSLTag" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtCLMC</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">材料价格（元/Kg）</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGF" runat="server" Text="无税加工费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJGF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">无税采购价格</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSCGJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblHSCGJG</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSCGJG" runat="server" Text="lblHSCGJG" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblHSJGFRMB</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGFRMB" runat="server" Text="lblHSJGFRMB" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblHSCGJGRMB</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSCGJGRMB" runat="server" Text="lblHSCGJGRMB" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期始</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期止</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">备注</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">维护人</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">维护时间</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_BJCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQZ" runat="server" />
    <asp:HiddenField ID="txtJGYLWSJG1" runat="server" />
    <asp:HiddenField ID="txtJGYLWSCGJG" runat="server" />
    <asp:HiddenField ID="DisabledFlagField" runat="server" />
    <asp:HiddenField ID="txtJGYBJCLID1" runat="server" />
</asp:Content>
