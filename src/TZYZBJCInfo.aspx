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
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ1" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML1" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT1" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB1" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH1" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH1" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ2" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML2" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT2" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB2" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH2" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH2" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ3" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML3" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT3" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB3" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH3" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH3" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ4" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML4" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT4" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB4" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH4" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH4" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ5" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML5" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT5" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB5" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH5" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH5" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ6" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML6" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT6" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB6" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH6" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH6" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ7" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML7" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT7" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB7" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH7" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH7" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ8" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML8" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT8" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB8" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH8" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH8" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ9" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML9" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT9" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB9" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH9" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH9" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ10" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML10" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT10" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB10" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH10" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH10" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ11" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML11" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT11" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB11" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH11" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH11" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ12" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML12" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT12" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB12" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH12" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH12" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ13" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML13" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT13" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB13" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH13" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH13" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ14" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML14" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT14" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB14" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH14" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH14" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ15" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML15" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT15" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB15" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH15" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH15" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ16" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML16" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT16" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB16" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH16" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH16" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ17" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML17" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT17" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB17" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH17" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH17" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ18" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML18" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT18" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB18" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH18" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH18" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ19" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML19" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT19" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB19" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH19" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH19" runat="server" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="lblTJYZ20" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCPML20" runat="server" Text="产品目录因子值" /></td><td><gt:gtNumTextBox ID="txtCPML20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblRDT20" runat="server" Text="软导体因子值" /></td><td><gt:gtNumTextBox ID="txtRDT20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblPB20" runat="server" Text="屏蔽因子值" /></td><td><gt:gtNumTextBox ID="txtPB20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblNH20" runat="server" Text="耐火因子值" /></td><td><gt:gtNumTextBox ID="txtNH20" runat="server" /></td></tr>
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
