<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLZDSQOper.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLZDSQOper" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtToolButton ID="btnPLSZZDR" runat="server" Text="批量设置制定人" OnClick="btnPLSZZDR_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="Table1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel38" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSBJDMX_XLBZID" HeaderText="标准" Visible="False" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="ZDR" HeaderText="制定人" />
            <asp:BoundField DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <asp:BoundField DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" />
            <asp:BoundField DataField="XLXSBJDMX_CPBJ" HeaderText="报价" />
            <asp:BoundField DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" />
            <asp:BoundField DataField="XLXSBJDMX_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDMX_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDMX_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
        </Columns>
    </gt:gtGridView>
    <gt:gtAttachList ID="altAttachList" runat="server" />
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
