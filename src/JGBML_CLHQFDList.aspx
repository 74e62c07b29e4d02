<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGBML_CLHQFDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGBML_CLHQFDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdCLHQFD" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSJGBCLHQFD_BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_HSJGS" HeaderText="含税价格始" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_HSJGZ" HeaderText="含税价格终" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_CLJGS" HeaderText="材料价格始" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_CLJGZ" HeaderText="材料价格终" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSJGBCLHQFD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
