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
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><input type="text" id="txtScrollTop" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdGrid_OnRowDoubleClick">
        <Columns>
            <asp:BoundField DataField="BJDID" HeaderText="报价单号" Visible="False" />
            <asp:BoundField DataField="BJDXH" HeaderText="序号" Visible="False" />
            <asp:BoundField DataField="BJDHZXX" HeaderText="报价单号" />
            <asp:BoundField DataField="XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="BDBJDBJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="BJCPXX" HeaderText="报价产品" />
            <asp:BoundField DataField="XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLYSID" HeaderText="颜色" />
            <asp:BoundField DataField="JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="BJSL" HeaderText="报价数量" />
            <asp:BoundField DataField="BDBZ" HeaderText="比对报价" />
            <asp:BoundField DataField="CPBJ" HeaderText="报价" />
            <asp:BoundField DataField="CLCBLRL" HeaderText="料价价差率(%)" />
            <asp:BoundField DataField="LRL" HeaderText="价格表表价价差率(%)" />
            <asp:BoundField DataField="CPJJ" HeaderText="价格表表价" />
            <asp:BoundField DataField="BJDHQCLCB" HeaderText="报价单行情料价" />
            <asp:BoundField DataField="TZJG" HeaderText="调整报价" />
            <asp:BoundField DataField="BJJE" HeaderText="报价金额" />
            <asp:BoundField DataField="BJDYZ" HeaderText="调整因子" Visible="False" />
            <asp:BoundField DataField="YZZ01" HeaderText="" />
            <asp:BoundField DataField="YZZ02" HeaderText="" />
            <asp:BoundField DataField="YZZ03" HeaderText="" />
            <asp:BoundField DataField="YZZ04" HeaderText="" />
            <asp:BoundField DataField="YZZ05" HeaderText="" />
            <asp:BoundField DataField="YZZ06" HeaderText="" />
            <asp:BoundField DataField="YZZ07" HeaderText="" />
            <asp:BoundField DataField="YZZ08" HeaderText="" />
            <asp:BoundField DataField="YZZ09" HeaderText="" />
            <asp:BoundField DataField="YZZ10" HeaderText="" />
            <asp:BoundField DataField="YZZ11" HeaderText="" />
            <asp:BoundField DataField="YZZ12" HeaderText="" />
            <asp:BoundField DataField="YZZ13" HeaderText="" />
            <asp:BoundField DataField="YZZ14" HeaderText="" />
            <asp:BoundField DataField="YZZ15" HeaderText="" />
            <asp:BoundField DataField="YZZ16" HeaderText="" />
            <asp:BoundField DataField="YZZ17" HeaderText="" />
            <asp:BoundField DataField="YZZ18" HeaderText="" />
            <asp:BoundField DataField="YZZ19" HeaderText="" />
            <asp:BoundField DataField="YZZ20" HeaderText="" />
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
