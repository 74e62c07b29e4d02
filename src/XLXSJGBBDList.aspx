<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="WireSalesQuoteCompareList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WireSalesQuoteCompareList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ExportButton" runat="server" Text="数据导出" OnClick="btnSJDC_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="JGBID" HeaderText="价格表（原始）" />
            <asp:BoundField DataField="JGBXH" HeaderText="序号（原始）" />
            <asp:BoundField DataField="XLXSJGBMX_JGBID" HeaderText="价格表（比对）" />
            <asp:BoundField DataField="XLXSJGBMX_XH" HeaderText="序号（比对）" />
            <asp:BoundField DataField="XLXSJGBMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSJGBMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSJGBMX_JLDW" HeaderText="计量单位" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
