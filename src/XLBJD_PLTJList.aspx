<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_PLTJList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_PLTJList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td><gt:gtLabel ID="lblXMMC" runat="server" Text="项目名称" /></td><td><gt:gtTextBox ID="txtXMMC" runat="server" Enabled="false" /></td>
            <td><gt:gtLabel ID="lblBJDJE" runat="server" Text="报价单金额" /></td><td><gt:gtNumTextBox ID="txtBJDJE" runat="server" Enabled="false" /></td>
            <td><gt:gtLabel ID="lblTZHJE" runat="server" Text="调整后金额" /></td><td><gt:gtNumTextBox ID="txtTZHJE" runat="server" Enabled="false" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLXHID" runat="server" Text="型号" /></td><td><gt:gtTextBox ID="txtXLXHID" runat="server" /></td>
            <td><gt:gtLabel ID="lblDYDJID" runat="server" Text="电压等级" /></td><td><gt:gtTextBox ID="txtDYDJID" runat="server" /></td>
            <td colspan="2"><gt:gtButton ID="btnCX" runat="server" Text="筛选明细" OnClick="btnCX_Click" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTZBL" runat="server" Text="调整比例(%)" /></td><td><gt:gtNumTextBox ID="txtTZBL" runat="server" /></td>
            <td colspan="4"><gt:gtButton ID="btnTZ" runat="server" Text="调整勾选（未勾选时全部）明细" OnClick="btnTZ_Click" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdPLTJ" runat="server" AutoGenerateColumns="False" CheckBox="True" OnCalculateField="grdPLTJ_CalculateField">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLXHID" HeaderText="型号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLGGID" HeaderText="规格" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JGBBJ" HeaderText="表价" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZQCPBJ" HeaderText="调整前产品报价" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZCPBJ" HeaderText="调整比例(%)" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CPBJ" HeaderText="产品报价" CalculateField="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_TZBJJE" HeaderText="调整金额" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJJE" HeaderText="报价金额" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSDBZ" HeaderText="报价锁定" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
