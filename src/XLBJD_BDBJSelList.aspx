<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BDBJSelList.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BDBJSelList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ConfirmButton" runat="server" Text="确定" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CancelButton" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJD_BJFLID" HeaderText="报价分类" />
            <asp:BoundField DataField="XSJGB" HeaderText="价格表" />
            <asp:BoundField DataField="XLXSBJD_CLHQJGBID" HeaderText="材料行情价格表" />
            <asp:BoundField DataField="XHDW" HeaderText="销售单位" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_XSJLMC" HeaderText="销售经理" />
            <asp:BoundField DataField="XSQY" HeaderText="销售区域" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="业务员" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_KHLXR" HeaderText="客户联系人" />
            <asp:BoundField DataField="XLXSBJD_LXDH" HeaderText="联系电话" />
            <asp:BoundField DataField="XLXSBJD_CZ" HeaderText="传真" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_XXDZ" HeaderText="详细地址" />
            <asp:BoundField DataField="XLXSBJD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
            <asp:BoundField DataField="XLXSBJD_LRL" HeaderText="利润率" />
            <asp:BoundField DataField="XLXSBJD_DOCGRPID" HeaderText="文档分组号" />
            <asp:BoundField DataField="XLXSBJD_FJS" HeaderText="附件数" />
            <asp:BoundField DataField="XLXSBJD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJD_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJD_WFHANDLER" HeaderText="已处理人" />
            <asp:BoundField DataField="XLXSBJD_ACTNAME" HeaderText="流程动作" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
