<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJDInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ZDFXInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>报价单ID</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdXLBJDMX" runat="server" AutoGenerateColumns="True" OnGetDropDownColumnItems="grdXLBJDMX_GetDropDownColumnItems" />
    <gt:gtPagePanel ID="pagSHD" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
