<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CPWLMLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CPWLMLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSCPWLML_CPWLMLID" HeaderText="目录编码" />
            <asp:BoundField DataField="XLXSCPWLML_CPWLMLMC" HeaderText="目录名称" />
            <asp:BoundField DataField="XLXSCPWLML_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSCPWLML_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCPWLML_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSCPWLML_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
