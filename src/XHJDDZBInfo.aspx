<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XHJDDZBInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XHJDDZBInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <table>
        <tr><td><gt:gtLabel ID="GtLabel45" runat="server" Text="价格表线缆型号" /></td><td><gt:gtTextBox ID="txtJGBXLXHID" runat="server" OnTextChanged="txtJGBXLXHID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel46" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel44" runat="server" Text="报价单线缆型号" /></td><td><gt:gtTextBox ID="txtBJDXLXHID" runat="server" OnTextChanged="txtBJDXLXHID_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel47" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel7" runat="server" Text="价格表线缆型号" /></td><td><gt:gtComboBox ID="cbxJGBXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel9" runat="server" Text="报价单线缆型号" /></td><td><gt:gtComboBox ID="cbxBJDXLXHID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel43" runat="server" Text="芯线结构" /></td><td><gt:gtTextBox ID="txtXXJGID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel13" runat="server" Text="主芯截面下限" /></td><td><gt:gtNumTextBox ID="txtZXJMXX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel14" runat="server" Text="主芯截面上限" /></td><td><gt:gtNumTextBox ID="txtZXJMSX" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel15" runat="server" Text="电压等级ID" /></td><td><gt:gtComboBox ID="cbxDYDJID" runat="server" OnSelectedIndexChanged="cbxDYDJID_OnSelectedIndexChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel26" runat="server" Text="对照后电压等级ID" /></td><td><gt:gtComboBox ID="cbxDZHDYDJID" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel27" runat="server" Text="B1/B2" /></td><td><gt:gtNumTextBox ID="txtB1B2" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel28" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ1" runat="server" Text="阻燃A级(%)" /></td><td><gt:gtNumTextBox ID="txtZA" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblXH" runat="server" Text="型号(%)" /></td><td><gt:gtNumTextBox ID="txtXH" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel20" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel29" runat="server" Text="阻水" /></td><td><gt:gtNumTextBox ID="txtZS" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel30" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ2" runat="server" Text="阻燃B级(%)" /></td><td><gt:gtNumTextBox ID="txtZB" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ7" runat="server" Text="耐温90℃(%)" /></td><td><gt:gtNumTextBox ID="txt90" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel18" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel31" runat="server" Text="耐火" /></td><td><gt:gtNumTextBox ID="txtNH" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel32" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ3" runat="server" Text="阻燃C级(%)" /></td><td><gt:gtNumTextBox ID="txtZC" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ8" runat="server" Text="耐温105℃(%)" /></td><td><gt:gtNumTextBox ID="txt105" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel16" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel33" runat="server" Text="22铠装" /></td><td><gt:gtNumTextBox ID="txt22KZ" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel34" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ4" runat="server" Text="软导体(%)" /></td><td><gt:gtNumTextBox ID="txtR" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel4" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ5" runat="server" Text="绞型(%)" /></td><td><gt:gtNumTextBox ID="txtS" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel8" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel35" runat="server" Text="屏蔽" /></td><td><gt:gtNumTextBox ID="txtP" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel36" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ6" runat="server" Text="低烟无卤(%)" /></td><td><gt:gtNumTextBox ID="txtWDZ" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel10" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ10" runat="server" Text="防蚁(%)" /></td><td><gt:gtNumTextBox ID="txtFY" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel17" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel37" runat="server" Text="辐照" /></td><td><gt:gtNumTextBox ID="txtF" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel38" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel19" runat="server" Text="低毒(%)" /></td><td><gt:gtNumTextBox ID="txtDD" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel21" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel11" runat="server" Text="防鼠(%)" /></td><td><gt:gtNumTextBox ID="txtFS" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel12" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel39" runat="server" Text="本安" /></td><td><gt:gtNumTextBox ID="txtIA" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel40" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel24" runat="server" Text="七芯(%)" /></td><td><gt:gtNumTextBox ID="txtQX" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel25" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel22" runat="server" Text="防水(%)" /></td><td><gt:gtNumTextBox ID="txtFSJD" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel23" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel41" runat="server" Text="62铠装" /></td><td><gt:gtNumTextBox ID="txt62KZ" runat="server" OnTextChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td colspan="2"><gt:gtLabel ID="GtLabel42" runat="server" Text="" /></td></tr>
        <tr><td><gt:gtLabel ID="lblYZZJSFS" runat="server" Text="因子值计算方式" /></td><td><gt:gtComboBox ID="cbxYZZJSFS" runat="server" OnSelectedIndexChanged="txt_OnTextChanged" AutoPostBack="true" /></td></tr>
        <tr><td><gt:gtLabel ID="lblTJYZ9" runat="server" Text="综合加点" /></td><td><gt:gtNumTextBox ID="txtYZZ" runat="server" DecimalPlaces="6" /></td></tr>
        <tr><td><gt:gtLabel ID="lblCLCBJD" runat="server" Text="材料成本加点" /></td><td><gt:gtNumTextBox ID="txtCLCBYSJDZ" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel5" runat="server" Text="维护人" /></td><td><gt:gtTextBox ID="txtWHR" runat="server" /></td></tr>
        <tr><td><gt:gtLabel ID="GtLabel6" runat="server" Text="维护时间" /></td><td><gt:gtDateTime ID="datWHSJ" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtWHRID" runat="server" />
    <asp:HiddenField ID="txtOLDJGBXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLDBJDXLXHID" runat="server" />
    <asp:HiddenField ID="txtOLD_DYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_DZHDYDJID" runat="server" />
    <asp:HiddenField ID="txtOLD_XXJGID" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMSX" runat="server" />
    <asp:HiddenField ID="txtOLD_ZXJMXX" runat="server" />
</asp:Content>
