<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YZYJTJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YZYJTJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="LayoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYF" runat="server" Text="总调运费%" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYFDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDQTL" runat="server" Text="地区" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXZQHTL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYSJLTL" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDQ" runat="server" Text="地区" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXZQH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYSJL" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYF_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblTCPYF" runat="server" Text="铜产品调运费%" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtTCPYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYFTCP_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYL" runat="server" Text="运率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYZ" runat="server" Text="运重" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZ" runat="server" OnTextChanged="txtYZ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYZ_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCLZZL" runat="server" Text="总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCLZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCZZL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZZL" runat="server" Text="配件总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPJZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ" runat="server" Text="运距" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYJ" runat="server" OnTextChanged="txtYJ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYFJE" runat="server" Text="运费金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJZJE" runat="server" Text="表价总金额：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLCPYF" runat="server" Text="铝产品调运费%" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="运率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="运重" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYZ" runat="server" OnTextChanged="txtLCPYZ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPCLZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLCPPJZL" runat="server" Text="配件总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPPJZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLCPPJZL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="运距" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYJ" runat="server" OnTextChanged="txtLCPYJ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="运费金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblLBJZJE" runat="server" Text="表价总金额：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trXDYF" runat="server"><td runat="server"></td></tr>
        <tr id="trDQTL" runat="server"><td runat="server"></td></tr>
        <tr id="RowFreightBase" runat="server"><td runat="server"></td></tr>
        <tr id="trTCP" runat="server"><td runat="server"></td></tr>
        <tr id="trYF" runat="server"><td runat="server"><gt:gtLabel ID="lblYF" runat="server" Text="运输费用" /></td><td runat="server"><gt:gtNumTextBox ID="txtYF" runat="server" /></td></tr>
        <tr id="trYFTCP" runat="server"><td runat="server"><gt:gtLabel ID="lblYFTCP" runat="server" Text="铜产品运输费用" /></td><td runat="server"><gt:gtNumTextBox ID="txtYFTCP" runat="server" /></td></tr>
        <tr id="RowTotalPrice" runat="server"><td runat="server"></td></tr>
        <tr id="trLCP" runat="server"><td runat="server"></td></tr>
        <tr id="RowLcpFreightHeader" runat="server"><td runat="server"></td></tr>
        <tr id="trYFLCP" runat="server"><td runat="server"><gt:gtLabel ID="lblYFLCP" runat="server" Text="铝产品运输费用" /></td><td runat="server"><gt:gtNumTextBox ID="txtYFLCP" runat="server" /></td></tr>
        <tr id="RowLcpWeight" runat="server"><td runat="server"></td></tr>
        <tr id="trYZLCP" runat="server"><td runat="server"></td></tr>
        <tr id="RowLcpDistance" runat="server"><td runat="server"></td></tr>
        <tr id="trYJLCP" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtYFJSGS" runat="server" />
    <asp:HiddenField ID="txtYFJSGSLCP" runat="server" />
</asp:Content>
