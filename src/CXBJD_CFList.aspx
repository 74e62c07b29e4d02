<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJD_CFList.cs" Inherits="BraraRia.CableSalesQuote.CXBJD_CFList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="SplitGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLBZ" HeaderText="标准" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLXHID" HeaderText="型号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLGGID" HeaderText="规格" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLBZID" HeaderText="标准" ReadOnly="True" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_DYDJID" HeaderText="电压等级" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_XLYSID" HeaderText="颜色" ReadOnly="True" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJFKCFMX_CFXH" HeaderText="拆分序号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="CFSL" HeaderText="拆分数量" EditType="Number" />
            <gt:gtAjaxGridViewColumn DataField="YS" HeaderText="颜色" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXLB_WLID" HeaderText="物料编码" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="PagePanel" runat="server" HeaderText="线缆销售报价反馈" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
