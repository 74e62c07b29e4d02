<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="FreightPieceListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.FreightPieceListPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnAFDZP" runat="server" Text="按分段装盘" OnClick="btnAFDZP_Click" />
    <gt:gtToolButton ID="btnQKZP" runat="server" Text="清空匹配记录" OnClick="btnQKZP_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示顺序</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSX" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSXMH" runat="server" Text="报价产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtQuoteProduct" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="分段要求" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFDYQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJMS" runat="server" Text="报价米数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJMS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_M" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblTS" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="QueryGrid" runat="server" AutoGenerateColumns="False" OnCalculateField="QueryGrid_CalculateField" OnGetDropDownColumnItems="QueryGrid_OnGetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_BJDID" HeaderText="报价单ID" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_BJDXH" HeaderText="报价单序号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XZQHID" HeaderText="行政区划" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLWJ" HeaderText="线缆外径" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="ZXWQBS" HeaderText="最小弯曲倍数" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_ZPXH" HeaderText="" ReadOnly="True" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_DC" HeaderText="段长" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_DS" HeaderText="段数" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_PJCZ" HeaderText="盘具材质" EditType="DropDownList" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_PJWJ" HeaderText="盘具外径" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_PJNJ" HeaderText="盘具内径" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_PJKD" HeaderText="盘具宽度" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="PJCC" HeaderText="盘具外径×盘具内径×盘具宽度" EditType="DropDownList" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_YSFL" HeaderText="运费料费比" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_WHR" HeaderText="维护人" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMXZP_WHSJ" HeaderText="维护时间" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="YFJJZP" runat="server" HeaderText="按运距运重运距运件调运费" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPYFJJZP" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXLWJ" runat="server" />
    <asp:HiddenField ID="txtZXWQBS" runat="server" />
    <asp:HiddenField ID="txtZDZPCD" runat="server" />
    <asp:HiddenField ID="txtZXZPCD" runat="server" />
    <asp:HiddenField ID="txtDWZL" runat="server" />
</asp:Content>
