<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJFList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJFList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="删除查询结果" OnClick="btnSCSC_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZF_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="DTCLID" HeaderText="导体材料" />
            <asp:BoundField DataField="XLXSBJDYZZF_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZF_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLSX" HeaderText="报价数量上限" />
            <asp:BoundField DataField="XLXSBJDYZZF_BJSLXX" HeaderText="报价数量下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
