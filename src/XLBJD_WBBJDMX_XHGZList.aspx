<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDMX_XHGZList.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDMX_XHGZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXHTHGZ_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXHTHGZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXHTHGZ_THQ" HeaderText="替换前" />
            <asp:BoundField DataField="XLXHTHGZ_THH" HeaderText="替换后" />
            <asp:BoundField DataField="XLXHTHGZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXHTHGZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXHTHGZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
