<%@ Page Language="C#" Title="批量设置" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJA_PLSZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJA_PLSZList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="SpecPriceGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSTZYZ_YZID" HeaderText="调价因子编码" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="JJFS" HeaderText="调价方式" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="YZZ" HeaderText="因子值" EditType="Number" />
            <gt:gtAjaxGridViewColumn DataField="XDZ" HeaderText="相对值" EditType="CheckBox" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="SpecPricePanel" runat="server" HeaderText="" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="ModelIdField" runat="server" />
    <asp:HiddenField ID="VoltageIdField" runat="server" />
</asp:Content>
