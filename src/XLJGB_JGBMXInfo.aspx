<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_JGBMXInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLJGB_JGBMXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnNEXT" runat="server" Text="btnNEXT" OnClick="btnNEXT_Click" />
    <asp:LinkButton ID="linkWSCLCB" runat="server" Text="linkWSCLCB" />
    <asp:LinkButton ID="linkCLCB" runat="server" Text="linkCLCB" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">序号</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtXH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计量单位</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJLDW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">标准</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxST" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">电压等级</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">无税基价</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSCLCB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税基价</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCLCB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期始</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">有效期止</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblWSCPJJ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSCPJJ" runat="server" Text="lblWSCPJJ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblWSCPJJMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSCPJJMH" runat="server" Text="lblWSCPJJMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCPJJ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCPJJ" runat="server" Text="lblCPJJ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCPJJMH</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCPJJMH" runat="server" Text="lblCPJJMH" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel4</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtOLD_XH" runat="server" />
    <asp:HiddenField ID="txtHSJJM" runat="server" />
    <asp:HiddenField ID="txtWSJJM" runat="server" />
</asp:Content>
