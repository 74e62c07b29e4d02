<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJCList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJCList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnGXBJD" runat="server" Text="更新报价单" OnClick="btnGXBJD_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh2_Click" />
    <gt:gtButton ID="btnRefresh3" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh3_Click" />
    <gt:gtButton ID="btnYZZTZ" style="display:none" runat="server" Text="因子值调整" OnClick="btnYZZTZ_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZC_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSBJDYZZC_XSQYID" HeaderText="产品目录" />
            <asp:BoundField DataField="XLXSBJDYZZC_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSBJDYZZC_ZXJMXX" HeaderText="主芯截面下限" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <script type="text/javascript">
    function PageCtrl(id) { return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]'); }
    // A factor value link of the grid: its price table, catalogue and section range go to the hidden fields, then btnYZZTZ opens the value adjustment.
    function CellClick(sJGBID, sCPMLID, sZXJMSX, sZXJMXX) {
        PageCtrl('txtYZZ_JGBID').value = sJGBID;
        PageCtrl('txtYZZ_CPMLID').value = sCPMLID;
        PageCtrl('txtYZZ_ZXJMSX').value = sZXJMSX;
        PageCtrl('txtYZZ_ZXJMXX').value = sZXJMXX;
        PageCtrl('btnYZZTZ').click();
        return false;
    }
    </script>
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="txtYZZ_JGBID" runat="server" />
    <asp:HiddenField ID="txtYZZ_CPMLID" runat="server" />
    <asp:HiddenField ID="txtYZZ_ZXJMSX" runat="server" />
    <asp:HiddenField ID="txtYZZ_ZXJMXX" runat="server" />
    <asp:HiddenField ID="txtTZZ" runat="server" />
    <asp:HiddenField ID="txtPLSZAll" runat="server" />
</asp:Content>
