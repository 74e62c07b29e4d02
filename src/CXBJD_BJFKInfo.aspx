<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJD_BJFKInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJD_BJFKInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCPBJ" runat="server" Text="报价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCPBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="中标" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxZB" runat="server" OnSelectedIndexChanged="cbxZB_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="中标数量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZBSL" runat="server" OnTextChanged="txtZBSL_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计量单位</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblJLDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="中标金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZBJE" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="txtBJDXH" runat="server" />
    <asp:HiddenField ID="txtBJSL" runat="server" />
    <asp:HiddenField ID="txtCFSL" runat="server" />
    <asp:HiddenField ID="txtCFXH" runat="server" />
</asp:Content>
