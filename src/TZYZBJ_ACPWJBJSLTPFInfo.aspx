<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="WireReelPriceRangeInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.WireReelPriceRangeInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="产品外径下限" /></td><td><gt:gtNumTextBox ID="OuterDiameterMin" CtrlName="txtCPWJXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="产品外径上限" /></td><td><gt:gtNumTextBox ID="OuterDiameterMax" CtrlName="txtCPWJSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="报价数量下限" /></td><td><gt:gtNumTextBox ID="QuantityMin" CtrlName="txtBJSLXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="报价数量上限" /></td><td><gt:gtNumTextBox ID="QuantityMax" CtrlName="txtBJSLSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="盘具物料" /></td><td><gt:gtComboBox ID="ReelMaterialSelect" CtrlName="cbxPJWLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTime" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <gt:gtHiddenField ID="OldOuterDiameterMin" CtrlName="txtOLDCPWJXX" runat="server" />
    <gt:gtHiddenField ID="OldOuterDiameterMax" CtrlName="txtOLDCPWJSX" runat="server" />
    <gt:gtHiddenField ID="OldQuantityMin" CtrlName="txtOLDBJSLXX" runat="server" />
    <gt:gtHiddenField ID="OldQuantityMax" CtrlName="txtOLDBJSLSX" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
