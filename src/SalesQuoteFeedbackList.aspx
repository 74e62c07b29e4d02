<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="SalesQuoteFeedbackList.aspx.cs" Inherits="BraraRia.CableSalesQuote.SalesQuoteFeedbackList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJD_BJDID" HeaderText="报价单ID" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJD_BJFLID" HeaderText="报价分类" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="销售员" />
            <asp:BoundField DataField="XLXSBJD_XSBMID" HeaderText="销售部门" />
            <asp:BoundField DataField="XLXSBJD_XSQYID" HeaderText="销售区域" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
            <asp:BoundField DataField="XLXSBJD_ZBJE" HeaderText="中标金额" />
            <asp:BoundField DataField="HTJE" HeaderText="合同金额" />
            <asp:BoundField DataField="DDJE" HeaderText="订单金额" />
            <asp:BoundField DataField="FHJE" HeaderText="发货金额" />
            <asp:BoundField DataField="HKJE" HeaderText="回款金额" />
            <asp:BoundField DataField="XLXSBJD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
