<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJCPXDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJCPXDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJYLZDMX_SQDH" HeaderText="申请单号" />
            <asp:BoundField DataField="XLXSBJYLZDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BJDXH" HeaderText="报价单序号" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BJDXLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BJDXLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BJDXLBZID" HeaderText="标准" Visible="False" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BJDDYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJYLZDMX_XLXHID" HeaderText="修订型号" />
            <asp:BoundField DataField="XLXSBJYLZDMX_XLGGID" HeaderText="修订规格" />
            <asp:BoundField DataField="XLXSBJYLZDMX_XLBZID" HeaderText="修订标准" Visible="False" />
            <asp:BoundField DataField="XDXLBZ" HeaderText="修订标准" />
            <asp:BoundField DataField="XLXSBJYLZDMX_DYDJID" HeaderText="修订电压等级" />
            <asp:BoundField DataField="XLXSBJYLZDMX_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJYLZDMX_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJYLZDMX_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJYLZDMX_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJYLZDMX_DZSC" HeaderText="定制生产" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
