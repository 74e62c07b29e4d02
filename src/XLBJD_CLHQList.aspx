<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLHQ.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLHQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>Tab</td><td><gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagWLHQ" runat="server" />
        </gt:gtPageControl></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdWLHQ" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJRQ" runat="server" />
</asp:Content>
