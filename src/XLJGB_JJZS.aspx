<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_JJZS.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableQuotePricePage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="LabelMaterialCost" runat="server" Text="材料成本" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="TextMaterialCost" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="LabelUnit" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="ShdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_BJCLID" HeaderText="报价材料" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLJG" HeaderText="材料价格" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="WLXX" HeaderText="物料" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="WLJG" HeaderText="物料价格" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLSL" HeaderText="材料用量(Kg)" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="SHL" HeaderText="损耗率(%)" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLJGBL" HeaderText="材料价格比例" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLCB" HeaderText="材料成本" ReadOnly="true" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="ShdPanel" runat="server" HeaderText="线缆销售报价价格表" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
