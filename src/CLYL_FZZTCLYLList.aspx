<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_FZZTCLYLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_FZZTCLYLList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="grdFZZTCLYL" runat="server" AutoGenerateColumns="False" OnGetDropDownColumnItems="grdFZZTCLYL_GetDropDownColumnItems" />
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagFZZTCLYL" runat="server" HeaderText="线缆销售报价材料用量" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPFZZTCLYL" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
