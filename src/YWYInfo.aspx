<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="YWYInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.YWYInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="销售员编码" /></td><td><gt:gtTextBox ID="RepCodeBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel2" runat="server" Text="销售员姓名" /></td><td><gt:gtTextBox ID="txtTXY" runat="server" OnTextChanged="txtTXY_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel3" runat="server" Text="移动电话" /></td><td><gt:gtTextBox ID="MobileBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="助记码" /></td><td><gt:gtTextBox ID="MnemonicBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel8" runat="server" Text="固定电话" /></td><td><gt:gtTextBox ID="PhoneBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="销售部门" /></td><td><gt:gtComboBox ID="DepartmentList" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="住址" /></td><td><gt:gtTextBox ID="txtZZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="地区" /></td><td><gt:gtCheckedDropDownList ID="RegionList" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="区域" /></td><td><gt:gtComboBox ID="AreaList" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel14" runat="server" Text="岗位" /></td><td><gt:gtTextBox ID="PositionNameBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="用户工号" /></td><td><gt:gtComboBox ID="EmployeeList" runat="server" OnSelectedIndexChanged="cbxGH_SelectChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel15" runat="server" Text="上级销售员编码" /></td><td><gt:gtTextBox ID="SuperiorCodeBox" runat="server" OnTextChanged="txtSJXSYBH_TextChanged" AutoPostBack="true" /></td></tr>
        <tr><td>上级销售员姓名</td><td><gt:gtTextBox ID="SuperiorNameBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel12" runat="server" Text="启用日期" /></td><td><gt:gtDateTimeTextBox ID="StartDateBox" runat="server" /></td></tr>
        <tr><td>停用</td><td><gt:gtCheckBox ID="DisabledCheck" runat="server" OnCheckedChanged="chkTYBZ_CheckedChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="停用日期" /></td><td><gt:gtDateTimeTextBox ID="EndDateBox" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="ModifiedTimeBox" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLD_TXY" runat="server" />
    <asp:HiddenField ID="txtRYID" runat="server" />
    <asp:HiddenField ID="txtRYMC" runat="server" />
</asp:Content>
