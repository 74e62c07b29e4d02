<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="N_XLXSBJ.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PLTJQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="芯线结构" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLJGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXLGG" CtrlName="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="截面表格式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtJMBGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="主芯截面范围始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZJMS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="主芯截面范围止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZJMZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="报价数量始" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJSLS" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSLS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="报价数量止" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJSLZ" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSLZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="报价金额始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJJES" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="报价金额止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJJEZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="单价始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLSBJS" CtrlName="txtDJS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="单价止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLSBJZ" CtrlName="txtDJZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="产品用途" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="drpCPYT" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBH" runat="server" Text="包号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxBH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">仅显示限价与报价差额为负</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkJTZCEWF" CtrlName="chkXJBJCEWF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="报价单ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJDID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">相同报价产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkXTBJCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="trJMBGS" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="trLSBJS" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="trLSBJZ" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="trBH" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="trXJBJ" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
