<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLCBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLCBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnHSJJ" runat="server" Text="含税基价" OnClick="btnHSJJ_Click" />
    <gt:gtToolButton ID="btnSJDC" runat="server" Text="数据导出" OnClick="btnSJDC_Click" />
    <gt:gtToolButton ID="btnPLTJ" runat="server" Text="批量调价" OnMenuItemClick="btnPLTJ_MenuItemClick" OnDropDown="btnPLTJ_OnDropDown" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh2_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXLBJDMX" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLYS" HeaderText="颜色" />
            <asp:BoundField DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtPLSZYZList" runat="server" />
    <asp:HiddenField ID="txtTZZ" runat="server" />
    <asp:HiddenField ID="txtPLSZAll" runat="server" />
</asp:Content>
