<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_WBBJDLMList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_WBBJDLMList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtAjaxGridView ID="QueryGrid" runat="server" AutoGenerateColumns="False" CheckBox="True" OnCalculateField="QueryGrid_CalculateField" OnGetDropDownColumnItems="QueryGrid_OnGetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLWBBJDLM_LMBH" HeaderText="栏目编号" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="XLWBBJDLM_LMMC" HeaderText="栏目名称" ReadOnly="true" />
            <gt:gtAjaxGridViewColumn DataField="XLWBBJDLM_ZDLMLX" HeaderText="指定栏目类型" EditType="DropDownList" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="DetailPanel" runat="server" HeaderText="外部线缆产品导入" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="DetailUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
