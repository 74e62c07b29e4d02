<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="PriceFactorExtensionListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceFactorExtensionListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="btnSyncQuote" runat="server" Text="同步报价单型号加点对照表" OnClick="btnTBZDZB_Click" />
    <gt:gtToolButton ID="btnBatchAdjust" runat="server" Text="批量调整加点值" OnClick="btnPLTZ_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefreshPLTZ" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshPLTZ_Click" />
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
