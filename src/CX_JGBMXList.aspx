<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CX_JGBMXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CX_JGBMXList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBMX_JGBID" HeaderText="价格表编号" />
            <asp:BoundField DataField="XLXSJGBMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSJGBMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSJGBMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSJGBMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSJGBMX_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="XLXSJGBMX_YXQZ" HeaderText="有效期止" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
