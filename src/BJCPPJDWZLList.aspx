<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="ReelUnitWeightList.aspx.cs" Inherits="BraraRia.CableSalesQuote.ReelUnitWeightList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnMenuItemClick="btnDR_MenuItemClick" OnClick="btnDR_OnClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="下载模板文件" />
            <gt:gtTreeNode Value="1" Text="导入文件" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtButton ID="btnRefer" style="display:none" runat="server" Text="刷新" OnClick="btnRefer_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLBJPJDWZL_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLBJPJDWZL_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="XLBJPJDWZL_PJDWZL" HeaderText="盘具单位重量" />
            <asp:BoundField DataField="XLBJPJDWZL_BJCPJLDW" HeaderText="报价产品计量单位" />
            <asp:BoundField DataField="XLBJPJDWZL_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLBJPJDWZL_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtExportFileURL" runat="server" />
</asp:Content>
