<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_DRYLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_DRYLList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="工厂" /></td><td><gt:gtComboBox ID="cbxGCID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="物料类别" /></td><td><gt:gtCheckedDropDownList ID="cbxPIID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel16" runat="server" Text="产品物料编码" /></td><td><gt:gtTextBox ID="txtCP_WLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="物料名称" /></td><td><gt:gtTextBox ID="txtCPWLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="规格型号" /></td><td><gt:gtTextBox ID="txtCPWLGG" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="物料ID" /></td><td><gt:gtTextBox ID="txtWLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="物料名称" /></td><td><gt:gtTextBox ID="txtWLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="规格型号" /></td><td><gt:gtTextBox ID="txtWLGG" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="MaterialGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="BJCL" HeaderText="报价材料" />
            <gt:gtAjaxGridViewColumn DataField="CLYLJSJG_CPWLID" HeaderText="产品物料编码" />
            <gt:gtAjaxGridViewColumn DataField="CLYLJSJG_WLID" HeaderText="材料物料编码" />
            <gt:gtAjaxGridViewColumn DataField="CPWLXX" HeaderText="产品物料信息" />
            <gt:gtAjaxGridViewColumn DataField="WLXX" HeaderText="物料信息" />
            <gt:gtAjaxGridViewColumn DataField="SL" HeaderText="材料物料用量" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="MaterialPage" runat="server" HeaderText="线缆销售报价材料用量" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
