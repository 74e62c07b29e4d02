<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="AdjustQuoteListPage.aspx.cs" Inherits="BraraRia.CableSalesQuote.AdjustQuoteListPage" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnSelectAll" runat="server" Text="全选" OnClick="btnSelectAll_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="lblBJCLMC" runat="server" Text="材料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTZQBJCLMC" runat="server" OnTextChanged="txtTZQBJCLMC_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel3" runat="server" Text="调整后报价材料名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtTextBox ID="txtTZHBJCLMC" runat="server" OnTextChanged="txtTZHBJCLMC_OnTextChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel1" runat="server" Text="调整前报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZQBJCL" runat="server" OnSelectedIndexChanged="cbxTZQBJCL_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel2" runat="server" Text="调整后报价材料" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxTZHBJCL" runat="server" OnSelectedIndexChanged="cbxTZHBJCL_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"><gt:gtLabel ID="GtLabel4" runat="server" Text="尺重表栏目名称" /></asp:TableCell><asp:TableCell runat="server"><gt:gtComboBox ID="cbxCZBLMMC" runat="server" OnSelectedIndexChanged="cbxCZBLMMC_OnSelectedIndexChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtCheckBox ID="chkYPSCLYL" runat="server" Text="已派生材料用量" OnCheckedChanged="chkYPSCLYL_OnCheckedChanged" AutoPostBack="true" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <gt:gtAjaxGridView ID="grdSHD" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_JGCZBID" HeaderText="结构尺重表编码" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBML_JGCZBMC" HeaderText="结构尺重表名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBML_JGCZBBBID" HeaderText="结构尺重表版本号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBML_DRSJ" HeaderText="导入时间" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_CZBLMBH" HeaderText="栏目编号" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_CZBLMMC" HeaderText="尺重表栏目名称" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_HLMLX" HeaderText="行栏目类型" ReadOnly="True" />
            <gt:gtAjaxGridViewColumn DataField="XLJGCZBLM_BJCLID" HeaderText="报价材料" ReadOnly="True" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagSHD" runat="server" HeaderText="调整前报价材料所在尺重表列表" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
