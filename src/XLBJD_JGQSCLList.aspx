<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_JGQSCL.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_JGQSCLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="BJCLMC" HeaderText="材料名称" />
            <asp:BoundField DataField="WLXX" HeaderText="物料信息" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJCLID" runat="server" />
    <asp:HiddenField ID="txtBJCLMC" runat="server" />
    <asp:HiddenField ID="txtWLXX" runat="server" />
</asp:Content>
