<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="120MetoryZBJ4-xqi.aspx.cs" Inherits="BraraRia.CableSalesQuote.StructureWeightDetailPage" %>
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
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="导入行号" /></td><td><gt:gtNumTextBox ID="txtDRH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdCZBNRMX" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBNR_DRHH" HeaderText="导入行号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_CZBLMBH" HeaderText="栏目编号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_CZBLMMC" HeaderText="尺重表栏目名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_HLMLX" HeaderText="行栏目类型" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="LMNR" HeaderText="材料用量" EditType="Number" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="ShdPage" runat="server" HeaderText="线缆销售报价结构尺重表" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_ST" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJ" runat="server" />
    <asp:HiddenField ID="txtOLD_DRH" runat="server" />
</asp:Content>
