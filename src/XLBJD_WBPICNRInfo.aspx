<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBPICNRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBPICNRInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnSCMX" runat="server" Text="生成明细" OnClick="btnSCMX_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>外部报价单</td><td><gt:gtLabel ID="lblWBBJDMC" runat="server" /></td></tr>
        <tr><td>图片</td><td><gt:gtLabel ID="lblPICNAME" runat="server" /></td></tr>
    </table>
    <gt:gtGridView ID="grdNR" runat="server" AutoGenerateColumns="True" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
