<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.OuterCableProductList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WBXLXHID" HeaderText="替换前型号" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WBXLGGID" HeaderText="替换前规格" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_XLXHID" HeaderText="替换后型号" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_XLGGID" HeaderText="替换后规格" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WBDYDJID" HeaderText="替换前电压等级" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_DYDJID" HeaderText="替换后电压等级" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLWBBJDXHGGDZB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
