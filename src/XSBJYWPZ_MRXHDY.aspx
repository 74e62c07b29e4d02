<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZ_MRXHDY.aspx.cs" Inherits="BraraRia.CableSalesQuote.SalesQuoteDefaultListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJCPMRBZDY_XLXHID" HeaderText="系统型号" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_XLGGID" HeaderText="线缆规格ID" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_XLBZID" HeaderText="线缆标准ID" Visible="False" />
            <asp:BoundField DataField="XLBZID" HeaderText="线缆标准ID" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_DYDJID" HeaderText="电压等级ID" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJCPMRBZDY_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
