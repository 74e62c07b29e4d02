<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJGList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJGList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZG_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSBJDYZZG_DTCLID" HeaderText="导体材料" />
            <asp:BoundField DataField="XLXSBJDYZZG_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZG_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSBJDYZZG_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZG_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XLXSBJDYZZG_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZG_BJSLXX" HeaderText="报价数量下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
