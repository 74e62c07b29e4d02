<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLYLBLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLYLBLList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtAjaxGridView ID="grdSHD" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLID" HeaderText="材料编码" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLYLBL" HeaderText="材料用量比例" EditType="Number" />
            <gt:gtAjaxGridViewColumn DataField="CLYL" HeaderText="材料数量" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="CLJG" HeaderText="材料单价" ReadOnly="true" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagSHD" runat="server" HeaderText="线缆销售报价单表价" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="txtCLYLBL" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
