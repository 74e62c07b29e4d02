<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJPF_ZPList.aspx.cs" Inherits="BraraRia.CableSalesQuote.BJPF_ZPList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnJSPF" runat="server" Text="计算盘费" OnClick="btnJSPF_Click" />
    <gt:gtToolButton ID="btnQKPF" runat="server" Text="清空盘费" OnClick="btnQKPF_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
    <asp:LinkButton ID="newXLWJ" runat="server" Text="" OnClick="newXLWJ_Click" />
    <asp:LinkButton ID="lblBJMS" runat="server" Text="按报价米数匹配盘具" OnClick="lblBJMS_Click" />
    <asp:LinkButton ID="newZXWQBS" runat="server" Text="" />
    <asp:LinkButton ID="lblZDZPCD" runat="server" Text="按最大装盘长度匹配盘具" OnClick="lblZDZP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server">显示顺序</asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSX" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXSSXMH" runat="server" Text="报价产品" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtBJCP" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblXLWJ" runat="server" Text="线缆外径" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtXLWJ" runat="server" OnTextChanged="OntxtXLWJ_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_HM" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJMSMH" runat="server" Text="报价米数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtBJMS" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_M" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblPFYZ" runat="server" Text="" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPFYZZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_PFYZ" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZXWQBS" runat="server" Text="最小弯曲倍数" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZXWQBS" runat="server" OnTextChanged="OntxtZXWQBS_Changed" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZDZPCDMH" runat="server" Text="最大装盘长度" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZDZPCD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_ZDM" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZJE" runat="server" Text="盘费盘价总金额" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPJZJE" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_PJZJE" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblFDYQ" runat="server" Text="分段要求" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtFDYQ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblZXZPCD" runat="server" Text="最小装盘长度" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtZXZPCD" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_ZXM" runat="server" Text="" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblPJZPZ" runat="server" Text="盘费盘价总盘重" /></asp:TableCell><asp:TableCell runat="server"><gt:gtNumTextBox ID="txtPJZPZ" runat="server" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblDW_PJZPZ" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDMXZP_BJDID" HeaderText="报价单ID" />
            <asp:BoundField DataField="XLXSBJDMXZP_BJDXH" HeaderText="报价单序号" />
            <asp:BoundField DataField="XLXSBJDMXZP_DC" HeaderText="段长" />
            <asp:BoundField DataField="XLXSBJDMXZP_DS" HeaderText="段数" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJWJ" HeaderText="盘具外径" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJNJ" HeaderText="盘具内径" />
            <asp:BoundField DataField="PJCZMC" HeaderText="盘具材质" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJKD" HeaderText="盘具宽度" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJHS" HeaderText="匹配含税" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJJG" HeaderText="盘具价格" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJJE" HeaderText="盘具金额" />
            <asp:BoundField DataField="XLXSBJDMXZP_PJPZ" HeaderText="盘重" />
            <asp:BoundField DataField="XLXSBJDMXZP_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDMXZP_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJDID" runat="server" />
    <asp:HiddenField ID="txtXH" runat="server" />
    <asp:HiddenField ID="txtYZID" runat="server" />
    <asp:HiddenField ID="txtBJFLID" runat="server" />
    <asp:HiddenField ID="txtXTCPBJYZ" runat="server" />
    <asp:HiddenField ID="txtXLXHID" runat="server" />
    <asp:HiddenField ID="txtXLGGID" runat="server" />
    <asp:HiddenField ID="txtXLBZID" runat="server" />
    <asp:HiddenField ID="txtDYDJID" runat="server" />
    <asp:HiddenField ID="txtBJDJLDW" runat="server" />
    <asp:HiddenField ID="txtDWZL" runat="server" />
    <asp:HiddenField ID="txtDWXS" runat="server" />
    <asp:HiddenField ID="txtNewXLWJ" runat="server" />
    <asp:HiddenField ID="txtNewZXWQBS" runat="server" />
    <asp:HiddenField ID="txtPJHS" runat="server" />
</asp:Content>
