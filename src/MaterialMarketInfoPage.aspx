<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="MaterialMarketInfoPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.MaterialMarketInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnGXCGJG" runat="server" Text="更新采购价格" OnClick="btnGXCGJG_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="物料ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLID" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="物料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="规格型号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLGG" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="图号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLTZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="材质" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWLCL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSL" runat="server" Text="增值税率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZZSL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSLTag" runat="server" Text="%" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="无税材料价格（元/Kg）" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJG" runat="server" OnTextChanged="txtWSJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGF" runat="server" Text="无税加工费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJGF" runat="server" OnTextChanged="txtWSJGF_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">无税采购价格</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSCGJG" runat="server" OnTextChanged="txtWSCGJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGFRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="含税材料价格（元/Kg）" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJG" runat="server" OnTextChanged="txtHSJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGF" runat="server" Text="含税加工费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJGF" runat="server" OnTextChanged="txtHSJGF_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">含税采购价格</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSCGJG" runat="server" OnTextChanged="txtHSCGJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGFRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="有效期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="validFromDate" CtrlName="datYXQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="有效期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="validToDate" CtrlName="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJCL" runat="server" OnSelectedIndexChanged="cbxBJCL_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="recordTime" CtrlName="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="grdHisHQ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="HIS_YXQS" HeaderText="有效期始" />
            <gt:gtAjaxGridViewColumn DataField="HIS_YXQZ" HeaderText="有效期止" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WSJGF" HeaderText="无税加工费" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WSCGJG" HeaderText="无税采购价格" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WSJG" HeaderText="无税材料价格" />
            <gt:gtAjaxGridViewColumn DataField="HIS_HSJGF" HeaderText="含税加工费" />
            <gt:gtAjaxGridViewColumn DataField="HIS_HSCGJG" HeaderText="含税采购价格" />
            <gt:gtAjaxGridViewColumn DataField="HIS_HSJG" HeaderText="含税材料价格" />
            <gt:gtAjaxGridViewColumn DataField="HIS_BZ" HeaderText="备注" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WHR" HeaderText="维护人" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WHRID" HeaderText="维护人工号" />
            <gt:gtAjaxGridViewColumn DataField="HIS_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtAjaxGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_WLID" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQS" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQZ" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGYLWSJG1" runat="server" />
    <asp:HiddenField ID="txtJGYLHSJG1" runat="server" />
    <asp:HiddenField ID="txtTYBZ" runat="server" />
    <asp:HiddenField ID="txtJGBL1" runat="server" />
    <asp:HiddenField ID="txtJGYBJCLID1" runat="server" />
</asp:Content>
