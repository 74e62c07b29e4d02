<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YZYJTJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YZYJTJInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQX" runat="server" Text="btnQX" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="LayoutTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZDYF</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYF" runat="server" Text="lblZDYF" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblZDYFDW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYFDW" runat="server" Text="lblZDYFDW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblDQTL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDQTL" runat="server" Text="lblDQTL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYSJLTL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYSJLTL" runat="server" Text="lblYSJLTL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtXZQH</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXZQH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYF_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYF_DW" runat="server" Text="lblYF_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblTCPYF</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTCPYF" runat="server" Text="lblTCPYF" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel2</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYFTCP</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFTCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYL" runat="server" Text="lblYL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYL_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYL_DW" runat="server" Text="lblYL_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZ" runat="server" OnTextChanged="txtYZ_TextChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCLZZL</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCLZZL" runat="server" Text="lblCLZZL" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblCZZL_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCZZL_DW" runat="server" Text="lblCZZL_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtPJZZL</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPJZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYJ</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ" runat="server" Text="lblYJ" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblYJ_DW</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ_DW" runat="server" Text="lblYJ_DW" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYFJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtBJZJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">lblLCPYF</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblLCPYF" runat="server" Text="lblLCPYF" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYFLCP</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFLCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel12</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel13</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtLCPYZ</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYZ" runat="server" OnTextChanged="txtLCPYZ_TextChanged" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel14</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel15</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtLCPPJZL</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPPJZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel10</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel11</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtLCPYFJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtLCPBJZJE</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtLCPBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="trTCP" runat="server"><td runat="server"></td></tr>
        <tr id="trYF" runat="server"><td runat="server"><gt:gtLabel ID="lblYF" runat="server" Text="lblYF" /></td></tr>
        <tr id="trLCP" runat="server"><td runat="server"></td></tr>
        <tr id="RowLcpFreightHeader" runat="server"><td runat="server"></td></tr>
        <tr id="trYZLCP" runat="server"><td runat="server"></td></tr>
        <tr id="RowLcpDistance" runat="server"><td runat="server"></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYFJSGS" runat="server" />
</asp:Content>
