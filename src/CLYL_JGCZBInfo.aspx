<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_JGCZB.cs" Inherits="BraraRia.CableSalesQuote.CLYL_JGCZBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="OkButton" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ItemTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ItemCodeLabel" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="ItemCodeDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="PriceLevelLabel" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="PriceLevelDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="StructureFilterLabel" runat="server" Text="结构尺重表筛选" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="StructureFilterBox" runat="server" OnTextChanged="txtJGCZBSX_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="StructureLabel" runat="server" Text="结构尺重表" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="StructureDropDown" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="仅更新未分配" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="OnlyUnassignedCheck" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
