<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJCPYS" runat="server" Text="报价产品颜色" OnMenuItemClick="btnBJCPYS_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="CPYT" Text="产品用途颜色" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnMRJLDW" runat="server" Text="默认计量单位" OnMenuItemClick="btnMRJLDW_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="JBXHSZ" Text="按基本型号设置计量单位" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnBJXDBZ" runat="server" Text="下单标准" OnMenuItemClick="btnBJXDBZ_MenuItemClick" />
    <gt:gtToolButton ID="btnBJCPWL" runat="server" Text="报价产品物料" OnClick="btnBJCPWL_Click" />
    <gt:gtToolButton ID="btnBJCPMRBZDY" runat="server" Text="默认型号定义" OnClick="btnBJCPMRBZDY_Click" />
    <gt:gtToolButton ID="btnWGCP" runat="server" Text="外购产品" OnClick="btnWGCP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXSBJYWPZ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJPZ_MDID" HeaderText="模块" />
            <asp:BoundField DataField="XLXSBJPZ_BJFLIDS" HeaderText="报价分类IDS" />
            <asp:BoundField DataField="XLXSBJPZ_KHJSLY" HeaderText="客户检索来源" />
            <asp:BoundField DataField="XLXSBJPZ_XMJSLY" HeaderText="项目检索来源" />
            <asp:BoundField DataField="XLXSBJPZ_KHBT" HeaderText="客户必填" />
            <asp:BoundField DataField="XLXSBJPZ_XMBT" HeaderText="项目必填" />
            <asp:BoundField DataField="XLXSBJPZ_CLYLZJFS" HeaderText="材料用量追加方式" />
            <asp:BoundField DataField="XLXSBJPZ_ALMXZBJCL" HeaderText="按栏目新增报价材料" />
            <asp:BoundField DataField="XLXSBJPZ_ZDBMIDS" HeaderText="制定部门IDS" />
            <asp:BoundField DataField="XLXSBJPZ_ZDRGHS" HeaderText="制定人工号S" />
            <asp:BoundField DataField="XLXSBJPZ_SQXMBAGL" HeaderText="售前项目备案管理" />
            <asp:BoundField DataField="XLXSBJPZ_XZKHYQ" HeaderText="新增客户要求" />
            <asp:BoundField DataField="XLXSBJPZ_XZXMYQ" HeaderText="新增项目要求" />
            <asp:BoundField DataField="XLXSBJPZ_BMYSLIST" HeaderText="编码要素" />
            <asp:BoundField DataField="XLXSBJPZ_WBPPZXSX" HeaderText="电压&amp;标准匹配执行" />
            <asp:BoundField DataField="TBJCLMC" HeaderText="铜报价材料" />
            <asp:BoundField DataField="LBJCLMC" HeaderText="铝报价材料" />
            <asp:BoundField DataField="XLXSBJPZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJPZ_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJPZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
