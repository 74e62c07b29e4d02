<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TC_TZYZBJAList.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJAList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh1_Click" />
    <gt:gtButton ID="btnRefresh2" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh2_Click" />
    <gt:gtToolButton ID="btnPLSZ" runat="server" Text="批量设置" OnClick="btnPLSZ_Click" />
    <gt:gtToolButton ID="btnDRWJ" runat="server" Text="导入文件" OnClick="btnDRWJ_Click" OnMenuItemClick="btnDRWJ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="DRCLQD" Text="导入客户产品线清单" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="btnTBSJ" runat="server" Text="同步价格表" OnClick="btnTBSJ_Click" />
    <gt:gtToolButton ID="btnXHJDDZKC" runat="server" Text="扩充调价因子" OnClick="btnTJYZJDKC_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZA_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="XLXSBJDYZZA_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDYZZA_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDYZZA_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="TJDH" HeaderText="调价代号" />
            <asp:BoundField DataField="CPMLMC" HeaderText="产品目录" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtTJYZValue" runat="server" />
</asp:Content>
