<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_PLSZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLJGB_PLSZList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtAjaxGridView ID="FactorGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSJGBYZ_YZID" HeaderText="调价因子编码" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="JJFS" HeaderText="调价方式" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="YZZ" HeaderText="因子值" EditType="Number" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="FactorPagePanel" runat="server" HeaderText="线缆销售报价价格表" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="XlxHiddenField" runat="server" />
    <asp:HiddenField ID="DydjHiddenField" runat="server" />
    <asp:HiddenField ID="ConfirmStatusHiddenField" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
