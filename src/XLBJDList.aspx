<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJDList.cs" Inherits="BraraRia.CableSalesQuote.XLBJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnZBZT" runat="server" Text="更新反馈结果历史数据" OnClick="btnZBZT_Click" />
    <gt:gtButton ID="btnGRWJGRefer" style="display:none" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJD_BJFLID" HeaderText="报价分类" />
            <asp:BoundField DataField="XSJGB" HeaderText="价格表" />
            <asp:BoundField DataField="XLXSBJD_TJ" HeaderText="铜价" />
            <asp:BoundField DataField="XLXSBJD_LJ" HeaderText="铝价" />
            <asp:BoundField DataField="XLXSBJD_CLHQJGBID" HeaderText="材料行情价格表" />
            <asp:BoundField DataField="XHDW" HeaderText="销售单位" />
            <asp:BoundField DataField="XSBM" HeaderText="销售部门" />
            <asp:BoundField DataField="XLXSBJD_FKSM" HeaderText="付款说明" />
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
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_XSJLMC" HeaderText="销售经理" />
            <asp:BoundField DataField="XLXSBJD_CZJSXY" HeaderText="承兑结算协议" />
            <asp:BoundField DataField="XLXSBJD_KHDH" HeaderText="客户单号" />
            <asp:BoundField DataField="XLXSBJD_ZDXJJCL" HeaderText="最低限价价差率" />
            <asp:BoundField DataField="XLXSBJD_SQR" HeaderText="申请人" />
            <asp:BoundField DataField="XLXSBJD_FKQXNR" HeaderText="付款期限" />
            <asp:BoundField DataField="XLXSBJD_FKRQ" HeaderText="反馈日期" />
            <asp:BoundField DataField="ZDFXYQR" HeaderText="撞单分析已确认" />
            <asp:BoundField DataField="FKJG" HeaderText="反馈结果" />
            <asp:BoundField DataField="KZSZ01" HeaderText="扩展数值01" Visible="False" />
            <asp:BoundField DataField="KZSZ02" HeaderText="扩展数值02" Visible="False" />
            <asp:BoundField DataField="KZSZ03" HeaderText="扩展数值03" Visible="False" />
            <asp:BoundField DataField="KZSZ04" HeaderText="扩展数值04" Visible="False" />
            <asp:BoundField DataField="KZSZ05" HeaderText="扩展数值05" Visible="False" />
            <asp:BoundField DataField="KZZF01" HeaderText="扩展字符01" Visible="False" />
            <asp:BoundField DataField="KZZF02" HeaderText="扩展字符02" Visible="False" />
            <asp:BoundField DataField="KZZF03" HeaderText="扩展字符03" Visible="False" />
            <asp:BoundField DataField="KZZF04" HeaderText="扩展字符04" Visible="False" />
            <asp:BoundField DataField="KZZF05" HeaderText="扩展字符05" Visible="False" />
            <asp:BoundField DataField="KZZF06" HeaderText="扩展字符06" Visible="False" />
            <asp:BoundField DataField="KZZF07" HeaderText="扩展字符07" Visible="False" />
            <asp:BoundField DataField="KZZF08" HeaderText="扩展字符08" Visible="False" />
            <asp:BoundField DataField="KZZF09" HeaderText="扩展字符09" Visible="False" />
            <asp:BoundField DataField="KZZF10" HeaderText="扩展字符10" Visible="False" />
            <asp:BoundField DataField="KZRQ01" HeaderText="扩展日期01" Visible="False" />
            <asp:BoundField DataField="KZRQ02" HeaderText="扩展日期02" Visible="False" />
            <asp:BoundField DataField="KZRQ03" HeaderText="扩展日期03" Visible="False" />
            <asp:BoundField DataField="KZRQ04" HeaderText="扩展日期04" Visible="False" />
            <asp:BoundField DataField="KZRQ05" HeaderText="扩展日期05" Visible="False" />
            <asp:BoundField DataField="KZWB01" HeaderText="扩展文本01" Visible="False" />
            <asp:BoundField DataField="KZWB02" HeaderText="扩展文本02" Visible="False" />
            <asp:BoundField DataField="KZWB03" HeaderText="扩展文本03" Visible="False" />
            <asp:BoundField DataField="KZWB04" HeaderText="扩展文本04" Visible="False" />
            <asp:BoundField DataField="KZWB05" HeaderText="扩展文本05" Visible="False" />
            <asp:BoundField DataField="XLXSBJD_DOCGRPID" HeaderText="文档分组号" />
            <asp:BoundField DataField="XLXSBJD_FJS" HeaderText="附件数" />
            <asp:BoundField DataField="XLXSBJD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJD_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJD_WFHANDLER" HeaderText="已处理人" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_ACTNAME" HeaderText="流程动作" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
