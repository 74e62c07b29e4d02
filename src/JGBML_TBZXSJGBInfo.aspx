<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="JGBML_TBZXSJGBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.SalesPriceListEditPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ResultTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="PriceListCodeLabel" runat="server" Text="销售价格表编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PriceListCodeBox" runat="server" OnTextChanged="OntxtJGBBM_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="PriceListNameLabel" runat="server" Text="销售价格表名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PriceListNameBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="PeriodLabel" runat="server" Text="期号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="PeriodBox" runat="server" OnTextChanged="OntxtQH_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PeriodCodeBox" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="CurrencyLabel" runat="server" Text="货币" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CurrencyCombo" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHID" runat="server" Text="客户ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHID" runat="server" OnTextChanged="OntxtKHID_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="CustomerNameLabel" runat="server" Text="客户名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="CustomerNameBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">包含来自线号捆绑组的销售价格目录和来自线号替换关系组的销售价格目录</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="ReturnExchangeCheck" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
