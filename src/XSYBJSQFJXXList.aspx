<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSYBJSQFJXXList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSYBJSQFJXXList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJKZXXSZ_BH" HeaderText="附加信息编码" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_MC" HeaderText="附加信息名称" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_SJLX" HeaderText="数据类型" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_DYZD" HeaderText="扩展字段" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_BT" HeaderText="必填" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_LBXS" HeaderText="在列表中显示" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_ZWCXTJ" HeaderText="查询条件" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_SRFS" HeaderText="输入方式" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_QSZ" HeaderText="缺省值" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_WIDTH" HeaderText="显示宽度" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_ROWS" HeaderText="显示行数" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_BJSX" HeaderText="编辑顺序" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJKZXXSZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
