<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJHList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJHList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZH_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLYSMC" HeaderText="线缆颜色" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDYZZH_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZH_XLYSID" HeaderText="线缆颜色ID" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZH_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZH_BJSLXX" HeaderText="报价数量下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
