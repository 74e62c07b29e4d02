<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="Info.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJCInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="允许查看的产品目录" /></td><td><gt:gtComboBox ID="cbxCPML" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel1" runat="server" Text="主芯截面下限" /></td><td><gt:gtNumTextBox ID="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel10" runat="server" Text="主芯截面上限" /></td><td><gt:gtNumTextBox ID="txtZXJMSX" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ1" runat="server" Text="lblTJYZ1" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML1" runat="server" Text="lblCPML1" /></td><td><gt:gtNumTextBox ID="txtCPML1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT1" runat="server" Text="lblRDT1" /></td><td><gt:gtNumTextBox ID="txtRDT1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB1" runat="server" Text="lblPB1" /></td><td><gt:gtNumTextBox ID="txtPB1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH1" runat="server" Text="lblNH1" /></td><td><gt:gtNumTextBox ID="txtNH1" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ2" runat="server" Text="lblTJYZ2" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML2" runat="server" Text="lblCPML2" /></td><td><gt:gtNumTextBox ID="txtCPML2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT2" runat="server" Text="lblRDT2" /></td><td><gt:gtNumTextBox ID="txtRDT2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB2" runat="server" Text="lblPB2" /></td><td><gt:gtNumTextBox ID="txtPB2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH2" runat="server" Text="lblNH2" /></td><td><gt:gtNumTextBox ID="txtNH2" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ3" runat="server" Text="lblTJYZ3" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML3" runat="server" Text="lblCPML3" /></td><td><gt:gtNumTextBox ID="txtCPML3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT3" runat="server" Text="lblRDT3" /></td><td><gt:gtNumTextBox ID="txtRDT3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB3" runat="server" Text="lblPB3" /></td><td><gt:gtNumTextBox ID="txtPB3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH3" runat="server" Text="lblNH3" /></td><td><gt:gtNumTextBox ID="txtNH3" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ4" runat="server" Text="lblTJYZ4" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML4" runat="server" Text="lblCPML4" /></td><td><gt:gtNumTextBox ID="txtCPML4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT4" runat="server" Text="lblRDT4" /></td><td><gt:gtNumTextBox ID="txtRDT4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB4" runat="server" Text="lblPB4" /></td><td><gt:gtNumTextBox ID="txtPB4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH4" runat="server" Text="lblNH4" /></td><td><gt:gtNumTextBox ID="txtNH4" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ5" runat="server" Text="lblTJYZ5" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML5" runat="server" Text="lblCPML5" /></td><td><gt:gtNumTextBox ID="txtCPML5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT5" runat="server" Text="lblRDT5" /></td><td><gt:gtNumTextBox ID="txtRDT5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB5" runat="server" Text="lblPB5" /></td><td><gt:gtNumTextBox ID="txtPB5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH5" runat="server" Text="lblNH5" /></td><td><gt:gtNumTextBox ID="txtNH5" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ6" runat="server" Text="lblTJYZ6" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML6" runat="server" Text="lblCPML6" /></td><td><gt:gtNumTextBox ID="txtCPML6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT6" runat="server" Text="lblRDT6" /></td><td><gt:gtNumTextBox ID="txtRDT6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB6" runat="server" Text="lblPB6" /></td><td><gt:gtNumTextBox ID="txtPB6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH6" runat="server" Text="lblNH6" /></td><td><gt:gtNumTextBox ID="txtNH6" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ7" runat="server" Text="lblTJYZ7" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML7" runat="server" Text="lblCPML7" /></td><td><gt:gtNumTextBox ID="txtCPML7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT7" runat="server" Text="lblRDT7" /></td><td><gt:gtNumTextBox ID="txtRDT7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB7" runat="server" Text="lblPB7" /></td><td><gt:gtNumTextBox ID="txtPB7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH7" runat="server" Text="lblNH7" /></td><td><gt:gtNumTextBox ID="txtNH7" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ8" runat="server" Text="lblTJYZ8" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML8" runat="server" Text="lblCPML8" /></td><td><gt:gtNumTextBox ID="txtCPML8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT8" runat="server" Text="lblRDT8" /></td><td><gt:gtNumTextBox ID="txtRDT8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB8" runat="server" Text="lblPB8" /></td><td><gt:gtNumTextBox ID="txtPB8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH8" runat="server" Text="lblNH8" /></td><td><gt:gtNumTextBox ID="txtNH8" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ9" runat="server" Text="lblTJYZ9" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML9" runat="server" Text="lblCPML9" /></td><td><gt:gtNumTextBox ID="txtCPML9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT9" runat="server" Text="lblRDT9" /></td><td><gt:gtNumTextBox ID="txtRDT9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB9" runat="server" Text="lblPB9" /></td><td><gt:gtNumTextBox ID="txtPB9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH9" runat="server" Text="lblNH9" /></td><td><gt:gtNumTextBox ID="txtNH9" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ10" runat="server" Text="lblTJYZ10" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML10" runat="server" Text="lblCPML10" /></td><td><gt:gtNumTextBox ID="txtCPML10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT10" runat="server" Text="lblRDT10" /></td><td><gt:gtNumTextBox ID="txtRDT10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB10" runat="server" Text="lblPB10" /></td><td><gt:gtNumTextBox ID="txtPB10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH10" runat="server" Text="lblNH10" /></td><td><gt:gtNumTextBox ID="txtNH10" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ11" runat="server" Text="lblTJYZ11" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML11" runat="server" Text="lblCPML11" /></td><td><gt:gtNumTextBox ID="txtCPML11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT11" runat="server" Text="lblRDT11" /></td><td><gt:gtNumTextBox ID="txtRDT11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB11" runat="server" Text="lblPB11" /></td><td><gt:gtNumTextBox ID="txtPB11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH11" runat="server" Text="lblNH11" /></td><td><gt:gtNumTextBox ID="txtNH11" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ12" runat="server" Text="lblTJYZ12" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML12" runat="server" Text="lblCPML12" /></td><td><gt:gtNumTextBox ID="txtCPML12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT12" runat="server" Text="lblRDT12" /></td><td><gt:gtNumTextBox ID="txtRDT12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB12" runat="server" Text="lblPB12" /></td><td><gt:gtNumTextBox ID="txtPB12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH12" runat="server" Text="lblNH12" /></td><td><gt:gtNumTextBox ID="txtNH12" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ13" runat="server" Text="lblTJYZ13" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML13" runat="server" Text="lblCPML13" /></td><td><gt:gtNumTextBox ID="txtCPML13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT13" runat="server" Text="lblRDT13" /></td><td><gt:gtNumTextBox ID="txtRDT13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB13" runat="server" Text="lblPB13" /></td><td><gt:gtNumTextBox ID="txtPB13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH13" runat="server" Text="lblNH13" /></td><td><gt:gtNumTextBox ID="txtNH13" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ14" runat="server" Text="lblTJYZ14" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML14" runat="server" Text="lblCPML14" /></td><td><gt:gtNumTextBox ID="txtCPML14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT14" runat="server" Text="lblRDT14" /></td><td><gt:gtNumTextBox ID="txtRDT14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB14" runat="server" Text="lblPB14" /></td><td><gt:gtNumTextBox ID="txtPB14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH14" runat="server" Text="lblNH14" /></td><td><gt:gtNumTextBox ID="txtNH14" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ15" runat="server" Text="lblTJYZ15" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML15" runat="server" Text="lblCPML15" /></td><td><gt:gtNumTextBox ID="txtCPML15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT15" runat="server" Text="lblRDT15" /></td><td><gt:gtNumTextBox ID="txtRDT15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB15" runat="server" Text="lblPB15" /></td><td><gt:gtNumTextBox ID="txtPB15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH15" runat="server" Text="lblNH15" /></td><td><gt:gtNumTextBox ID="txtNH15" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ16" runat="server" Text="lblTJYZ16" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML16" runat="server" Text="lblCPML16" /></td><td><gt:gtNumTextBox ID="txtCPML16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT16" runat="server" Text="lblRDT16" /></td><td><gt:gtNumTextBox ID="txtRDT16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB16" runat="server" Text="lblPB16" /></td><td><gt:gtNumTextBox ID="txtPB16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH16" runat="server" Text="lblNH16" /></td><td><gt:gtNumTextBox ID="txtNH16" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ17" runat="server" Text="lblTJYZ17" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML17" runat="server" Text="lblCPML17" /></td><td><gt:gtNumTextBox ID="txtCPML17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT17" runat="server" Text="lblRDT17" /></td><td><gt:gtNumTextBox ID="txtRDT17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB17" runat="server" Text="lblPB17" /></td><td><gt:gtNumTextBox ID="txtPB17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH17" runat="server" Text="lblNH17" /></td><td><gt:gtNumTextBox ID="txtNH17" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ18" runat="server" Text="lblTJYZ18" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML18" runat="server" Text="lblCPML18" /></td><td><gt:gtNumTextBox ID="txtCPML18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT18" runat="server" Text="lblRDT18" /></td><td><gt:gtNumTextBox ID="txtRDT18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB18" runat="server" Text="lblPB18" /></td><td><gt:gtNumTextBox ID="txtPB18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH18" runat="server" Text="lblNH18" /></td><td><gt:gtNumTextBox ID="txtNH18" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ19" runat="server" Text="lblTJYZ19" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML19" runat="server" Text="lblCPML19" /></td><td><gt:gtNumTextBox ID="txtCPML19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT19" runat="server" Text="lblRDT19" /></td><td><gt:gtNumTextBox ID="txtRDT19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB19" runat="server" Text="lblPB19" /></td><td><gt:gtNumTextBox ID="txtPB19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH19" runat="server" Text="lblNH19" /></td><td><gt:gtNumTextBox ID="txtNH19" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ20" runat="server" Text="lblTJYZ20" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML20" runat="server" Text="lblCPML20" /></td><td><gt:gtNumTextBox ID="txtCPML20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT20" runat="server" Text="lblRDT20" /></td><td><gt:gtNumTextBox ID="txtRDT20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB20" runat="server" Text="lblPB20" /></td><td><gt:gtNumTextBox ID="txtPB20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH20" runat="server" Text="lblNH20" /></td><td><gt:gtNumTextBox ID="txtNH20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel4" runat="server" Text="备注" /></td><td><gt:gtTextBox ID="txtBZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="txtOldCPMLID" runat="server" />
    <asp:HiddenField ID="txtOldZXJMSX" runat="server" />
    <asp:HiddenField ID="txtOldZXJMXX" runat="server" />
    <asp:HiddenField ID="txtUpdateAll" runat="server" />
</asp:Content>
