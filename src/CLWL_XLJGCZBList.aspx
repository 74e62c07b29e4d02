<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLWL_XLJGCZBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLWL_XLJGCZBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="JGCZBID" HeaderText="结构尺重表编码" />
            <asp:BoundField DataField="JGCZBBBID" HeaderText="结构尺重表版本号" />
            <asp:BoundField DataField="DRHH" HeaderText="导入行号" />
            <asp:BoundField DataField="CZBLMBH" HeaderText="栏目编号" />
            <asp:BoundField DataField="CZBLMMC" HeaderText="尺重表栏目名称" />
            <asp:BoundField DataField="JGCZBMC" HeaderText="结构尺重表名称" />
            <asp:BoundField DataField="CLQDL" HeaderText="材料清单列" />
            <asp:BoundField DataField="XLCLZLID" HeaderText="材料种类" />
            <asp:BoundField DataField="XLJGCZBLM_XLCLID" HeaderText="材料代号" />
            <asp:BoundField DataField="BJCL" HeaderText="报价材料" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
