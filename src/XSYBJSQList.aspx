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
            <asp:BoundField DataField="BJFL" HeaderText="报价分类" />
            <asp:BoundField DataField="XLXSBJD_JGBID" HeaderText="价格表ID" />
            <asp:BoundField DataField="XLXSBJD_CLHQJGBID" HeaderText="材料清单价格表ID" />
            <asp:BoundField DataField="XLXSBJD_BJRQ" HeaderText="报价日期" />
            <asp:BoundField DataField="XSDW" HeaderText="销售单位" />
            <asp:BoundField DataField="BJGSBM" HeaderText="销售部门" />
            <asp:BoundField DataField="XLXSBJD_KH" HeaderText="客户" />
            <asp:BoundField DataField="XLXSBJD_XMMC" HeaderText="项目" />
            <asp:BoundField DataField="XLXSBJD_FKSM" HeaderText="付款说明" />
            <asp:BoundField DataField="XLXSBJD_BZ" HeaderText="报价备注" />
            <asp:BoundField DataField="XLXSBJD_CZJSXY" HeaderText="有无技术协议" />
            <asp:BoundField DataField="XLXSBJD_TXY" HeaderText="销售员" />
            <asp:BoundField DataField="XLXSBJD_ZJE" HeaderText="总金额" />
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
            <asp:BoundField DataField="XLXSBJD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJD_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJD_WFID" HeaderText="工作流号" />
            <asp:BoundField DataField="XLXSBJD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSBJD_WFHANDLER" HeaderText="已处理人" />
            <asp:BoundField DataField="XLXSBJD_WFINST" HeaderText="工作流实例号" />
            <asp:BoundField DataField="XLXSBJD_ACTNAME" HeaderText="流程动作" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
