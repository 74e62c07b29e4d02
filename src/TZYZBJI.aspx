<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJI.aspx.cs" Inherits="BraraRia.CableSalesQuote.ConductorVoltageSectionPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="工艺分类编码" /></td><td><gt:gtComboBox ID="cbxGYFLBM" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="导体类型" /></td><td><gt:gtComboBox ID="cbxDTLX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面下限" /></td><td><gt:gtNumTextBox ID="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="主芯截面上限" /></td><td><gt:gtNumTextBox ID="txtZXJMSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="型号包含" /></td><td><gt:gtTextBox ID="txtXHBHZF1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="型号包含" /></td><td><gt:gtTextBox ID="txtXHBHZF2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="型号不包含" /></td><td><gt:gtTextBox ID="txtXHBBHZF" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel1" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel11" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel2" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel12" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel3" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel13" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel4" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel14" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel5" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel15" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel6" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel16" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel7" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel17" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel8" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel18" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel9" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel19" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel10" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="ConditionLabel20" runat="server" Text="" /></td><td><gt:gtNumTextBox ID="ConditionValue20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_GYFLBM" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_DTLX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMSX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMXX" runat="server" />
    <asp:HiddenField ID="txtOLD_XHBHZF1" runat="server" />
    <asp:HiddenField ID="txtOLD_XHBHZF2" runat="server" />
    <asp:HiddenField ID="txtOLD_XHBBHZF" runat="server" />
</asp:Content>
