<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="FreightQuotePage.aspx.cs" Inherits="BraraRia.CableSalesQuote.FreightQuotePage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDel" runat="server" Text="删除" OnClick="btnDel_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="地区" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDPRO" runat="server" OnSelectedIndexChanged="cbxKHSZDPRO_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCITY" runat="server" OnSelectedIndexChanged="cbxKHSZDCITY_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxKHSZDCOUNTY" runat="server" OnSelectedIndexChanged="cbxKHSZDCOUNTY_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ" runat="server" Text="运距" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="运费计算方式" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxYFJSFS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblDQYFXX" runat="server" Text="地区运费下限" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtDQYFXX" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="grdSHD" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYFJZQJ_YFJZQH" HeaderText="计重区号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJYFJZQJ_YFJZQJMC" HeaderText="区间名称" />
            <gt:gtAjaxGridViewColumn DataField="YFDJ" HeaderText="运价" />
            <gt:gtAjaxGridViewColumn DataField="YL" HeaderText="运率" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagSHD" runat="server" HeaderText="线缆销售报价单运费" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XZQHID" runat="server" />
</asp:Content>
