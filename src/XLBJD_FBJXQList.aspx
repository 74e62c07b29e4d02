<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_FBJXQList.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_FBJXQList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="CostQueryButton" runat="server" Text="材料成本查询" OnClick="btnCXQSCL_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="AddTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_JGBBJ" HeaderText="价格表表价" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <asp:BoundField DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJDMX_JSYCBZ" HeaderText="负表价原因" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="SeriesIdField" runat="server" />
    <asp:HiddenField ID="SpecIdField" runat="server" />
    <asp:HiddenField ID="StandardIdField" runat="server" />
    <asp:HiddenField ID="VoltageIdField" runat="server" />
    <asp:HiddenField ID="SerialNoField" runat="server" />
</asp:Content>
