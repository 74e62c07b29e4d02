<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/BDOBillMasterPage.master" AutoEventWireup="true" CodeBehind="CLQD.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td colspan="2"><gt:gtLabel ID="labTitle" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLXHID" runat="server" Text="型号" /></td><td><gt:gtComboBox ID="cbxXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXLGGID" runat="server" Text="规格" /></td><td><gt:gtTextBox ID="txtXLGGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="显示顺序" /></td><td><gt:gtNumTextBox ID="txtXH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="电压等级" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblST" runat="server" Text="标准" /></td><td><gt:gtComboBox ID="cbxST" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCLZL" runat="server" Text="材料重量" /></td><td><gt:gtNumTextBox ID="txtCLZL" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="结构尺重表号" /></td><td><gt:gtComboBox ID="cbxJGCZB" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="产品目录" /></td><td><gt:gtComboBox ID="cbxCPMLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblBZ" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHR" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdCLQDMX" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSCLQD_XLXHID" HeaderText="型号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLQD_XLGGID" HeaderText="规格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLQD_XLBZID" HeaderText="标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLQD_DYDJ" HeaderText="电压等级" />
            <gt:gtAjaxGridViewColumn DataField="CLQDL" HeaderText="材料清单列" />
            <gt:gtAjaxGridViewColumn DataField="BJCLID" HeaderText="报价材料编号" />
            <gt:gtAjaxGridViewColumn DataField="CLMC" HeaderText="报价材料名称" />
            <gt:gtAjaxGridViewColumn DataField="CLJGBL" HeaderText="材料用量比例" />
            <gt:gtAjaxGridViewColumn DataField="CLSL" HeaderText="材料用量(Kg)" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_XLGGID" runat="server" />
    <asp:HiddenField ID="txtOLD_ST" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJ" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
    <asp:HiddenField ID="txtJGCZBBBID" runat="server" />
</asp:Content>
