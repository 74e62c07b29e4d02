<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="QuoteImportPage2.aspx.cs" Inherits="BraraRia.CableSalesQuote.QuoteImportPage2" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="SubmitButton" runat="server" Text="SubmitButton" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="CancelButton" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ItemTable" runat="server">
    </asp:Table>
    <table id="myTable" runat="server">
        <tr runat="server"><td runat="server"></td></tr>
    
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txttabledata" runat="server" />
    <asp:HiddenField ID="txtCols" runat="server" />
    <asp:HiddenField ID="txtTitle" runat="server" />
</asp:Content>
