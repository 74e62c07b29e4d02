<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSJGBPZInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceListConfigPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="LABEL" runat="server" Text="配置单号" /></td><td><gt:gtTextBox ID="PriceListCode" runat="server" CtrlName="txtJGBPZDH" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="价格表类型" /></td><td><gt:gtComboBox ID="PriceTableKind" runat="server" CtrlName="cbxMXBH" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="价格表调价因素" /></td><td><gt:gtComboBox ID="PricingRule" runat="server" CtrlName="cbxTJYS" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="ProductCatalog" runat="server" CtrlName="cbxCPMLID" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="行情分段材料" /></td><td><gt:gtCheckedDropDownList ID="MaterialIds" runat="server" CtrlName="cbxBJCLIDS" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="Remark" runat="server" CtrlName="txtBZ" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel18" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MaintainTime" runat="server" CtrlName="datWHSJ" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="OldPriceListCode" runat="server" CtrlName="txtOLDJGBPZDH" />
    <asp:HiddenField ID="txtOLDBJCLIDS" runat="server" />
</asp:Content>
