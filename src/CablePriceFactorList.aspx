<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CablePriceFactorList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CablePriceFactorList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnGRWJGRefer" style="display:none" runat="server" Text="刷新" OnClick="btnGRWJGRefer_Click" />
    <gt:gtButton ID="btnJGBTZ" style="display:none" runat="server" Text="" OnClick="btnJGBTZ_Click" />
    <gt:gtToolButton ID="btnTJB" runat="server" Text="调价表" OnClick="btnTJB_Click" OnMenuItemClick="btnTJB_MenuItemClick" OnDropDown="btnTJB_OnDropDown" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSTZYZ_MXBH" HeaderText="模型编号" />
            <asp:BoundField DataField="XLXSTZYZ_YZID" HeaderText="调价因子编码" />
            <asp:BoundField DataField="XLXSTZYZ_YZMC" HeaderText="调价因子名称" />
            <asp:BoundField DataField="JJFS" HeaderText="调价方式" />
            <asp:BoundField DataField="XLXSTZYZ_XSXH" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSTZYZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSTZYZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSTZYZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSTZYZ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSTZYZ_TJYS" HeaderText="调价因素" />
            <asp:BoundField DataField="XLXSTZYZ_JGBID" HeaderText="调价表" />
            <asp:BoundField DataField="BJCLMC" HeaderText="报价材料" />
            <asp:BoundField DataField="XLXSJGB_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGB_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="XLXSJGB_BZ" HeaderText="价格表备注" />
            <asp:BoundField DataField="XLXSJGB_JGBMC" HeaderText="价格表名称" />
            <asp:BoundField DataField="XLXSTZYZ_YZZBT" HeaderText="因子值不为0" />
            <asp:BoundField DataField="XLXSTZYZ_FGQCP" HeaderText="覆盖全产品" />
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
