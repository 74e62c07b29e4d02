<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJ8.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZD_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLYSID" HeaderText="线缆颜色ID" />
            <asp:BoundField DataField="XLYSMC" HeaderText="线缆颜色" />
            <asp:BoundField DataField="XLXSBJDYZZD_XLYSID" HeaderText="线缆颜色ID" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZD_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZD_ZXJMXX" HeaderText="主芯截面下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="FactorListField" runat="server" />
</asp:Content>
