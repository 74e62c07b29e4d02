<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleQueryMasterPage.master" AutoEventWireup="true" CodeBehind="ZDFXQuery.aspx.cs" Inherits="BraraRia.CableSalesQuote.ZDFXQuery" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="QueryTalbe" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="撞单类型" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxZDLX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="报价单号(被撞)" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZBJDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="报价单号(撞出)" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtZCBJDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="流程状态" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxWFState" CtrlName="cbxSTATE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblJ" runat="server" Text="年度" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtND" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblN" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="报价日期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="报价日期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBJRQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="客户" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="客户联系人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHLXR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="客户单号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHDH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="项目" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXM" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="销售员姓名" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="报价分类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJFL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBAXMKH" runat="server" Text="备案项目客户" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBAXMKH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBACKRQ" runat="server" Text="备案参考日期" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datBACKRQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBAXMTXY" runat="server" Text="备案项目销售员" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBAXMTXY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">排除相同报价单</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkPCXTBJD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="不校验" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="chkBJY" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">报价日期倒序</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJRQDX" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="排序优先级" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="chkPXYXJ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">已反馈</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYFK" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblSFYXXG" runat="server" Text="报价单号(被撞)是否允许修改" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="HidBJDSFYXXG" CtrlName="txtSFYXXG" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYY" runat="server" Text="撞单种类(不显示)" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="HidZDYY" CtrlName="txtZDYY" runat="server" style="display:none" /></asp:TableCell></asp:TableRow>
        <asp:TableRow ID="tdBAXMKH" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="tdBACKRQ" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
        <asp:TableRow ID="tdBAXMXSY" runat="server"><asp:TableCell runat="server" /></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="DefaultCondition" runat="server" />
</asp:Content>
