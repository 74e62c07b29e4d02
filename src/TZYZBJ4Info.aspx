<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ4Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ4Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="线缆型号" /></td><td><gt:gtComboBox ID="CableModelCombo" CtrlName="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel11" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel12" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel13" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel14" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel15" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel16" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel17" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel18" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel19" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="PriceFactorLabel20" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="PriceFactorText20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="MakeTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
</asp:Content>
