<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_PZGSList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PZGSList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnMX" runat="server" Text="明细" OnClick="btnMX_Click" OnMenuItemClick="btnMX_MenuItemClick" OnDropDown="btnMX_OnDropDown" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDDRZ_PZXH" HeaderText="配置序号" />
            <asp:BoundField DataField="XLXSBJDDRZ_PZMC" HeaderText="配置名称" />
            <asp:BoundField DataField="XLXSBJDDRZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDDRZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDDRZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDDRZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
