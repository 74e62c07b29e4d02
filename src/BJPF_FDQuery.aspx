<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="BJPF_FDQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJPF_FDQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelLabel" runat="server" Text="系统型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ModelTextBox" CtrlName="txtXLXHID" runat="server" OnTextChanged="txtXLXHID_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">型号精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ModelCheckBox" CtrlName="chkXLXHIDJQPP" runat="server" OnCheckedChanged="chkXLXHIDJQPP_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecTextBox" CtrlName="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">规格精确匹配</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="SpecCheckBox" CtrlName="chkXLGGIDJQPP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="GradeDropDown" CtrlName="cbxDYDJID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="TypeLabel" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="TypeComboBox" CtrlName="cbxXLBZID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell ID="TableCell3" runat="server" /><asp:TableCell ID="TableCell2" runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
