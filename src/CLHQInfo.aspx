<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="CLHQInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLHQInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBL" runat="server" Text="补录" OnClientClick="var b=document.getElementById('ctl00_btnStdEdit');if(b){document.getElementById('ctl00_MasterInfo_StatusField').value='BL';b.click();}return false;" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="PriceTable" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="材料编码" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCLID" runat="server" OnTextChanged="txtBJCLID_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSL" runat="server" Text="增值税率%" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZZSL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZZSLTag" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="材料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtCLMC" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="无税材料价格（元/Kg）" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJG" runat="server" OnTextChanged="txtWSJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGF" runat="server" Text="无税加工费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSJGF" runat="server" OnTextChanged="txtWSJGF_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSJGFRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWSCGJG" runat="server" Text="无税采购价格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtWSCGJG" runat="server" OnTextChanged="txtWSCGJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblWSCGJGRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="含税材料价格（元/Kg）" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJG" runat="server" OnTextChanged="txtHSJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGF" runat="server" Text="含税加工费" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSJGF" runat="server" OnTextChanged="txtHSJGF_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSJGFRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblHSCGJG" runat="server" Text="含税采购价格" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtHSCGJG" runat="server" OnTextChanged="txtHSCGJG_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblHSCGJGRMB" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="有效期始" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQS" runat="server" OnTextChanged="datYXQS_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="有效期止" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTimeTextBox ID="datYXQZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="备注" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="维护人" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtWHR" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblWHSJ" runat="server" Text="维护时间" /></asp:TableCell><asp:TableCell runat="server"><gt:gtDateTime ID="datWHSJ" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <iframe id="ifrHistory" runat="server" width="100%" height="200"></iframe>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOLD_BJCLID" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQS" runat="server" />
    <asp:HiddenField ID="txtOLD_YXQZ" runat="server" />
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGYLWSJG1" runat="server" />
    <asp:HiddenField ID="txtJGYLHSJG1" runat="server" />
    <asp:HiddenField ID="txtJGYLWSCGJG" runat="server" />
    <asp:HiddenField ID="txtJGYLHSCGJG" runat="server" />
    <gt:gtHiddenField ID="DisabledFlagField" CtrlName="txtTYBZ" runat="server" />
    <asp:HiddenField ID="StatusField" runat="server" />
    <asp:HiddenField ID="txtJGYBJCLID1" runat="server" />
    <gt:gtHiddenField ID="ProportionField" CtrlName="txtJGBL1" runat="server" />
</asp:Content>
