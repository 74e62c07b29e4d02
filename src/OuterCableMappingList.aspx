<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="OuterCableMappingList.aspx.cs" Inherits="BraraRia.CableSalesQuote.OuterCableMappingList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLWBBJDDYDZB_WBDYDJID" HeaderText="外部电压等级" />
            <asp:BoundField DataField="XLWBBJDDYDZB_DYDJID" HeaderText="系统电压等级" />
            <asp:BoundField DataField="XLWBBJDDYDZB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLWBBJDDYDZB_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLWBBJDDYDZB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
