<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZD_CBZSList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZD_CBZSList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefreshCost" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshCLHQTZ_Click" />
    <asp:LinkButton ID="lblProductInfo" runat="server" Text="" OnClick="lblBJCP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblMaterialCost" runat="server" Text="材料成本" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtMaterialCost" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblUnit" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLJGCZBLM_BJCLID" HeaderText="报价材料编号" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="报价材料名称" />
            <asp:BoundField DataField="WLXX" HeaderText="物料信息" />
            <asp:BoundField DataField="CLJG" HeaderText="材料价格" />
            <asp:BoundField DataField="CLSL" HeaderText="材料用量(Kg)" />
            <asp:BoundField DataField="px0" HeaderText="排序" />
            <asp:BoundField DataField="SHL" HeaderText="材料损耗率(%)" />
            <asp:BoundField DataField="CLJGBL" HeaderText="材料用量比例" />
            <asp:BoundField DataField="CLCB" HeaderText="材料成本" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJCLID" runat="server" />
    <asp:HiddenField ID="txtMaterialName" runat="server" />
    <asp:HiddenField ID="txtMaterialInfo" runat="server" />
</asp:Content>
