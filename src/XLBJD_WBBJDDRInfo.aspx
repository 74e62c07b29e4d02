<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDDRInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDDRInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ImportButton" runat="server" Text="导入" OnClick="btnQD_Click" />
    <gt:gtToolButton ID="CloseButton" runat="server" Text="关闭" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ResultTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="ColumnStartLabel" runat="server" Text="栏目行号始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHHS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="RowEndLabel" runat="server" Text="栏目行号止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="RowEndBox" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="FileLabel" runat="server" Text="导入文件" /></asp:TableCell><asp:TableCell runat="server"><gt:gtAsyncFileUpload ID="fupdPost" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">指定导入页面</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkSheet" runat="server" OnCheckedChanged="chkSheet_CheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">导入页面</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckedDropDownList ID="cbxSheetList" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><asp:Label ID="lblTitle" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtLastPath" runat="server" />
    <asp:HiddenField ID="txtReturn" runat="server" />
</asp:Content>
