<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ6Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ6Info" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">是否来自价格测试表</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="FromCostSheetCheckBox" runat="server" OnCheckedChanged="chkFromJGCZB_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="ModelComboBox" runat="server" OnSelectedIndexChanged="cbxXLXHID_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="VoltageLevelDropDown" runat="server" OnSelectedIndexChanged="drpDYDJ_SelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="LossGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLID" HeaderText="材料编码" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ01" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ02" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ03" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ04" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ05" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ06" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ07" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ08" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ09" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="TZYZ_JZ10" HeaderText="" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="LossPanel" runat="server" HeaderText="" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJIDS" runat="server" />
</asp:Content>
