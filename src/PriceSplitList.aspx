<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="PriceSplitList.cs" Inherits="BraraRia.CableSalesQuote.PriceSplitList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnYesSplit" runat="server" Text="" OnClick="btnFGCFCP_Click" />
    <gt:gtToolButton ID="btnNoSplit" runat="server" Text="" OnClick="btnTGCFCP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdGRID" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="DPSCZB" HeaderText="结构尺重表" />
            <asp:BoundField DataField="DPSHH" HeaderText="导入行号" />
            <asp:BoundField DataField="XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="YPSCZB" HeaderText="结构尺重表" />
            <asp:BoundField DataField="YPSHH" HeaderText="导入行号" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
