<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJCLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLXSBJCLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQuoteSegments" runat="server" Text="材料行情分段" OnClick="btnCLHQFD_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJCL_BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <asp:BoundField DataField="XLXSBJCL_BJJZ" HeaderText="报价计重" />
            <asp:BoundField DataField="XLXSBJCL_JTZ" HeaderText="计铜重" />
            <asp:BoundField DataField="XLXSBJCL_JLZ" HeaderText="计铝重" />
            <asp:BoundField DataField="XLXSBJCL_BJHQ" HeaderText="报价行情" />
            <asp:BoundField DataField="XLXSBJCL_CLHQFD" HeaderText="材料行情分段" />
            <asp:BoundField DataField="XLXSBJCL_ZZSL" HeaderText="增值税率%" />
            <asp:BoundField DataField="XLXSBJCL_JGYBJCLID" HeaderText="加工原报价材料" />
            <asp:BoundField DataField="XLXSBJCL_CGY" HeaderText="采购员" />
            <asp:BoundField DataField="XLXSBJCL_HQBDPL" HeaderText="行情变动频率" />
            <asp:BoundField DataField="XLXSBJCL_ZCSCPZ" HeaderText="主材市场" />
            <asp:BoundField DataField="XLXSBJCL_ZCSCID" HeaderText="主材市场品种" />
            <asp:BoundField DataField="XLXSBJCL_SFQR" HeaderText="确认" />
            <asp:BoundField DataField="XLXSBJCL_QYRQ" HeaderText="启用日期" />
            <asp:BoundField DataField="XLXSBJCL_TYBZ" HeaderText="停用标志" />
            <asp:BoundField DataField="XLXSBJCL_TYRQ" HeaderText="停用日期" />
            <asp:BoundField DataField="XLXSBJCL_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJCL_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJCL_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJCL_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
