<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_YZ_KJF.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_YZ_KJFInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDCKJF" runat="server" Text="单次开机费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtDCKJF" runat="server" OnTextChanged="txtDCKJF_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="统一单价" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTSKJF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="报价数量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZKJF" runat="server" Text="总开机费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZKJF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkTS" runat="server" Text="统一单价" OnCheckedChanged="chkTS_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFGGS" runat="server" Text="分规格单价" OnCheckedChanged="chkFGGS_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="tr4" runat="server"><td runat="server"></td></tr>
        <tr id="tr6" runat="server"><td runat="server"></td></tr>
        <tr id="tr2" runat="server"><td runat="server"></td></tr>
        <tr id="tr3" runat="server"><td runat="server"></td></tr>
        <tr id="tr5" runat="server"><td runat="server"></td></tr>
    </table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="BJSL" HeaderText="报价数量" />
            <asp:BoundField DataField="MMKJF" HeaderText="开机费" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
