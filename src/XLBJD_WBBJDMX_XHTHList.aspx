<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_XHTHList.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDMX_XHTHList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnTHXH" runat="server" Text="型号替换" OnClick="btnTHXH_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLWBBJDXHDZB_WBXLXHID" HeaderText="外部型号" />
            <asp:BoundField DataField="XLWBBJDXHDZB_XLXHID" HeaderText="系统型号" />
            <asp:BoundField DataField="XLWBBJDXHDZB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLWBBJDXHDZB_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLWBBJDXHDZB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtDRHHList" runat="server" />
</asp:Content>
