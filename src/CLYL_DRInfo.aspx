<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CLYL_DRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYL_DRInfo" %>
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
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="物料类别" /></td><td><gt:gtCheckedDropDownList ID="cbxPIID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel16" runat="server" Text="物料编码" /></td><td><gt:gtTextBox ID="txtXLWLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel17" runat="server" Text="物料名称" /></td><td><gt:gtTextBox ID="txtWLMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="规格型号" /></td><td><gt:gtTextBox ID="txtGGXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel18" runat="server" Text="图号" /></td><td><gt:gtTextBox ID="txtTH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="材质" /></td><td><gt:gtTextBox ID="txtCZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel20" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel21" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel22" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxXLBZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="工厂" /></td><td><gt:gtComboBox ID="cbxGCID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="结构尺重表号" /></td><td><gt:gtComboBox ID="cbxJGCZB" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdSHD" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLXHID" HeaderText="型号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLGGID" HeaderText="规格" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLBZID" HeaderText="标准" ReadOnly="True" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_DYDJID" HeaderText="电压等级" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_WLID" HeaderText="物料编码" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="WL_MC" HeaderText="物料名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="WLLB" HeaderText="物料类别" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLBZ" HeaderText="标准" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagSHD" runat="server" HeaderText="线缆销售报价材料用量" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
