<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ3Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ3Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="销售区域" /></td><td><gt:gtComboBox ID="SalesAreaComboBox" CtrlName="cbxXSQYID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="导体材料" /></td><td><gt:gtComboBox ID="ConductorMaterialComboBox" CtrlName="cbxDTCLID" runat="server" OnSelectedIndexChanged="cbxDTCLID_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="ModelComboBox" CtrlName="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="主芯截面" /></td><td><gt:gtNumTextBox ID="CoreSectionBox" CtrlName="txtZXJM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceAdjustLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceAdjustBox10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_XSQYID" runat="server" />
    <asp:HiddenField ID="txtOLD_DTCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJM" runat="server" />
</asp:Content>
