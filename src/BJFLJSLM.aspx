<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="RoleColumnVisibilityPage.cs" Inherits="BraraRia.CableSalesQuote.RoleColumnVisibilityPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="RoleGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJFLJSLM_LMLX" HeaderText="栏目类型" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJFLJSLM_LMID" HeaderText="" ReadOnly="True" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="LMMC" HeaderText="栏目名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XJYJS" HeaderText="询价员" EditType="CheckBox" />
            <gt:gtAjaxGridViewColumn DataField="SJYJS" HeaderText="审价员" EditType="CheckBox" />
            <gt:gtAjaxGridViewColumn DataField="HJYJS" HeaderText="核价员" EditType="CheckBox" />
            <gt:gtAjaxGridViewColumn DataField="QTR" HeaderText="其他人" EditType="CheckBox" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="PagerPanel" runat="server" HeaderText="按角色隐藏栏目" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
