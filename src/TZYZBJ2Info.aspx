<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ2Info.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ2Info" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="导体材料" /></td><td><gt:gtComboBox ID="ConductorTypeBox" CtrlName="cbxDTCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="电压下限" /></td><td><gt:gtNumTextBox ID="VoltageLowerInput" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="电压上限" /></td><td><gt:gtNumTextBox ID="VoltageUpperInput" runat="server" /></td></tr>
        <tr><td>电压计量单位</td><td><gt:gtComboBox ID="VoltageUnitBox" CtrlName="cbxDYJLDW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="报价数量下限" /></td><td><gt:gtNumTextBox ID="QuantityLowerInput" CtrlName="txtBJSLXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="报价数量上限" /></td><td><gt:gtNumTextBox ID="QuantityUpperInput" CtrlName="txtBJSLSX" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="QuantityUnitLabel" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel11" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel12" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel13" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel14" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel15" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel16" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel17" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel18" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel19" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="FactorLabel20" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="FactorInput20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <gt:gtHiddenField ID="VoltageLowerValueField" CtrlName="txtDYXX" runat="server" />
    <gt:gtHiddenField ID="VoltageUpperValueField" CtrlName="txtDYSX" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_DTCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYXX" runat="server" />
    <asp:HiddenField ID="txtOLD_DYSX" runat="server" />
    <asp:HiddenField ID="txtOLD_BJSLXX" runat="server" />
    <asp:HiddenField ID="txtOLD_BJSLSX" runat="server" />
</asp:Content>
