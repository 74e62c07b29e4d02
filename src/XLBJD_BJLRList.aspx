<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_BJLRList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_BJLRList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdBJLR" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="HZMC" HeaderText="汇总" />
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="BJSL" HeaderText="报价数量" DataFormatString="{0:0.####}" />
            <asp:BoundField DataField="CPBJ" HeaderText="报价" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="BJJE" HeaderText="报价金额" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="JGBBJ" HeaderText="表价" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="JGBBJJE" HeaderText="表价金额" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="JGBBJJCE" HeaderText="表价价差额" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="JGBBJJCL" HeaderText="表价价差率(%)" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="CLCBJE" HeaderText="料价金额" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="BJDHQCLCBJE" HeaderText="报价单获取料价金额" DataFormatString="{0:0.00}" />
            <asp:BoundField DataField="CLCBJCL" HeaderText="料价价差率(%)" DataFormatString="{0:0.00}" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
