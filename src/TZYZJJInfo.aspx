<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="AdjustFactorInfoPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.AdjustFactorInfoPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="模型编号" /></td><td><gt:gtComboBox ID="DetailCodeBox" CtrlName="cbxMXBH" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="调价因子编码" /></td><td><gt:gtTextBox ID="txtYZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="调价因子名称" /></td><td><gt:gtTextBox ID="FactorNameBox" CtrlName="txtYZMC" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="调价类型" /></td><td><gt:gtComboBox ID="AdjustTypeBox" CtrlName="cbxTJLX" runat="server" OnSelectedIndexChanged="cbxTJLX_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="调因子值方式" /></td><td><gt:gtCheckedDropDownList ID="TargetFactorBox" CtrlName="cbxTYZZYZID" runat="server" OnSelectedIndexChanged="cbxTYZZYZID_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td></td><td><gt:gtComboBox ID="TargetFactorMethodBox" runat="server" /></td></tr>
        <tr><td>调价因子ID</td><td><gt:gtComboBox ID="AdjustFactorBox" CtrlName="cbxTJYZID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="AdjustMethodLabel" runat="server" Text="调价方式" /></td><td><gt:gtComboBox ID="AdjustMethodBox" CtrlName="cbxJJFS" runat="server" OnSelectedIndexChanged="cbxJJFS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="调价因素" /></td><td><gt:gtComboBox ID="AdjustFactorTypeBox" CtrlName="cbxTJYS" runat="server" OnSelectedIndexChanged="cbxTJYS_SelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="调价表" /></td><td><gt:gtComboBox ID="PriceTableBox" CtrlName="cbxJGBID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="报价材料" /></td><td><gt:gtComboBox ID="QuoteMaterialBox" CtrlName="cbxBJCLID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel17" runat="server" Text="默认同步因子" /></td><td><gt:gtComboBox ID="DefaultFactorBox" CtrlName="cbxMRTBYZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="显示序号" /></td><td><gt:gtNumTextBox ID="SortNoBox" CtrlName="txtXSXH" runat="server" /></td></tr>
        <tr><td>因子值不为0</td><td><gt:gtCheckBox ID="NonZeroFactorCheck" CtrlName="chkYZZBT" runat="server" /></td></tr>
        <tr><td>覆盖全产品</td><td><gt:gtCheckBox ID="CoverAllProductsCheck" CtrlName="chkFGQCP" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="RemarkBox" CtrlName="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTimeBox" CtrlName="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_MXBH" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="OldFactorNameField" runat="server" />
    <asp:HiddenField ID="txtOLD_TJYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_JJFS" runat="server" />
    <asp:HiddenField ID="txtOLD_TYZZYZID" runat="server" />
</asp:Content>
