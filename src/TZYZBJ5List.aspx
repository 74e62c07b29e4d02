<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ5List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ5List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ5_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XSQYID" HeaderText="销售区域" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDYZZ5_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDYZZ5_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZ5_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZ5_ZXJMXX" HeaderText="主芯截面下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
