<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJDList.cs" Inherits="BraraRia.CableSalesQuote.XLBJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnZBZT" runat="server" Text="更新反馈结果历史数据" OnClick="btnZBZT_Click" />
    <gt:gtButton ID="btnGRWJGRefer" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJD_BJFLID" HeaderText="报价分类" />
            <asp:BoundField DataField="XSJGB" HeaderText="XSJGB" />
            <asp:BoundField DataField="XLXSBJD_TJ" HeaderText="铜价" />
            <asp:BoundField DataField="XLXSBJD_LJ" HeaderText="铝价" />
            <asp:BoundField DataField="XLXSBJD_CLHQJGBID" HeaderText="材料行情价格表" />
            <asp:BoundField DataField="XHDW" HeaderText="XHDW" />
            <asp:BoundField DataField="XSBM" HeaderText="XSBM" />
            <asp:BoundField DataField="XLXSBJD_FKSM" HeaderText="付款说明" />
            <asp:BoundField DataField="XSQY" HeaderText="XSQY" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="业务员" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_KHLXR" HeaderText="客户联系人" />
            <asp:BoundField DataField="XLXSBJD_LXDH" HeaderText="联系电话" />
            <asp:BoundField DataField="XLXSBJD_CZ" HeaderText="XLXSBJD_CZ" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_XXDZ" HeaderText="XLXSBJD_XXDZ" />
            <asp:BoundField DataField="XLXSBJD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
            <asp:BoundField DataField="XLXSBJD_LRL" HeaderText="利润率" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_XSJLMC" HeaderText="销售经理" />
            <asp:BoundField DataField="XLXSBJD_CZJSXY" HeaderText="承兑结算协议" />
            <asp:BoundField DataField="XLXSBJD_KHDH" HeaderText="客户单号" />
            <asp:BoundField DataField="XLXSBJD_ZDXJJCL" HeaderText="最低限价价差率" />
            <asp:BoundField DataField="XLXSBJD_SQR" HeaderText="申请人" />
            <asp:BoundField DataField="XLXSBJD_FKQXNR" HeaderText="付款期限" />
            <asp:BoundField DataField="XLXSBJD_FKRQ" HeaderText="XLXSBJD_FKRQ" />
            <asp:BoundField DataField="ZDFXYQR" HeaderText="ZDFXYQR" />
            <asp:BoundField DataField="FKJG" HeaderText="FKJG" />
            <asp:BoundField DataField="KZSZ01" HeaderText="KZSZ01" />
            <asp:BoundField DataField="KZSZ02" HeaderText="KZSZ02" />
            <asp:BoundField DataField="KZSZ03" HeaderText="KZSZ03" />
            <asp:BoundField DataField="KZSZ04" HeaderText="KZSZ04" />
            <asp:BoundField DataField="KZSZ05" HeaderText="KZSZ05" />
            <asp:BoundField DataField="KZZF01" HeaderText="KZZF01" />
            <asp:BoundField DataField="KZZF02" HeaderText="KZZF02" />
            <asp:BoundField DataField="KZZF03" HeaderText="KZZF03" />
            <asp:BoundField DataField="KZZF04" HeaderText="KZZF04" />
            <asp:BoundField DataField="KZZF05" HeaderText="KZZF05" />
            <asp:BoundField DataField="KZZF06" HeaderText="KZZF06" />
            <asp:BoundField DataField="KZZF07" HeaderText="KZZF07" />
            <asp:BoundField DataField="KZZF08" HeaderText="KZZF08" />
            <asp:BoundField DataField="KZZF09" HeaderText="KZZF09" />
            <asp:BoundField DataField="KZZF10" HeaderText="KZZF10" />
            <asp:BoundField DataField="KZRQ01" HeaderText="KZRQ01" />
            <asp:BoundField DataField="KZRQ02" HeaderText="KZRQ02" />
            <asp:BoundField DataField="KZRQ03" HeaderText="KZRQ03" />
            <asp:BoundField DataField="KZRQ04" HeaderText="KZRQ04" />
            <asp:BoundField DataField="KZRQ05" HeaderText="KZRQ05" />
            <asp:BoundField DataField="KZWB01" HeaderText="KZWB01" />
            <asp:BoundField DataField="KZWB02" HeaderText="KZWB02" />
            <asp:BoundField DataField="KZWB03" HeaderText="KZWB03" />
            <asp:BoundField DataField="KZWB04" HeaderText="KZWB04" />
            <asp:BoundField DataField="KZWB05" HeaderText="KZWB05" />
            <asp:BoundField DataField="XLXSBJD_DOCGRPID" HeaderText="文档分组号" />
            <asp:BoundField DataField="XLXSBJD_FJS" HeaderText="附件数" />
            <asp:BoundField DataField="XLXSBJD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJD_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJD_WFHANDLER" HeaderText="XLXSBJD_WFHANDLER" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_ACTNAME" HeaderText="XLXSBJD_ACTNAME" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
