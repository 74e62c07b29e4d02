<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="JGCZBLMInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGCZBLMInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQR" runat="server" Text="确认" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ContentTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJCLMC" runat="server" Text="材料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCLMC" runat="server" OnTextChanged="txtBJCLMC_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJCL" runat="server" Text="报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxBJCL" runat="server" OnSelectedIndexChanged="cbxBJCL_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="线材材料种类" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLCLZLID" runat="server" OnSelectedIndexChanged="cbxXLCLZLID_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="材料代号" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxXLCLID" runat="server" OnSelectedIndexChanged="cbxXLCLID_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCLMC" runat="server" />
    <asp:HiddenField ID="txtCLID" runat="server" />
</asp:Content>
