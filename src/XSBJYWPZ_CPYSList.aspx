<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZ_CPYSList.aspx.cs" Inherits="BraraRia.CableSalesQuote.SalesQuoteColourConfigList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJCPYS_CPYT" HeaderText="产品用途" Visible="False" />
            <asp:BoundField DataField="XLXSBJCPYS_XLJBXHID" HeaderText="线缆基本型号" Visible="False" />
            <asp:BoundField DataField="XLXSBJCPYS_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSBJCPYS_XLYSID" HeaderText="颜色" Visible="False" />
            <asp:BoundField DataField="XLXSBJCPYS_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJCPYS_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJCPYS_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="CPYT" HeaderText="产品用途" />
            <asp:BoundField DataField="XLJBXHID" HeaderText="线缆基本型号" />
            <asp:BoundField DataField="XLYS" HeaderText="颜色" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
