<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CableWeightTableInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableWeightTableInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="结构尺重表编号" /></td><td><gt:gtTextBox ID="txtJGCZBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="结构尺重表名称" /></td><td><gt:gtTextBox ID="txtJGCZBMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="尺重表计量单位" /></td><td><gt:gtComboBox ID="cbxCZBJLDW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="线缆规格单位" /></td><td><gt:gtComboBox ID="cbxXLGGDW" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="负责人" /></td><td><gt:gtTextBox ID="txtFZR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_JGCZBID" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
</asp:Content>
