<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_YZ_ZBFWFInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuoteFeeAdjustPage" %>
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
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSZFW" runat="server" Text="调价范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxSZFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZBFWFXFBL" runat="server" Text="折扣比例" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZKBL" runat="server" OnTextChanged="txtZKBL_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJJE" runat="server" Text="报价金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJE" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYZID" runat="server" Text="综合加点" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJSGS" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG" runat="server" OnCheckedChanged="chkWG_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG" runat="server" OnCheckedChanged="chkFWG_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="DiscountRatioRow" runat="server"><td runat="server"></td></tr>
        <tr id="QuoteAmountRow" runat="server"><td runat="server"></td></tr>
        <tr id="TotalAmountRow" runat="server"><td runat="server"></td></tr>
        <tr id="YzRow" runat="server"><td runat="server"></td></tr>
    </table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSZBFWFL_ZBJES" HeaderText="中标金额始" />
            <asp:BoundField DataField="XLXSZBFWFL_ZBJEZ" HeaderText="中标金额止" />
            <asp:BoundField DataField="XLXSZBFWFL_FL" HeaderText="费率" />
            <asp:BoundField DataField="ZBFWF" HeaderText="中标服务费" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtZJE" runat="server" />
</asp:Content>
