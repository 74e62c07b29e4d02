<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZJJ7Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZJJ7Info" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="MaterialGrid" runat="server" AutoGenerateColumns="False">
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
            <gt:gtPagePanel ID="ListPagePanel" runat="server" HeaderText="按报价材料调材料损耗" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
