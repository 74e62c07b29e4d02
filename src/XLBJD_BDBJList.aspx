<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BDBJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BDBJList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="CostPriceButton" runat="server" Text="产品报价" OnClick="btnCPBJ_Click" OnMenuItemClick="btnCPBJ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="后台自动取得默认值" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="MaterialRateButton" runat="server" Text="材料成本利润率" OnClick="btnCLCBLRL_Click" OnMenuItemClick="btnCLCBLRL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="后台自动取得默认值" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="TableRateButton" runat="server" Text="利润率" OnClick="btnLRL_Click" OnMenuItemClick="btnLRL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="后台自动取得默认值" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="BatchRecoveryButton" runat="server" Text="批量恢复报价" OnClick="btnPLHF_Click" />
    <gt:gtToolButton ID="CompareButton" runat="server" Text="报价单对比分析" OnClick="btnDBFX_Click" />
    <gt:gtButton ID="AdjustPriceButton" runat="server" Text="调整价格" OnClick="btnTZJG_Click" />
    <gt:gtButton ID="btnRecovery" runat="server" Text="恢复报价" OnClick="btnRecovery_Click" />
    <gt:gtButton ID="btnRefresh" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtScrollTop</asp:TableCell><asp:TableCell runat="server"><input type="text" id="txtScrollTop" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdGrid_OnRowDoubleClick">
        <Columns>
            <asp:BoundField DataField="BJDID" HeaderText="BJDID" />
            <asp:BoundField DataField="BJDXH" HeaderText="BJDXH" />
            <asp:BoundField DataField="BJDHZXX" HeaderText="BJDHZXX" />
            <asp:BoundField DataField="XSSX" HeaderText="XSSX" />
            <asp:BoundField DataField="BDBJDID" HeaderText="BDBJDID" />
            <asp:BoundField DataField="BDBJDXH" HeaderText="BDBJDXH" />
            <asp:BoundField DataField="BDBJDBJRQ" HeaderText="BDBJDBJRQ" />
            <asp:BoundField DataField="px" HeaderText="px" />
            <asp:BoundField DataField="BJDZFLX" HeaderText="BJDZFLX" />
            <asp:BoundField DataField="BJCPXX" HeaderText="BJCPXX" />
            <asp:BoundField DataField="XLXHID" HeaderText="XLXHID" />
            <asp:BoundField DataField="XLGGID" HeaderText="XLGGID" />
            <asp:BoundField DataField="XLBZID" HeaderText="XLBZID" />
            <asp:BoundField DataField="DYDJID" HeaderText="DYDJID" />
            <asp:BoundField DataField="XLYSID" HeaderText="XLYSID" />
            <asp:BoundField DataField="JLDW" HeaderText="JLDW" />
            <asp:BoundField DataField="BJSL" HeaderText="BJSL" />
            <asp:BoundField DataField="BDBZ" HeaderText="BDBZ" />
            <asp:BoundField DataField="CPBJ" HeaderText="CPBJ" />
            <asp:BoundField DataField="CLCBLRL" HeaderText="CLCBLRL" />
            <asp:BoundField DataField="LRL" HeaderText="LRL" />
            <asp:BoundField DataField="CPJJ" HeaderText="CPJJ" />
            <asp:BoundField DataField="BJDHQCLCB" HeaderText="BJDHQCLCB" />
            <asp:BoundField DataField="TZJG" HeaderText="TZJG" />
            <asp:BoundField DataField="BJJE" HeaderText="BJJE" />
            <asp:BoundField DataField="BJDYZ" HeaderText="BJDYZ" />
            <asp:BoundField DataField="YZZ01" HeaderText="YZZ01" />
            <asp:BoundField DataField="YZZ02" HeaderText="YZZ02" />
            <asp:BoundField DataField="YZZ03" HeaderText="YZZ03" />
            <asp:BoundField DataField="YZZ04" HeaderText="YZZ04" />
            <asp:BoundField DataField="YZZ05" HeaderText="YZZ05" />
            <asp:BoundField DataField="YZZ06" HeaderText="YZZ06" />
            <asp:BoundField DataField="YZZ07" HeaderText="YZZ07" />
            <asp:BoundField DataField="YZZ08" HeaderText="YZZ08" />
            <asp:BoundField DataField="YZZ09" HeaderText="YZZ09" />
            <asp:BoundField DataField="YZZ10" HeaderText="YZZ10" />
            <asp:BoundField DataField="YZZ11" HeaderText="YZZ11" />
            <asp:BoundField DataField="YZZ12" HeaderText="YZZ12" />
            <asp:BoundField DataField="YZZ13" HeaderText="YZZ13" />
            <asp:BoundField DataField="YZZ14" HeaderText="YZZ14" />
            <asp:BoundField DataField="YZZ15" HeaderText="YZZ15" />
            <asp:BoundField DataField="YZZ16" HeaderText="YZZ16" />
            <asp:BoundField DataField="YZZ17" HeaderText="YZZ17" />
            <asp:BoundField DataField="YZZ18" HeaderText="YZZ18" />
            <asp:BoundField DataField="YZZ19" HeaderText="YZZ19" />
            <asp:BoundField DataField="YZZ20" HeaderText="YZZ20" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFLAG" runat="server" />
    <asp:HiddenField ID="txtVALUE" runat="server" />
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="quoteSeqField" runat="server" />
    <asp:HiddenField ID="txtBDBJDID" runat="server" />
    <asp:HiddenField ID="refQuoteSeqField" runat="server" />
    <asp:HiddenField ID="columnSpecField" runat="server" />
</asp:Content>
