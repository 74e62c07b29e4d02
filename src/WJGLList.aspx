<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/TreeGridMasterPage.master" AutoEventWireup="true" CodeBehind="WJGLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WJGLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnSelectFile" runat="server" Text="" />
    <gt:gtButton ID="btnAtt" runat="server" Text="下载" OnClick="btnAtt_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="WDWJ_MC" HeaderText="文件名称" />
            <asp:BoundField DataField="WDWJ_KZM" HeaderText="扩展名" />
            <asp:BoundField DataField="WDWJ_DX" HeaderText="文件大小" />
            <asp:BoundField DataField="WDWJ_WHR" HeaderText="上传人" />
            <asp:BoundField DataField="WDWJ_WHSJ" HeaderText="上传时间" />
            <asp:BoundField DataField="WDWJ_WJID" HeaderText="文件ID" Visible="False" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtIsAttByClient" runat="server" />
</asp:Content>
