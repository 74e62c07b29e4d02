<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQHistory.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQHistory" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="HIS_YXQS" HeaderText="有效期始" />
            <asp:BoundField DataField="HIS_YXQZ" HeaderText="有效期止" />
            <asp:BoundField DataField="HIS_WSJGF" HeaderText="无税加工费" />
            <asp:BoundField DataField="HIS_WSCGJG" HeaderText="无税采购价格" />
            <asp:BoundField DataField="HIS_WSJG" HeaderText="无税材料价格" />
            <asp:BoundField DataField="HIS_HSJGF" HeaderText="含税加工费" />
            <asp:BoundField DataField="HIS_HSCGJG" HeaderText="含税采购价格" />
            <asp:BoundField DataField="HIS_HSJG" HeaderText="含税材料价格" />
            <asp:BoundField DataField="HIS_BZ" HeaderText="备注" />
            <asp:BoundField DataField="HIS_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCLHQ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="HIS_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
