<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="SaleBJCS.ascx.cs" Inherits="BraraRia.CableSalesQuote.CableQuotationList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZJ_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="TZLX" HeaderText="特征类型" />
            <asp:BoundField DataField="TZ" HeaderText="特征" />
            <asp:BoundField DataField="XLXSBJDYZZJ_XHBBH" HeaderText="型号不包含" />
            <asp:BoundField DataField="GYFL" HeaderText="工艺分类" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="SelectedYzList" runat="server" />
</asp:Content>
