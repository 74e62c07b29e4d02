<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJYF_YZYJ.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJYF_YZYJList" %>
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
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSX" runat="server" Text="总调运费%" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblZDYFDW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLWJ" runat="server" Text="地区" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtXZQH" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYSJL" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYF" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYF" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYF_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYZ" runat="server" Text="运重" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYZ" runat="server" OnTextChanged="txtYZ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYZ_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ" runat="server" Text="运距" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYJ" runat="server" OnTextChanged="txtYJ_TextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYJ_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYL" runat="server" Text="运率" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblYL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblCLZZL" runat="server" Text="总重量" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtCLZZL" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblCZZL_DW" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblYFJE" runat="server" Text="运费金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtYFJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJZJE" runat="server" Text="表价总金额：" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJZJE" runat="server" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSBJDMX_XLBZID" HeaderText="标准" Visible="False" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="BJMS" HeaderText="报价米数" />
            <asp:BoundField DataField="XLXSBJDMXFD_PJPPQK" HeaderText="盘具匹配情况" />
            <asp:BoundField DataField="XLXSBJDMXFD_XLFDYQ" HeaderText="分段要求" />
            <asp:BoundField DataField="YFJE" HeaderText="运费金额" />
            <asp:BoundField DataField="BJJE" HeaderText="表价金额(元)" />
            <asp:BoundField DataField="BJYF" HeaderText="运费%" />
            <asp:BoundField DataField="XLXSBJDMXFD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDMXFD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTJYZList" runat="server" />
    <asp:HiddenField ID="txtXZQHID" runat="server" />
    <asp:HiddenField ID="txtYFJSGS" runat="server" />
</asp:Content>
