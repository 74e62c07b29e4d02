<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJ_YF.cs" Inherits="BraraRia.CableSalesQuote.BJFL_ZDXJGSInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
    <asp:LinkButton ID="LinkCLCB" runat="server" Text="成本" OnClick="LinkCLCB_Click" />
    <asp:LinkButton ID="BaseJudgeLink" runat="server" Text="基价" OnClick="LinkJGBJJ_Click" />
    <asp:LinkButton ID="LinkJGBBJ" runat="server" Text="表价" OnClick="LinkJGBBJ_Click" />
    <asp:LinkButton ID="LinkCPBJ" runat="server" Text="报价" OnClick="LinkCPBJ_Click" />
    <asp:LinkButton ID="MinPriceLink" runat="server" Text="最低限价" OnClick="LinkZDXJ_Click" />
    <asp:LinkButton ID="LinkJJ01" runat="server" Text="" OnClick="LinkJJ01_Click" />
    <asp:LinkButton ID="LinkJJ02" runat="server" Text="" OnClick="LinkJJ02_Click" />
    <asp:LinkButton ID="LinkJJ03" runat="server" Text="" OnClick="LinkJJ03_Click" />
    <asp:LinkButton ID="LinkJJ04" runat="server" Text="" OnClick="LinkJJ04_Click" />
    <asp:LinkButton ID="LinkJJ05" runat="server" Text="" OnClick="LinkJJ05_Click" />
    <asp:LinkButton ID="LinkJJ06" runat="server" Text="" OnClick="LinkJJ06_Click" />
    <asp:LinkButton ID="LinkJJ07" runat="server" Text="" OnClick="LinkJJ07_Click" />
    <asp:LinkButton ID="LinkJJ08" runat="server" Text="" OnClick="LinkJJ08_Click" />
    <asp:LinkButton ID="LinkJJ09" runat="server" Text="" OnClick="LinkJJ09_Click" />
    <asp:LinkButton ID="LinkJJ10" runat="server" Text="" OnClick="LinkJJ10_Click" />
    <asp:LinkButton ID="LinkYZ01" runat="server" Text="" OnClick="LinkYZ01_Click" />
    <asp:LinkButton ID="LinkYZ02" runat="server" Text="" OnClick="LinkYZ02_Click" />
    <asp:LinkButton ID="LinkYZ03" runat="server" Text="" OnClick="LinkYZ03_Click" />
    <asp:LinkButton ID="LinkYZ04" runat="server" Text="" OnClick="LinkYZ04_Click" />
    <asp:LinkButton ID="LinkYZ05" runat="server" Text="" OnClick="LinkYZ05_Click" />
    <asp:LinkButton ID="LinkYZ06" runat="server" Text="" OnClick="LinkYZ06_Click" />
    <asp:LinkButton ID="LinkYZ07" runat="server" Text="" OnClick="LinkYZ07_Click" />
    <asp:LinkButton ID="LinkYZ08" runat="server" Text="" OnClick="LinkYZ08_Click" />
    <asp:LinkButton ID="LinkYZ09" runat="server" Text="" OnClick="LinkYZ09_Click" />
    <asp:LinkButton ID="LinkYZ10" runat="server" Text="" OnClick="LinkYZ10_Click" />
    <asp:LinkButton ID="LinkYZ11" runat="server" Text="" OnClick="LinkYZ11_Click" />
    <asp:LinkButton ID="LinkYZ12" runat="server" Text="" OnClick="LinkYZ12_Click" />
    <asp:LinkButton ID="LinkYZ13" runat="server" Text="" OnClick="LinkYZ13_Click" />
    <asp:LinkButton ID="LinkYZ14" runat="server" Text="" OnClick="LinkYZ14_Click" />
    <asp:LinkButton ID="LinkYZ15" runat="server" Text="" OnClick="LinkYZ15_Click" />
    <asp:LinkButton ID="LinkYZ16" runat="server" Text="" OnClick="LinkYZ16_Click" />
    <asp:LinkButton ID="LinkYZ17" runat="server" Text="" OnClick="LinkYZ17_Click" />
    <asp:LinkButton ID="LinkYZ18" runat="server" Text="" OnClick="LinkYZ18_Click" />
    <asp:LinkButton ID="LinkYZ19" runat="server" Text="" OnClick="LinkYZ19_Click" />
    <asp:LinkButton ID="LinkYZ20" runat="server" Text="" OnClick="LinkYZ20_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CalcTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="MinPriceLabel" runat="server" Text="最低限价公式：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="FormulaTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="Row1" runat="server"><td runat="server"></td></tr>
        <tr id="PieceRateRow1" runat="server"><td runat="server"></td></tr>
        <tr id="Row2" runat="server"><td runat="server"></td></tr>
        <tr id="PieceRateRow2" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtValue" runat="server" />
</asp:Content>
