<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="VoltageLevelPricePage.aspx.cs" Inherits="BraraRia.CableSalesQuote.VoltageLevelPricePage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="调价代号" /></td><td><gt:gtTextBox ID="txtTJDH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor1Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor1Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor2Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor2Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor3Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor3Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor4Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor4Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor5Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor5Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor6Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor6Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor7Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor7Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor8Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor8Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor9Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor9Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="adjustFactor10Label" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="adjustFactor10Box" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLBZID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
</asp:Content>
