<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJKInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJKInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="导体材料" /></td><td><gt:gtComboBox ID="ConductorTypeBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="VoltageLevelBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel11" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel12" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel13" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel14" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel15" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel16" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel17" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel18" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel19" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustLabel20" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="AdjustValue20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="UpdateTime" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_DTLX" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
</asp:Content>
