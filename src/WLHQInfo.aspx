<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="MaterialMarketInfoPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.MaterialMarketInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel9</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel6</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel10</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel14</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZZSL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSL" runat="server" Text="lblZZSL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZZSLTag</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSLTag" runat="server" Text="lblZZSLTag" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">材料价格（元/Kg）</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblWSJGF</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGF" runat="server" Text="lblWSJGF" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">无税采购价格</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSCGJG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel1</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税加工费</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJGF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblHSJGFRMB</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGFRMB" runat="server" Text="lblHSJGFRMB" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">validFromDate</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="validFromDate" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">validToDate</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="validToDate" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价材料</asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">备注</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">维护人</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">recordTime</asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="recordTime" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_WLID" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQZ" runat="server" />
    <asp:HiddenField ID="txtJGYLWSJG1" runat="server" />
    <asp:HiddenField ID="txtTYBZ" runat="server" />
    <asp:HiddenField ID="txtJGYBJCLID1" runat="server" />
</asp:Content>
