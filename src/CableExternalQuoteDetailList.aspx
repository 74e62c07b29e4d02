<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CableExternalQuoteDetailList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableExternalQuoteDetailList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDRBJDMX" runat="server" Text="导入报价单明细" OnClick="btnDRBJDMX_Click" />
    <gt:gtToolButton ID="btnDRXSHTBD" runat="server" Text="导入销售合同线缆标的" OnClick="btnDRXSHTBD_Click" />
    <gt:gtButton ID="ImportDetailButton" style="display:none" runat="server" Text="重新导入报价单明细" OnClick="btnDRMX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>表号</td><td><gt:gtTextBox ID="txtWBBJDID" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCloseFlag" runat="server" />
    <asp:HiddenField ID="ImportQueryFlag" runat="server" />
</asp:Content>
