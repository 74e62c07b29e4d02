<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLHQTZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLHQTZList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="grdCLHQ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDCLHQ_BJCLID" HeaderText="报价材料" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDCLHQ_HSJG" HeaderText="含税价格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDCLHQ_WSJG" HeaderText="无税价格" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
