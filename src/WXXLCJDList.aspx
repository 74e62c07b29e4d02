<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="WXXLCJDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.WXXLCJDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="WXXLCJD_CJBH" HeaderText="查价编号" />
            <asp:BoundField DataField="WXXLCJD_CJRQ" HeaderText="查价日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="WXXLCJD_GH" HeaderText="工号" />
            <asp:BoundField DataField="RSRYJBXX_RYMC" HeaderText="姓名" />
            <asp:BoundField DataField="WXXLCJD_CJHY" HeaderText="查价会员" />
            <asp:BoundField DataField="WXHYGL_HYXM" HeaderText="会员姓名" />
            <asp:BoundField DataField="WXHYGL_SSQY" HeaderText="所属区域" />
            <asp:BoundField DataField="WXXLCJD_ZT" HeaderText="状态" />
            <asp:BoundField DataField="WXXLCJD_DRBZ" HeaderText="导入标志" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
