<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="PriceFactorExtensionListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorExtensionListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="btnDR" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="btnSyncQuote" runat="server" Text="btnSyncQuote" OnClick="btnTBZDZB_Click" />
    <gt:gtToolButton ID="btnBatchAdjust" runat="server" Text="btnBatchAdjust" OnClick="btnPLTZ_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="btnRefresh" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefreshPLTZ" runat="server" Text="btnRefreshPLTZ" OnClick="btnRefreshPLTZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdTJYZJDKCB" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="TJYZJDKCB_KCQXLXHID" HeaderText="扩充前线缆型号" />
            <asp:BoundField DataField="TJYZJDKCB_KCHXLXHID" HeaderText="扩充后线缆型号" />
            <asp:BoundField DataField="TJYZJDKCB_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="TJYZJDKCB_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="TJYZJDKCB_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="TJYZJDKCB_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="TJYZJDKCB_KCHDYDJID" HeaderText="扩充后电压等级" />
            <asp:BoundField DataField="TJYZJDKCB_JDZ" HeaderText="综合加点" />
            <asp:BoundField DataField="TJYZJDKCB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="TJYZJDKCB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtBatchAdjustPoints" runat="server" />
</asp:Content>
