<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDNRList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDNRList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="AutoColumnsButton" runat="server" Text="指定报价单栏目" OnClick="btnZDBJDLM_Click" />
    <gt:gtToolButton ID="GenerateDetailButton" runat="server" Text="生成外部报价单明细" OnClick="btnWBBJDMX_Click" OnMenuItemClick="btnWBBJDMX_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="重新生成" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnDELETE" runat="server" Text="删除" OnClick="btnDELETE_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLWBBJDNR_DRHH" HeaderText="导入行号" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
