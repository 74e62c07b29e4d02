<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="BJQY_X.aspx.cs" Inherits="BraraRia.CableSalesQuote.FreightDistanceWeightQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLXHID" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXLXHIDJQPP" runat="server" OnCheckedChanged="chkXLXHIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLGGID" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXLGGIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="drpDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLBZID" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
