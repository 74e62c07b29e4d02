<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableFactorExpansionPage.cs" Inherits="BraraRia.CableSalesQuote.CableFactorExpansionPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel45" runat="server" Text="扩充前线缆型号" /></td><td><gt:gtTextBox ID="txtKCQXLXHID" runat="server" OnTextChanged="txtKCQXLXHID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel46" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel44" runat="server" Text="扩充后线缆型号" /></td><td><gt:gtTextBox ID="txtKCHXLXHID" runat="server" OnTextChanged="txtKCHXLXHID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel47" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="扩充前线缆型号" /></td><td><gt:gtComboBox ID="cbxKCQXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="扩充后线缆型号" /></td><td><gt:gtComboBox ID="cbxKCHXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel43" runat="server" Text="芯线结构" /></td><td><gt:gtTextBox ID="txtXXJGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="主芯截面下限" /></td><td><gt:gtNumTextBox ID="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel14" runat="server" Text="主芯截面上限" /></td><td><gt:gtNumTextBox ID="txtZXJMSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel15" runat="server" Text="电压等级ID" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" OnSelectedIndexChanged="cbxDYDJID_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel26" runat="server" Text="扩充后电压等级ID" /></td><td><gt:gtComboBox ID="cbxKCHDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblYZZJD" runat="server" Text="综合加点" /></td><td><gt:gtNumTextBox ID="txtJDZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLDKCQXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLDKCHXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_KCHDYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_XXJGID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMSX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMXX" runat="server" />
</asp:Content>
