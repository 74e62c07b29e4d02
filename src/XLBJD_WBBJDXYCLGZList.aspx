<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDXYCLGZList.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDXYCLGZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnYclTy" runat="server" Text="停用" OnClick="btnYclTy_Click" />
    <gt:gtToolButton ID="btnYclQy" runat="server" Text="启用" OnClick="btnYclQy_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tblYclToolbar" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">启用</asp:TableCell><asp:TableCell runat="server"><asp:CheckBox ID="chkYclQy" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJDXYCLGZ_YCLLX" HeaderText="预处理类型" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_YCLGZ" HeaderText="预处理规则" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_TYBZ" HeaderText="停用" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_TYRQ" HeaderText="停用日期" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSBJDXYCLGZ_ZXSX" HeaderText="执行顺序" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
