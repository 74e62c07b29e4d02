<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLHQ.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLHQList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="grdCLHQ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="BJCLID" HeaderText="材料名称" />
            <gt:gtAjaxGridViewColumn DataField="BJCLMC" HeaderText="BJCLMC" />
            <gt:gtAjaxGridViewColumn DataField="BJJLDW" HeaderText="BJJLDW" />
            <gt:gtAjaxGridViewColumn DataField="BJDWSJG" HeaderText="BJDWSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJDHSJG" HeaderText="BJDHSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJRQWSJG" HeaderText="BJRQWSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJRQHSJG" HeaderText="BJRQHSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJDBJRHQJCL" HeaderText="BJDBJRHQJCL" />
            <gt:gtAjaxGridViewColumn DataField="JGBWSJG" HeaderText="JGBWSJG" />
            <gt:gtAjaxGridViewColumn DataField="JGBHSJG" HeaderText="JGBHSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJWSJG" HeaderText="JRJWSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJHSJG" HeaderText="JRJHSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJWHR" HeaderText="JRJWHR" />
            <gt:gtAjaxGridViewColumn DataField="JRJWHSJ" HeaderText="JRJWHSJ" />
            <gt:gtAjaxGridViewColumn DataField="px" HeaderText="px" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtAjaxGridView ID="grdWLHQ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="BJCLID" HeaderText="材料名称" />
            <gt:gtAjaxGridViewColumn DataField="BJCLMC" HeaderText="BJCLMC" />
            <gt:gtAjaxGridViewColumn DataField="BJJLDW" HeaderText="BJJLDW" />
            <gt:gtAjaxGridViewColumn DataField="BJDWSJG" HeaderText="BJDWSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJDHSJG" HeaderText="BJDHSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJRQWSJG" HeaderText="BJRQWSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJRQHSJG" HeaderText="BJRQHSJG" />
            <gt:gtAjaxGridViewColumn DataField="BJDBJRHQJCL" HeaderText="BJDBJRHQJCL" />
            <gt:gtAjaxGridViewColumn DataField="JGBWSJG" HeaderText="JGBWSJG" />
            <gt:gtAjaxGridViewColumn DataField="JGBHSJG" HeaderText="JGBHSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJWSJG" HeaderText="JRJWSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJHSJG" HeaderText="JRJHSJG" />
            <gt:gtAjaxGridViewColumn DataField="JRJWHR" HeaderText="JRJWHR" />
            <gt:gtAjaxGridViewColumn DataField="JRJWHSJ" HeaderText="JRJWHSJ" />
            <gt:gtAjaxGridViewColumn DataField="px" HeaderText="px" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagCLHQ" runat="server" />
            <gt:gtPagePanel ID="pagWLHQ" runat="server" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPCLHQ" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="updWLHQ" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJRQ" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
