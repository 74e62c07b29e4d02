<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleCardMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_MX_YZSInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_MX_YZSInfo" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnQD" runat="server" Text="btnQD" />
    <gt:gtToolButton ID="btnQX" runat="server" Text="btnQX" OnClick="btnQX_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="tbl1" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel23" runat="server" Text="GtLabel23" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTJFW" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkBJXF</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJXF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJXFYZZ" runat="server" Text="lblBJXFYZZ" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJXFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkBJSF</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkBJSF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJSFYZZ" runat="server" Text="lblBJSFYZZ" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJSFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="GtLabel2" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ01" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG01</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG01" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG01</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG01" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel3</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="GtLabel3" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="GtLabel4" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ02" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG02</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG02" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG02</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG02" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel5</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel5" runat="server" Text="GtLabel5" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel6" runat="server" Text="GtLabel6" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ03" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG03</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG03" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG03</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG03" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel7</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel7" runat="server" Text="GtLabel7" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel8" runat="server" Text="GtLabel8" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ04" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG04</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG04" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG04</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG04" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel9</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel9" runat="server" Text="GtLabel9" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel10" runat="server" Text="GtLabel10" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ05" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG05</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG05" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG05</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG05" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel11</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel11" runat="server" Text="GtLabel11" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel12" runat="server" Text="GtLabel12" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ06" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG06</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG06" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG06</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG06" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel13</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel13" runat="server" Text="GtLabel13" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel14" runat="server" Text="GtLabel14" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ07" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG07</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG07" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG07</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG07" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel15</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel15" runat="server" Text="GtLabel15" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel16" runat="server" Text="GtLabel16" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ08" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG08</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG08" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG08</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG08" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel17</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel17" runat="server" Text="GtLabel17" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel18" runat="server" Text="GtLabel18" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ09" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG09</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG09" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG09</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG09" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel19</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel19" runat="server" Text="GtLabel19" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel20" runat="server" Text="GtLabel20" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ10" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG10</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG10" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG10</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG10" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel21</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel21" runat="server" Text="GtLabel21" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel22" runat="server" Text="GtLabel22" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ11" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG11</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG11" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG11</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG11" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel24</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel24" runat="server" Text="GtLabel24" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel25" runat="server" Text="GtLabel25" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ12" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG12</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG12" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG12</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG12" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel26</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel26" runat="server" Text="GtLabel26" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel27" runat="server" Text="GtLabel27" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ13" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG13</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG13" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG13</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG13" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel28</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel28" runat="server" Text="GtLabel28" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel29" runat="server" Text="GtLabel29" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ14" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG14</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG14" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG14</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG14" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel30</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel30" runat="server" Text="GtLabel30" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel31" runat="server" Text="GtLabel31" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ15" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG15</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG15" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG15</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG15" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel32</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel32" runat="server" Text="GtLabel32" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel33" runat="server" Text="GtLabel33" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ16" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG16</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG16" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG16</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG16" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel34</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel34" runat="server" Text="GtLabel34" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel35" runat="server" Text="GtLabel35" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ17" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG17</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG17" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG17</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG17" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel36</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel36" runat="server" Text="GtLabel36" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel37" runat="server" Text="GtLabel37" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ18" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG18</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG18" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG18</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG18" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel38</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel38" runat="server" Text="GtLabel38" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel39" runat="server" Text="GtLabel39" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ19" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG19</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG19" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG19</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG19" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel40</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel40" runat="server" Text="GtLabel40" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel41" runat="server" Text="GtLabel41" /></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ20" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG20</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG20" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG20</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG20" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">GtLabel42</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel42" runat="server" Text="GtLabel42" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ1</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ2</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ3</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ4</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ5</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ6</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ7</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ8</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYZZ9</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYZZ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ1</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ2</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ3</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ4</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ5</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ6</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ7</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ8</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">txtYZZ9</asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZZ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ1</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ2</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ3</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ4</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ5</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ6</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ7</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ8</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkYBJ9</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYBJ9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG1</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG2</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG3</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG4</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG5</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG6</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG7</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG8</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkWG9</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkWG9" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG1</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG1" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG2</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG2" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG3</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG3" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG4</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG4" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG5</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG5" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG6</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG6" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG7</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG7" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG8</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG8" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server">chkFWG9</asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkFWG9" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr id="tr1" runat="server"><td runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="GtLabel1" /></td></tr>
        <tr id="tr2" runat="server"><td runat="server"></td></tr>
        <tr id="trYZZ01" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ01" runat="server" Text="lblYZZ01" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ01" runat="server" /></td><td runat="server">txtYZZ01</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ01" runat="server" /></td></tr>
        <tr id="trYZZ02" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ02" runat="server" Text="lblYZZ02" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ02" runat="server" /></td><td runat="server">txtYZZ02</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ02" runat="server" /></td></tr>
        <tr id="trYZZ03" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ03" runat="server" Text="lblYZZ03" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ03" runat="server" /></td><td runat="server">txtYZZ03</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ03" runat="server" /></td></tr>
        <tr id="trYZZ04" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ04" runat="server" Text="lblYZZ04" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ04" runat="server" /></td><td runat="server">txtYZZ04</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ04" runat="server" /></td></tr>
        <tr id="trYZZ05" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ05" runat="server" Text="lblYZZ05" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ05" runat="server" /></td><td runat="server">txtYZZ05</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ05" runat="server" /></td></tr>
        <tr id="trYZZ06" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ06" runat="server" Text="lblYZZ06" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ06" runat="server" /></td><td runat="server">txtYZZ06</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ06" runat="server" /></td></tr>
        <tr id="trYZZ07" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ07" runat="server" Text="lblYZZ07" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ07" runat="server" /></td><td runat="server">txtYZZ07</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ07" runat="server" /></td></tr>
        <tr id="trYZZ08" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ08" runat="server" Text="lblYZZ08" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ08" runat="server" /></td><td runat="server">txtYZZ08</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ08" runat="server" /></td></tr>
        <tr id="trYZZ09" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ09" runat="server" Text="lblYZZ09" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ09" runat="server" /></td><td runat="server">txtYZZ09</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ09" runat="server" /></td></tr>
        <tr id="trYZZ10" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ10" runat="server" Text="lblYZZ10" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ10" runat="server" /></td><td runat="server">txtYZZ10</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ10" runat="server" /></td></tr>
        <tr id="trYZZ11" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ11" runat="server" Text="lblYZZ11" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ11" runat="server" /></td><td runat="server">txtYZZ11</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ11" runat="server" /></td></tr>
        <tr id="trYZZ12" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ12" runat="server" Text="lblYZZ12" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ12" runat="server" /></td><td runat="server">txtYZZ12</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ12" runat="server" /></td></tr>
        <tr id="trYZZ13" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ13" runat="server" Text="lblYZZ13" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ13" runat="server" /></td><td runat="server">txtYZZ13</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ13" runat="server" /></td></tr>
        <tr id="trYZZ14" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ14" runat="server" Text="lblYZZ14" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ14" runat="server" /></td><td runat="server">txtYZZ14</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ14" runat="server" /></td></tr>
        <tr id="trYZZ15" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ15" runat="server" Text="lblYZZ15" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ15" runat="server" /></td><td runat="server">txtYZZ15</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ15" runat="server" /></td></tr>
        <tr id="trYZZ16" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ16" runat="server" Text="lblYZZ16" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ16" runat="server" /></td><td runat="server">txtYZZ16</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ16" runat="server" /></td></tr>
        <tr id="trYZZ17" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ17" runat="server" Text="lblYZZ17" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ17" runat="server" /></td><td runat="server">txtYZZ17</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ17" runat="server" /></td></tr>
        <tr id="trYZZ18" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ18" runat="server" Text="lblYZZ18" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ18" runat="server" /></td><td runat="server">txtYZZ18</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ18" runat="server" /></td></tr>
        <tr id="trYZZ19" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ19" runat="server" Text="lblYZZ19" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ19" runat="server" /></td><td runat="server">txtYZZ19</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ19" runat="server" /></td></tr>
        <tr id="trYZZ20" runat="server"><td runat="server"><gt:gtLabel ID="lblYZZ20" runat="server" Text="lblYZZ20" /></td><td runat="server"><gt:gtCheckBox ID="chkYZZ20" runat="server" /></td><td runat="server">txtYZZ20</td><td runat="server"><gt:gtNumTextBox ID="txtYZZ20" runat="server" /></td></tr>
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
