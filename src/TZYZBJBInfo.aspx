<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="销售单位ID" /></td><td><gt:gtComboBox ID="cbxSYDWID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ1" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ1" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ1" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ2" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ2" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ2" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ3" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ3" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ3" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ4" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ4" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ4" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ5" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ5" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ5" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ6" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ6" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ6" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ7" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ7" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ7" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ8" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ8" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ8" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ9" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ9" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ9" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ10" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ10" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ10" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ11" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ11" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ11" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ12" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ12" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ12" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ13" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ13" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ13" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ14" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ14" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ14" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ15" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ15" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ15" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ16" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ16" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ16" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ17" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ17" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ17" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ18" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ18" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ18" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ19" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ19" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ19" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMINCTJYZ20" runat="server" Text="最小值" /></td><td><gt:gtTextBox ID="txtMINCTJYZ20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="lblMAXCTJYZ20" runat="server" Text="最大值" /></td><td><gt:gtTextBox ID="txtMAXCTJYZ20" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
    <table id="tableYZ" runat="server">
        <tr runat="server"><td runat="server"></td></tr>
    
    </table>
    <table>
        <tr id="tr1" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ1" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ1" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ1" runat="server" /></td></tr>
        <tr id="tr2" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ2" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ2" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ2" runat="server" /></td></tr>
        <tr id="tr3" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ3" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ3" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ3" runat="server" /></td></tr>
        <tr id="tr4" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ4" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ4" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ4" runat="server" /></td></tr>
        <tr id="tr5" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ5" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ5" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ5" runat="server" /></td></tr>
        <tr id="tr6" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ6" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ6" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ6" runat="server" /></td></tr>
        <tr id="tr7" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ7" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ7" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ7" runat="server" /></td></tr>
        <tr id="tr8" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ8" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ8" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ8" runat="server" /></td></tr>
        <tr id="tr9" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ9" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ9" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ9" runat="server" /></td></tr>
        <tr id="tr10" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ10" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ10" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ10" runat="server" /></td></tr>
        <tr id="tr11" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ11" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ11" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ11" runat="server" /></td></tr>
        <tr id="tr12" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ12" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ12" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ12" runat="server" /></td></tr>
        <tr id="tr13" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ13" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ13" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ13" runat="server" /></td></tr>
        <tr id="tr14" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ14" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ14" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ14" runat="server" /></td></tr>
        <tr id="tr15" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ15" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ15" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ15" runat="server" /></td></tr>
        <tr id="tr16" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ16" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ16" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ16" runat="server" /></td></tr>
        <tr id="tr17" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ17" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ17" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ17" runat="server" /></td></tr>
        <tr id="tr18" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ18" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ18" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ18" runat="server" /></td></tr>
        <tr id="tr19" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ19" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ19" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ19" runat="server" /></td></tr>
        <tr id="tr20" runat="server"><td runat="server"></td></tr>
        <tr id="trTJYZ20" runat="server"><td runat="server"><gt:gtLabel ID="lblTJYZ20" runat="server" Text="" /></td><td runat="server"><gt:gtNumTextBox ID="txtTJYZ20" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtOLD_YZID" runat="server" />
    <asp:HiddenField ID="txtOLD_SYDWID" runat="server" />
</asp:Content>
