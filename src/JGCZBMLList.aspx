<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="JGCZBLMList.aspx.cs" Inherits="BraraRia.CableSalesQuote.JGCZBLMList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnXZBJCL" runat="server" Text="根据报价材料名称匹配" OnClick="btnPPBJCL_Click" />
    <gt:gtToolButton ID="GtToolButton1" runat="server" Text="根据报价材料子类匹配" OnClick="btnZLPPBJCL_Click" />
    <gt:gtToolButton ID="btnQKBJCL" runat="server" Text="清空报价材料" OnClick="btnQKBJCL_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdJGCZBLM" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="grdJGCZBLM_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLJGCZBLM_CZBLMBH" HeaderText="栏目编号" />
            <asp:BoundField DataField="XLJGCZBLM_CZBLMMC" HeaderText="尺重表栏目名称" />
            <asp:BoundField DataField="XLJGCZBLM_CLQDL" HeaderText="材料清单列" />
            <asp:BoundField DataField="XLJGCZBLM_XLCLZLID" HeaderText="线材材料种类" />
            <asp:BoundField DataField="XLJGCZBLM_XLCLID" HeaderText="材料代号" />
            <asp:BoundField DataField="XLCLID" HeaderText="材料代号" Visible="False" />
            <asp:BoundField DataField="BJCL" HeaderText="报价材料" />
            <asp:BoundField DataField="XLJGCZBLM_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLJGCZBLM_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
