<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ7Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ7Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>Tab</td><td><gt:gtPageControl ID="Tab" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
