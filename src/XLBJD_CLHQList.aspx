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
            <asp:BoundField DataField="BJCLID" HeaderText="材料名称" />
            <asp:BoundField DataField="BJCLMC" HeaderText="BJCLMC" />
            <asp:BoundField DataField="BJJLDW" HeaderText="BJJLDW" />
            <asp:BoundField DataField="BJDWSJG" HeaderText="BJDWSJG" />
            <asp:BoundField DataField="BJDHSJG" HeaderText="BJDHSJG" />
            <asp:BoundField DataField="BJRQWSJG" HeaderText="BJRQWSJG" />
            <asp:BoundField DataField="BJRQHSJG" HeaderText="BJRQHSJG" />
            <asp:BoundField DataField="BJDBJRHQJCL" HeaderText="BJDBJRHQJCL" />
            <asp:BoundField DataField="JGBWSJG" HeaderText="JGBWSJG" />
            <asp:BoundField DataField="JGBHSJG" HeaderText="JGBHSJG" />
            <asp:BoundField DataField="JRJWSJG" HeaderText="JRJWSJG" />
            <asp:BoundField DataField="JRJHSJG" HeaderText="JRJHSJG" />
            <asp:BoundField DataField="JRJWHR" HeaderText="JRJWHR" />
            <asp:BoundField DataField="JRJWHSJ" HeaderText="JRJWHSJ" />
            <asp:BoundField DataField="px" HeaderText="px" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtAjaxGridView ID="grdWLHQ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="BJCLID" HeaderText="材料名称" />
            <asp:BoundField DataField="BJCLMC" HeaderText="BJCLMC" />
            <asp:BoundField DataField="BJJLDW" HeaderText="BJJLDW" />
            <asp:BoundField DataField="BJDWSJG" HeaderText="BJDWSJG" />
            <asp:BoundField DataField="BJDHSJG" HeaderText="BJDHSJG" />
            <asp:BoundField DataField="BJRQWSJG" HeaderText="BJRQWSJG" />
            <asp:BoundField DataField="BJRQHSJG" HeaderText="BJRQHSJG" />
            <asp:BoundField DataField="BJDBJRHQJCL" HeaderText="BJDBJRHQJCL" />
            <asp:BoundField DataField="JGBWSJG" HeaderText="JGBWSJG" />
            <asp:BoundField DataField="JGBHSJG" HeaderText="JGBHSJG" />
            <asp:BoundField DataField="JRJWSJG" HeaderText="JRJWSJG" />
            <asp:BoundField DataField="JRJHSJG" HeaderText="JRJHSJG" />
            <asp:BoundField DataField="JRJWHR" HeaderText="JRJWHR" />
            <asp:BoundField DataField="JRJWHSJ" HeaderText="JRJWHSJ" />
            <asp:BoundField DataField="px" HeaderText="px" />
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
