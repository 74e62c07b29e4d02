<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGCZBMLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGCZBMLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnJGCZBLM" runat="server" Text="栏目" OnClick="btnJGCZBLM_Click" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdJGCZBML" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLJGCZBML_JGCZBID" HeaderText="结构尺重表编号" />
            <asp:BoundField DataField="XLJGCZBML_JGCZBMC" HeaderText="结构尺重表名称" />
            <asp:BoundField DataField="CZBJLDW" HeaderText="尺重表计量单位" />
            <asp:BoundField DataField="XLJGCZBML_XLGGDW" HeaderText="线缆规格单位" />
            <asp:BoundField DataField="XLJGCZBML_CPMLID" HeaderText="产品目录" />
            <asp:BoundField DataField="XLJGCZBML_FZR" HeaderText="负责人" />
            <asp:BoundField DataField="XLJGCZBML_EXCEL" HeaderText="导入文件" />
            <asp:BoundField DataField="XLJGCZBML_SHEET" HeaderText="导入页面" />
            <asp:BoundField DataField="XLJGCZBML_DRSJ" HeaderText="导入时间" />
            <asp:BoundField DataField="XLJGCZBML_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLJGCZBML_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtDRSJ" runat="server" />
    <asp:HiddenField ID="txtDRLX" runat="server" />
    <asp:HiddenField ID="txtJGCZBID" runat="server" />
</asp:Content>
