<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJDDBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJDDBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnSubQuoteList" runat="server" Text="总金额对比" OnClick="btnZJEDB_Click" />
    <gt:gtToolButton ID="btnTraceLink" runat="server" Text="" OnClick="btnLJZS_Click" />
    <gt:gtToolButton ID="btnMainQuoteSelect" runat="server" Text="选择主报价单" OnClick="btnZBJD_Click" OnDropDown="btnZBJD_DropDown" OnMenuItemClick="btnZBJD_MenuItemClick" />
    <gt:gtToolButton ID="btnDBBJD" runat="server" Text="对比报价单" OnClick="btnDBBJD_Click" OnDropDown="btnDBBJD_DropDown" OnMenuItemClick="btnDBBJD_MenuItemClick" />
    <gt:gtButton ID="btnOPEN" runat="server" Text="" style="display:none" OnClick="btnOPEN_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
        <asp:TableRow ID="TableRow1" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="XJYFlag" runat="server" />
    <asp:HiddenField ID="SJYFlag" runat="server" />
    <asp:HiddenField ID="HJYFlag" runat="server" />
    <asp:HiddenField ID="compareQuoteIdsField" runat="server" />
    <asp:HiddenField ID="mainQuoteIdField" runat="server" />
    <asp:HiddenField ID="txtBJFLID" runat="server" />
    <asp:HiddenField ID="customerCodeField" runat="server" />
    <asp:HiddenField ID="txtXM" runat="server" />
    <asp:HiddenField ID="txtOPEN" runat="server" />
</asp:Content>
