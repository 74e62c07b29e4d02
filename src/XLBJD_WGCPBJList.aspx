<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WGCPBJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WGCPBJList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="grdWGCP" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLXHID" HeaderText="型号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLGGID" HeaderText="规格" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLBZID" HeaderText="标准" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CLCB" HeaderText="料价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJ" HeaderText="表价" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CPBJ" HeaderText="产品报价" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
