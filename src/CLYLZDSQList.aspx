<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQList" WorkflowActions="Agree,Reject" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJYLZD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSBJYLZD_SQDH" HeaderText="申请单号" />
            <asp:BoundField DataField="XLXSBJYLZD_SQR" HeaderText="申请人" />
            <asp:BoundField DataField="XLXSBJYLZD_SQSJ" HeaderText="申请时间" />
            <asp:BoundField DataField="XLXSBJYLZD_WCSJ" HeaderText="完成时间" />
            <asp:BoundField DataField="XLXSBJYLZD_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJYLZD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJYLZD_FJS" HeaderText="附件数" />
            <asp:BoundField DataField="XLXSBJYLZD_DOCGRPID" HeaderText="文档分组号" />
            <asp:BoundField DataField="XLXSBJYLZD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJYLZD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJYLZD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJYLZD_WFHANDLER" HeaderText="已处理人" />
            <asp:BoundField DataField="XLXSBJYLZD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJYLZD_WFINST" HeaderText="工作流实例号" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
