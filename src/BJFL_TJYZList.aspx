<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJFL_TJYZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJFL_TJYZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="EnableFormulaButton" runat="server" Text="启用公式" OnClick="btnQYGS_Click" />
    <gt:gtButton ID="ClearFormulaButton" runat="server" Text="清空公式" OnClick="btnQKGS_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td>计算公式</td><td><gt:gtTextBox ID="SurchargeFormulaBox" runat="server" /></td></tr>
    </table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="YZID" HeaderText="调价因子编码" />
            <asp:BoundField DataField="YZMC" HeaderText="调价因子名称" />
            <asp:BoundField DataField="SY" HeaderText="适用" />
            <asp:BoundField DataField="BZ" HeaderText="备注" />
            <asp:BoundField DataField="WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="WHR" HeaderText="维护人" />
            <asp:BoundField DataField="WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLXSTZYZ_XSXH" HeaderText="显示序号" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
