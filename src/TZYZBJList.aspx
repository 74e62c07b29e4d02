<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnGRWJGRefer" style="display:none" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
    <gt:gtButton ID="btnJGBTZ" runat="server" Text="" style="display:none" OnClick="btnJGBTZ_Click" />
    <gt:gtToolButton ID="btnTJB" runat="server" Text="调价表" OnClick="btnTJB_Click" OnMenuItemClick="btnTJB_MenuItemClick" OnDropDown="btnTJB_OnDropDown" />
    <gt:gtToolButton ID="btnBJFL" runat="server" Text="报价分类" OnMenuItemClick="btnBJFL_MenuItemClick" OnDropDown="btnBJFL_OnDropDown" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSTZYZ_MXBH" HeaderText="模型编号" />
            <asp:BoundField DataField="XLXSTZYZ_YZID" HeaderText="调价因子编码" />
            <asp:BoundField DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" />
            <asp:BoundField DataField="CLQDTX" HeaderText="材料清单提醒" Visible="False" />
            <asp:BoundField DataField="JJFS" HeaderText="调价方式" />
            <asp:BoundField DataField="XLXSTZYZ_BCYTJ" HeaderText="不参与调价" />
            <asp:BoundField DataField="XLXSTZYZ_XSXH" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSTZYZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSTZYZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSTZYZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSTZYZ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSTZYZ_TJYS" HeaderText="调价因素" />
            <asp:BoundField DataField="XLXSTZYZ_JGBID" HeaderText="调价表" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" Visible="False" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" Visible="False" />
            <asp:BoundField DataField="XLXSJGB_BZ" HeaderText="价格表备注" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" Visible="False" />
            <asp:BoundField DataField="XLXSTZYZ_WPIDLIST" HeaderText="工作流事务" />
            <asp:BoundField DataField="XLXSTZYZ_ZDWPIDLIST" HeaderText="只读事务" />
            <asp:BoundField DataField="XLXSTZYZ_HCBZ" HeaderText="互斥" />
            <asp:BoundField DataField="XLXSTZYZ_TJLX" HeaderText="调价类型" />
            <asp:BoundField DataField="XLXSTZYZ_TYZZYZID" HeaderText="调因子值方式" />
            <asp:BoundField DataField="XLXSTZYZ_YZZZD" HeaderText="因子值只读" />
            <asp:BoundField DataField="XLXSTZYZ_ABJCPJYYZZ" HeaderText="按报价产品校验因子值" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <script type="text/javascript">
    function PageCtrl(id) { return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]'); }
    // A price table link of the grid: its table, adjust rule, factor and list flag go to the hidden fields, then btnJGBTZ opens the table.
    function CellClick(sJGBID, sTJYS, sTJYZID, sCLQDTX) {
        PageCtrl('txtJGBID').value = sJGBID;
        PageCtrl('txtTJYS').value = sTJYS;
        PageCtrl('txtTJYZID').value = sTJYZID;
        PageCtrl('txtCLQDTX').value = sCLQDTX;
        PageCtrl('btnJGBTZ').click();
        return false;
    }
    </script>
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtTJYS" runat="server" />
    <asp:HiddenField ID="txtTJYZID" runat="server" />
    <asp:HiddenField ID="txtCLQDTX" runat="server" />
</asp:Content>
