<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CXBJD_QRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CXBJD_QRInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="FeedbackButton" runat="server" Text="反馈" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="CloseButton" runat="server" Text="关闭" OnClick="btnQX_Click" />
    <asp:LinkButton ID="linkKHID" runat="server" Text="新客户申请" OnClick="linkKHID_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ItemTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lbllinkKHIDMH" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblKHID" runat="server" Text="客户ID" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtKHID" runat="server" OnTextChanged="txtKHID_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="CustomerNameLabel" runat="server" Text="客户名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="CustomerNameBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="客户联系人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ContactBox" runat="server" OnTextChanged="txtLXR_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="联系电话" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ContactPhoneBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="传真" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ContactFaxBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="项目编号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ProjectIdBox" runat="server" OnTextChanged="txtGCXM_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="项目名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="ProjectNameBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="销售员姓名" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTXY" runat="server" OnTextChanged="txtTXY_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="销售部门" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="SalesDeptCombo" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="移动电话" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SalesmanPhoneBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="销售员传真" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="SalesmanFaxBox" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtInfo" runat="server" />
    <asp:HiddenField ID="ProjectShortNameField" runat="server" />
</asp:Content>
