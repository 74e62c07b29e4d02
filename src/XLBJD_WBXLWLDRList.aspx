<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CableMaterialImportList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CableMaterialImportList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_Click" OnMenuItemClick="btnDR_MenuItemClick" OnDropDown="btnDR_OnDropDown" />
    <gt:gtToolButton ID="btnOpenDetail" runat="server" Text="打开报价单明细列表" OnClick="btnOpenDetail_Click" OnMenuItemClick="btnOpenDetail_MenuItemClick" OnDropDown="btnOpenDetail_OnDropDown" />
    <gt:gtToolButton ID="btnDeleteImport" runat="server" Text="删除导入内容" OnClick="btnDeleteImport_Click" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
    <gt:gtButton ID="btnOpen" style="display:none" runat="server" Text="打开报价单明细列表" OnClick="btnOpen_Click" />
    <gt:gtButton ID="btnOpenDetailByContent" style="display:none" runat="server" Text="打开报价单明细列表" OnClick="btnOpenDetailByContent_Click" />
    <gt:gtButton ID="btnOpenRecord" style="display:none" runat="server" Text="打开报价单明细列表" OnClick="btnOpenRecord_Click" />
    <gt:gtButton ID="btnAutoClose" style="display:none" runat="server" Text="关闭" OnClick="btnAutoClose_Click" />
    <gt:gtButton ID="btnOpenFZR" runat="server" Text="" style="display:none" OnClick="btnOpenFZR_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLWBBJDML_WBBJDID" HeaderText="表号" />
            <asp:BoundField DataField="XLWBBJDML_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLWBBJDML_WBBJDMC" HeaderText="表名" />
            <asp:BoundField DataField="XLWBBJDML_EXCEL" HeaderText="Excel文件" />
            <asp:BoundField DataField="XLWBBJDML_SHEET" HeaderText="导入页面" />
            <asp:BoundField DataField="XLWBBJDML_DRSJ" HeaderText="导入时间" />
            <asp:BoundField DataField="XLWBBJDML_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLWBBJDML_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOpen" runat="server" />
    <asp:HiddenField ID="txtSource" runat="server" />
    <asp:HiddenField ID="txtTimeSpan" runat="server" />
</asp:Content>
