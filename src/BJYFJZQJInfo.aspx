<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="BJYFJZQJInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.WeightZoneFreightPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="SettingsButton" runat="server" Text="设置" OnClick="btnSZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="FreightTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="计重区号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ZoneCodeBox" CtrlName="txtYFJZQH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="区间名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ZoneNameBox" CtrlName="txtYFJZQJMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="计重区间下限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MinWeightBox" CtrlName="txtYFJZXX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabelWeight" runat="server" Text="计重区间上限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="MaxWeightBox" CtrlName="txtYFJZSX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="计算公式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="PriceFormulaBox" CtrlName="txtYFJSGS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">计算公式3</asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="DistanceFormulaBox" CtrlName="txtYFJSGS3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="UpdateTimeBox" CtrlName="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <gt:gtHiddenField ID="OldZoneCodeField" CtrlName="txtOLD_YFJZQH" runat="server" />
</asp:Content>
