<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBMLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBMLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnTJYZ" runat="server" Text="调价因子" OnClick="btnTJYZ_Click" />
    <gt:gtToolButton ID="btnJGB" runat="server" Text="价格表" OnMenuItemClick="btnJGB_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="JGBIDS" Text="出厂价" />
            <gt:gtTreeNode Value="JGCIDS" Text="基价" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnSYQY" runat="server" Text="适用区域" OnClick="btnSYQY_Click" />
    <gt:gtToolButton ID="btnCLHQFD" runat="server" Text="材料行情浮动" OnClick="btnCLHQFD_Click" />
    <gt:gtToolButton ID="btnXLXSJGBMX" runat="server" Text="价格表明细" OnClick="btnXLXSJGBMX_Click" />
    <gt:gtToolButton ID="btnBJJGB" runat="server" Text="报价价格表" OnClick="btnBJJGB_Click" />
    <gt:gtToolButton ID="btnFBZWX" runat="server" Text="发布至微信" OnDropDown="btnFBZWX_DropDown" OnMenuItemClick="btnFBZWX_MenuItemClick" />
    <gt:gtToolButton ID="btnTBZXSJGB" runat="server" Text="同步至销售价格表" OnClick="btnTBZXSJGB_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnTB" runat="server" Text="" style="display:none" OnClick="btnTB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGB_MXBH" HeaderText="模型编号" />
            <asp:BoundField DataField="XLXSJGB_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGB_BZ" HeaderText="备注" />
            <asp:BoundField DataField="WXYKJ" HeaderText="微信游客价" />
            <asp:BoundField DataField="WXHYJ" HeaderText="微信会员价" />
            <asp:BoundField DataField="TBJCLID" HeaderText="铜材料价" />
            <asp:BoundField DataField="LBJCLID" HeaderText="铝材料价" />
            <asp:BoundField DataField="XLXSJGB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGB_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSJGB_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSJGB_TJYS" HeaderText="调价因素" />
            <asp:BoundField DataField="XLXSJGB_JJLY" HeaderText="基价来源" />
            <asp:BoundField DataField="XLXSJGB_BJLY" HeaderText="表价来源" />
            <asp:BoundField DataField="XLXSJGB_JSBLFS" HeaderText="计算保留方式" />
            <asp:BoundField DataField="CPML" HeaderText="产品目录" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
