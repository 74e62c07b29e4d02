<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="CLCBQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLCBQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="结构尺重表号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="JgczbComboBox" CtrlName="cbxJGCZBID" runat="server" OnSelectedIndexChanged="cbxJGCZB_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="结构尺重表版本号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="JgczbBbidTextBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ModelLabel" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelComboBox" CtrlName="cbxXLXHID" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="SpecLabel" runat="server" Text="规格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SpecTextBox" CtrlName="txtXLGGID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="TypeLabel" runat="server" Text="标准" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="TypeComboBox" CtrlName="cbxST" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="GradeComboBox" CtrlName="cbxDYDJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税价格标志</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="HsjgCheckBox" CtrlName="chkHSJGBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示线缆产品物料成本</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="XswlCheckBox" CtrlName="chkXSWLCB" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="排序方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SortComboBox" CtrlName="cbxPXFS" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
