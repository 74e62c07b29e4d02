<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_YZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_YZInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="OkButton" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="PriceTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ScopeLabel" runat="server" Text="调价范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ScopeComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="AdjustItemLabel" runat="server" Text="调整项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="AdjustItemComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ValueLabel" runat="server" Text="综合加点" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="FormulaTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="UnitLabel" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="CostTypeComboBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OverLimitCheckBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="QuoteCheckBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OutsourcedCheckBox" runat="server" OnCheckedChanged="chkWG_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="NonOutsourcedCheckBox" runat="server" OnCheckedChanged="chkFWG_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="ThirdRow" runat="server"><td runat="server"></td></tr>
        <tr id="SecondRow" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
