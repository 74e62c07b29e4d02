<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_YZSInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_YZSInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="确定" OnClick="btnOK_Click" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="取消" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="调整范围" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJXF" runat="server" OnCheckedChanged="chkBJXF_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJXFYZZ" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJXFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJSF" runat="server" OnCheckedChanged="chkBJSF_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJSFYZZ" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ01" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG01" runat="server" OnCheckedChanged="chkWG01_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG01" runat="server" OnCheckedChanged="chkFWG01_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ02" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG02" runat="server" OnCheckedChanged="chkWG02_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG02" runat="server" OnCheckedChanged="chkFWG02_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ03" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG03" runat="server" OnCheckedChanged="chkWG03_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG03" runat="server" OnCheckedChanged="chkFWG03_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ04" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG04" runat="server" OnCheckedChanged="chkWG04_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG04" runat="server" OnCheckedChanged="chkFWG04_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ05" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG05" runat="server" OnCheckedChanged="chkWG05_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG05" runat="server" OnCheckedChanged="chkFWG05_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ06" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG06" runat="server" OnCheckedChanged="chkWG06_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG06" runat="server" OnCheckedChanged="chkFWG06_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ07" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG07" runat="server" OnCheckedChanged="chkWG07_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG07" runat="server" OnCheckedChanged="chkFWG07_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ08" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG08" runat="server" OnCheckedChanged="chkWG08_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG08" runat="server" OnCheckedChanged="chkFWG08_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel17" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ09" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG09" runat="server" OnCheckedChanged="chkWG09_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG09" runat="server" OnCheckedChanged="chkFWG09_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel19" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel20" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ10" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG10" runat="server" OnCheckedChanged="chkWG10_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG10" runat="server" OnCheckedChanged="chkFWG10_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel21" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel22" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ11" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG11" runat="server" OnCheckedChanged="chkWG11_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG11" runat="server" OnCheckedChanged="chkFWG11_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel25" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ12" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG12" runat="server" OnCheckedChanged="chkWG12_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG12" runat="server" OnCheckedChanged="chkFWG12_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel26" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel27" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ13" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG13" runat="server" OnCheckedChanged="chkWG13_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG13" runat="server" OnCheckedChanged="chkFWG13_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel28" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel29" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ14" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG14" runat="server" OnCheckedChanged="chkWG14_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG14" runat="server" OnCheckedChanged="chkFWG14_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel30" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel31" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ15" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG15" runat="server" OnCheckedChanged="chkWG15_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG15" runat="server" OnCheckedChanged="chkFWG15_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel32" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel33" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ16" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG16" runat="server" OnCheckedChanged="chkWG16_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG16" runat="server" OnCheckedChanged="chkFWG16_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel34" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel35" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ17" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG17" runat="server" OnCheckedChanged="chkWG17_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG17" runat="server" OnCheckedChanged="chkFWG17_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel36" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel37" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ18" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG18" runat="server" OnCheckedChanged="chkWG18_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG18" runat="server" OnCheckedChanged="chkFWG18_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel38" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel39" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ19" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG19" runat="server" OnCheckedChanged="chkWG19_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG19" runat="server" OnCheckedChanged="chkFWG19_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel40" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel41" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ20" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG20" runat="server" OnCheckedChanged="chkWG20_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">非外购产品</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG20" runat="server" OnCheckedChanged="chkFWG20_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG9" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="tr1" runat="server"><td runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></td></tr>
        <tr id="tr2" runat="server"><td runat="server"></td></tr>
        <tr id="trYZZ01" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ01" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ01" runat="server" OnCheckedChanged="chkYZZ01_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ01" runat="server" /></td></tr>
        <tr id="trYZZ02" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ02" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ02" runat="server" OnCheckedChanged="chkYZZ02_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ02" runat="server" /></td></tr>
        <tr id="trYZZ03" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ03" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ03" runat="server" OnCheckedChanged="chkYZZ03_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ03" runat="server" /></td></tr>
        <tr id="trYZZ04" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ04" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ04" runat="server" OnCheckedChanged="chkYZZ04_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ04" runat="server" /></td></tr>
        <tr id="trYZZ05" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ05" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ05" runat="server" OnCheckedChanged="chkYZZ05_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ05" runat="server" /></td></tr>
        <tr id="trYZZ06" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ06" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ06" runat="server" OnCheckedChanged="chkYZZ06_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ06" runat="server" /></td></tr>
        <tr id="trYZZ07" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ07" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ07" runat="server" OnCheckedChanged="chkYZZ07_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ07" runat="server" /></td></tr>
        <tr id="trYZZ08" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ08" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ08" runat="server" OnCheckedChanged="chkYZZ08_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ08" runat="server" /></td></tr>
        <tr id="trYZZ09" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ09" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ09" runat="server" OnCheckedChanged="chkYZZ09_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ09" runat="server" /></td></tr>
        <tr id="trYZZ10" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ10" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ10" runat="server" OnCheckedChanged="chkYZZ10_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ10" runat="server" /></td></tr>
        <tr id="trYZZ11" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ11" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ11" runat="server" OnCheckedChanged="chkYZZ11_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ11" runat="server" /></td></tr>
        <tr id="trYZZ12" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ12" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ12" runat="server" OnCheckedChanged="chkYZZ12_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ12" runat="server" /></td></tr>
        <tr id="trYZZ13" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ13" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ13" runat="server" OnCheckedChanged="chkYZZ13_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ13" runat="server" /></td></tr>
        <tr id="trYZZ14" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ14" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ14" runat="server" OnCheckedChanged="chkYZZ14_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ14" runat="server" /></td></tr>
        <tr id="trYZZ15" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ15" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ15" runat="server" OnCheckedChanged="chkYZZ15_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ15" runat="server" /></td></tr>
        <tr id="trYZZ16" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ16" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ16" runat="server" OnCheckedChanged="chkYZZ16_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ16" runat="server" /></td></tr>
        <tr id="trYZZ17" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ17" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ17" runat="server" OnCheckedChanged="chkYZZ17_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ17" runat="server" /></td></tr>
        <tr id="trYZZ18" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ18" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ18" runat="server" OnCheckedChanged="chkYZZ18_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ18" runat="server" /></td></tr>
        <tr id="trYZZ19" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ19" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ19" runat="server" OnCheckedChanged="chkYZZ19_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ19" runat="server" /></td></tr>
        <tr id="trYZZ20" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ20" runat="server" Text="" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ20" runat="server" OnCheckedChanged="chkYZZ20_OnCheckedChanged" AutoPostBack="true" /></td><td runat="server"></td><td runat="server"><gt:gtNumTextBox ID="txtYZZ20" runat="server" /></td></tr>
    </table>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtYZID01" runat="server" />
    <asp:HiddenField ID="txtYZID02" runat="server" />
    <asp:HiddenField ID="txtYZID03" runat="server" />
    <asp:HiddenField ID="txtYZID04" runat="server" />
    <asp:HiddenField ID="txtYZID05" runat="server" />
    <asp:HiddenField ID="txtYZID06" runat="server" />
    <asp:HiddenField ID="txtYZID07" runat="server" />
    <asp:HiddenField ID="txtYZID08" runat="server" />
    <asp:HiddenField ID="txtYZID09" runat="server" />
    <asp:HiddenField ID="txtYZID10" runat="server" />
    <asp:HiddenField ID="txtYZID11" runat="server" />
    <asp:HiddenField ID="txtYZID12" runat="server" />
    <asp:HiddenField ID="txtYZID13" runat="server" />
    <asp:HiddenField ID="txtYZID14" runat="server" />
    <asp:HiddenField ID="txtYZID15" runat="server" />
    <asp:HiddenField ID="txtYZID16" runat="server" />
    <asp:HiddenField ID="txtYZID17" runat="server" />
    <asp:HiddenField ID="txtYZID18" runat="server" />
    <asp:HiddenField ID="txtYZID19" runat="server" />
    <asp:HiddenField ID="txtYZID20" runat="server" />
    <asp:HiddenField ID="txtYZID1" runat="server" />
    <asp:HiddenField ID="txtYZID2" runat="server" />
    <asp:HiddenField ID="txtYZID3" runat="server" />
    <asp:HiddenField ID="txtYZID4" runat="server" />
    <asp:HiddenField ID="txtYZID5" runat="server" />
    <asp:HiddenField ID="txtYZID6" runat="server" />
    <asp:HiddenField ID="txtYZID7" runat="server" />
    <asp:HiddenField ID="txtYZID8" runat="server" />
    <asp:HiddenField ID="txtYZID9" runat="server" />
</asp:Content>
