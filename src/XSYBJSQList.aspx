<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSYBJSQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSYBJSQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报价单ID" />
            <asp:BoundField DataField="XLXSBJD_BJFLID" HeaderText="报价分类" />
            <asp:BoundField DataField="XLXSBJD_JGBID" HeaderText="价格表ID" />
            <asp:BoundField DataField="XLXSBJD_CLHQJGBID" HeaderText="材料清单价格表ID" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_SYDWID" HeaderText="销售单位" />
            <asp:BoundField DataField="XLXSBJD_XSBMID" HeaderText="销售部门" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_FKSM" HeaderText="付款说明" />
            <asp:BoundField DataField="XLXSBJD_BZ" HeaderText="报价备注" />
            <asp:BoundField DataField="XLXSBJD_CZJSXY" HeaderText="有无技术协议" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="销售员" />
            <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
            <asp:BoundField DataField="BJFL" HeaderText="BJFL" />
            <asp:BoundField DataField="XSDW" HeaderText="XSDW" />
            <asp:BoundField DataField="BJGSBM" HeaderText="BJGSBM" />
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
            <asp:BoundField DataField="XLXSBJD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJD_WFHANDLER" HeaderText="XLXSBJD_WFHANDLER" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_ACTNAME" HeaderText="XLXSBJD_ACTNAME" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
