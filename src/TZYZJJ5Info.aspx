<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ5Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ5Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="ModelComboBox" CtrlName="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="VoltageGradeComboBox" CtrlName="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面始" /></td><td><gt:gtNumTextBox ID="MainCoreMinBox" CtrlName="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="主芯截面止" /></td><td><gt:gtNumTextBox ID="MainCoreMaxBox" CtrlName="txtZXJMSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="总芯数下限" /></td><td><gt:gtNumTextBox ID="TotalCoreMinBox" CtrlName="txtZXSXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="总芯数上限" /></td><td><gt:gtNumTextBox ID="TotalCoreMaxBox" CtrlName="txtZXSSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorBox10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTime" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <gt:gtHiddenField ID="OldMainCoreMax" CtrlName="txtOLD_ZXJMSX" runat="server" />
    <gt:gtHiddenField ID="OldMainCoreMin" CtrlName="txtOLD_ZXJMXX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXSSX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXSXX" runat="server" />
</asp:Content>
