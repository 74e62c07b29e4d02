<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MsgDefList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MsgDefList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblToolButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="MsgDefGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdXLXSBJSM_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJSM_ZDM" HeaderText="字段名" />
            <asp:BoundField DataField="XLXSBJSM_SMID" HeaderText="信息编号" />
            <asp:BoundField DataField="XLXSBJSM_SMZT" HeaderText="说明主题" />
            <asp:BoundField DataField="XLXSBJSM_SMNR" HeaderText="信息内容" />
            <asp:BoundField DataField="XLXSBJSM_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJSM_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJSM_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
