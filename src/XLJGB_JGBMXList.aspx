<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_JGBMXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.PriceDetailList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置" OnMenuItemClick="btnPLSZ_MenuItemClick" OnClick="btnPLSZ_Click" OnDropDown="btnPLSZ_OnDropDown" />
    <gt:gtToolButton ID="btnXHJDDZKC" runat="server" Text="型号加点对照扩充" OnClick="btnXHJDDZKC_Click" />
    <gt:gtToolButton ID="btnCLJJ" runat="server" Text="材料价格" OnMenuItemClick="btnCLJJ_MenuItemClick" OnClick="btnCLJJ_OnClick">
        <Nodes>
            <gt:gtTreeNode Value="1" Text="材料同步" />
            <gt:gtTreeNode Value="2" Text="从文件导入材料单价" />
            <gt:gtTreeNode Value="3" Text="检查所依价格表表价" />
            <gt:gtTreeNode Value="4" Text="按差值表同步" />
            <gt:gtTreeNode Value="5" Text="线缆报价价格表导入" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnMenuItemClick="btnDR_MenuItemClick" OnDropDown="btnDR_DropDown" OnClick="btnDR_Click" />
    <gt:gtToolButton ID="btnBJZSDC" runat="server" Text="报价追溯导出" OnClick="btnBJZSDC_Click" />
    <gt:gtToolButton ID="ReviseProductButton" runat="server" Text="报价产品修订" OnClick="btnBJCPXD_Click" />
    <gt:gtToolButton ID="PriceBindingButton" runat="server" Text="价格表比对" OnClick="btnJGBBD_Click" />
    <gt:gtToolButton ID="btnSJDC" runat="server" Text="数据导出" OnClick="btnSJDC_Click" />
    <gt:gtToolButton ID="btnPDFDC" runat="server" Text="PDF导出" OnClick="btnPDFDC_Click" />
    <gt:gtToolButton ID="btnTZJLDW" runat="server" Text="调整计量单位" OnClick="btnTZJLDW_Click" />
    <gt:gtToolButton ID="sortModeButton" runat="server" Text="排序方式" OnDropDown="btnPXFS_DropDown" OnMenuItemClick="btnPXFS_MenuItemClick" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <gt:gtButton ID="btnRefreshTB" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshTB_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="JGBXX" HeaderText="基价价格表" />
            <asp:BoundField DataField="XLXSJGBMX_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGBMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSJGBMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSJGBMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSJGBMX_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGBMX_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGBMX_SYXH" HeaderText="所依序号" />
            <asp:BoundField DataField="XLXSJGBMX_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSJGB_TJYS" HeaderText="调价因素" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYZIDList" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtJGBMC" runat="server" />
    <asp:HiddenField ID="DetailCodeField" runat="server" />
    <asp:HiddenField ID="CategoryIds" runat="server" />
    <asp:HiddenField ID="txtBJLY" runat="server" />
    <asp:HiddenField ID="ValidFrom" runat="server" />
    <asp:HiddenField ID="ValidTo" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
    <asp:HiddenField ID="txtTJYS" runat="server" />
    <asp:HiddenField ID="PriceSource" runat="server" />
    <asp:HiddenField ID="txtJGBIDS" runat="server" />
</asp:Content>
