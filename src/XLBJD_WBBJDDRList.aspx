<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDRList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDRList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnFZNRDR" runat="server" Text="复制内容导入" OnClick="btnFZNRDR_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDR_OnClick" />
    <gt:gtToolButton ID="btnWBBJDNR" runat="server" Text="查看导入内容" OnClick="btnWBBJDNR_Click" />
    <gt:gtToolButton ID="btnWBBJDMX" runat="server" Text="" OnClick="btnWBBJDMX_Click" />
    <gt:gtToolButton ID="btnSCDRNR" runat="server" Text="删除导入内容" OnClick="btnSCDRNR_Click" />
    <gt:gtToolButton ID="btnXHTH" runat="server" Text="型号替换" OnClick="btnXHTH_Click" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
    <gt:gtButton ID="btnCallBack1" runat="server" Text="" style="display:none" />
    <gt:gtButton ID="btnCallBack2" runat="server" Text="" style="display:none" OnClick="btnCallBack2_Click" />
    <gt:gtButton ID="btnOpen" runat="server" Text="打开报价单明细列表" OnClick="btnOpen_Click" />
    <gt:gtButton ID="btnOpenMXByFZNR" runat="server" Text="" style="display:none" OnClick="btnOpenMXByFZNR_Click" />
    <gt:gtButton ID="btnOpenMXJL" runat="server" Text="" style="display:none" OnClick="btnOpenMXJL_Click" />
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
            <asp:BoundField DataField="HTBH" HeaderText="合同编号" />
            <asp:BoundField DataField="HTMC" HeaderText="合同名称" />
            <asp:BoundField DataField="XLWBBJDML_HTBH" HeaderText="合同编号" Visible="False" />
            <asp:BoundField DataField="XLWBBJDML_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLWBBJDML_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOpen" runat="server" />
    <asp:HiddenField ID="txtSource" runat="server" />
    <asp:HiddenField ID="txtTimeSpan" runat="server" />
    <asp:HiddenField ID="txtIsWebCtrl" runat="server" />
</asp:Content>
