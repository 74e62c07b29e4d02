<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZ_BJXDWLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZ_BJXDWLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJXDWL_XLXHID" HeaderText="系统型号" />
            <asp:BoundField DataField="XLXSBJXDWL_XLGGID" HeaderText="线缆规格ID" />
            <asp:BoundField DataField="XLXSBJXDWL_XLBZID" HeaderText="线缆标准ID" Visible="False" />
            <asp:BoundField DataField="XLXSBJXDWL_XLYSID" HeaderText="线缆颜色ID" Visible="False" />
            <asp:BoundField DataField="XLBZID" HeaderText="线缆标准ID" />
            <asp:BoundField DataField="XLXSBJXDWL_DYDJID" HeaderText="电压等级ID" />
            <asp:BoundField DataField="XLYSID" HeaderText="线缆颜色ID" />
            <asp:BoundField DataField="WLBM" HeaderText="物料ID" />
            <asp:BoundField DataField="WLXX" HeaderText="物料信息" />
            <asp:BoundField DataField="XLXSBJXDWL_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJXDWL_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJXDWL_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
