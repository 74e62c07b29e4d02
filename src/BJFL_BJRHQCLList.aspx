<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJFL_BJRHQCLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFL_BJRHQCLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJCL_BJCLID" HeaderText="材料编码" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="材料名称" />
            <asp:BoundField DataField="BJRQHQ" HeaderText="报价日行情材料" />
            <asp:BoundField DataField="WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="WHR" HeaderText="维护人" />
            <asp:BoundField DataField="WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
