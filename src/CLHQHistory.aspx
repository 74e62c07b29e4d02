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
            <asp:BoundField DataField="HIS_YXQS" HeaderText="HIS_YXQS" />
            <asp:BoundField DataField="HIS_YXQZ" HeaderText="HIS_YXQZ" />
            <asp:BoundField DataField="HIS_WSJGF" HeaderText="HIS_WSJGF" />
            <asp:BoundField DataField="HIS_WSCGJG" HeaderText="HIS_WSCGJG" />
            <asp:BoundField DataField="HIS_WSJG" HeaderText="HIS_WSJG" />
            <asp:BoundField DataField="HIS_HSJGF" HeaderText="HIS_HSJGF" />
            <asp:BoundField DataField="HIS_HSCGJG" HeaderText="HIS_HSCGJG" />
            <asp:BoundField DataField="HIS_HSJG" HeaderText="HIS_HSJG" />
            <asp:BoundField DataField="HIS_BZ" HeaderText="HIS_BZ" />
            <asp:BoundField DataField="HIS_WHR" HeaderText="HIS_WHR" />
            <asp:BoundField DataField="XLXSCLHQ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="HIS_WHSJ" HeaderText="HIS_WHSJ" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
