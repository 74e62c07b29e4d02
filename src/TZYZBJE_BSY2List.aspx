<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJ.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJE_BSY2List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZEBSY2_XLJBXHID" HeaderText="基本型号" />
            <asp:BoundField DataField="XLXSBJDYZZEBSY2_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDYZZEBSY2_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDYZZEBSY2_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDYZZEBSY2_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
