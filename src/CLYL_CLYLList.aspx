<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_CLYLList.cs" Inherits="BraraRia.CableSalesQuote.CLYL_CLYLList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnCKWLYL" runat="server" Text="查看物料用量" OnClick="btnCKWLYL_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="LblQuoteProduct" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="DetailGrid" runat="server" AutoGenerateColumns="False" OnGetDropDownColumnItems="grdSHD_GetDropDownColumnItems" OnCalculateField="grdSHD_CalculateField">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLID" HeaderText="材料编码" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <gt:gtAjaxGridViewColumn DataField="BJHQ" HeaderText="报价行情" />
            <gt:gtAjaxGridViewColumn DataField="CLWL" HeaderText="材料物料" />
            <gt:gtAjaxGridViewColumn DataField="CZBYL" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="SL" HeaderText="" />
            <gt:gtAjaxGridViewColumn DataField="CLJGBL" HeaderText="材料用量比例" />
            <gt:gtAjaxGridViewColumn DataField="SHL" HeaderText="材料损耗率(%)" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_CLQDL" HeaderText="材料清单列" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="DetailPagePanel" runat="server" HeaderText="线缆销售报价材料用量" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
