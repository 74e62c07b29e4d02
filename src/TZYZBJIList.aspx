<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJIList.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJIList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZI_JGBID" HeaderText="调价表编号" />
            <asp:BoundField DataField="GYFL" HeaderText="工艺分类" />
            <asp:BoundField DataField="DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="DTLX" HeaderText="导体类型" />
            <asp:BoundField DataField="ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XHBHZF1" HeaderText="型号包含字符1" />
            <asp:BoundField DataField="XHBHZF2" HeaderText="型号包含字符2" />
            <asp:BoundField DataField="XLXSBJDYZZI_GYFLBM" HeaderText="工艺分类" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_DTLX" HeaderText="导体类型" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_DYDJID" HeaderText="电压等级" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_ZXJMSX" HeaderText="主芯截面上限" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_ZXJMXX" HeaderText="主芯截面下限" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_XHBHZF1" HeaderText="型号包含字符1" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_XHBHZF2" HeaderText="型号包含字符2" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZI_XHBBHZF" HeaderText="型号不包含字符" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtFirstYZID" runat="server" />
    <asp:HiddenField ID="VoltageListField" runat="server" />
</asp:Content>
