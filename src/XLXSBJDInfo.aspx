<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJDInfo.aspx.cs" Inherits="BraraRia.CableSalesQuote.ZDFXInfo" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>报价单ID</td><td><gt:gtTextBox ID="txtBJDID" runat="server" /></td></tr>
    </table>
    <gt:gtAjaxGridView ID="grdXLBJDMX" runat="server" AutoGenerateColumns="False" OnGetDropDownColumnItems="grdXLBJDMX_GetDropDownColumnItems">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJDID" HeaderText="报价单号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XH" HeaderText="序号" />
            <gt:gtAjaxGridViewColumn DataField="OLD_XLXSBJDMX_XH" HeaderText="" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLXHID" HeaderText="型号" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLGGID" HeaderText="规格" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLBZID" HeaderText="标准" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_DYDJID" HeaderText="电压等级" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_XLYSID" HeaderText="颜色" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WLID" HeaderText="物料编码" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_CPMLMC" HeaderText="产品目录" />
            <gt:gtAjaxGridViewColumn DataField="HasCPMLID" HeaderText="有无产品目录" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJCP" HeaderText="报价产品" />
            <gt:gtAjaxGridViewColumn DataField="XLWLXX" HeaderText="" Visible="False" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_WGCPBZ" HeaderText="外购" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_JLDW" HeaderText="计量单位" />
            <gt:gtAjaxGridViewColumn DataField="XLXSBJDMX_BJSL" HeaderText="报价数量" />
            <gt:gtAjaxGridViewColumn DataField="CPCF" HeaderText="产品重复" />
            <gt:gtAjaxGridViewColumn DataField="CPSLCF" HeaderText="产品数量重复" />
            <gt:gtAjaxGridViewColumn DataField="GGSLCF" HeaderText="规格+数量重复" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagSHD" runat="server" HeaderText="撞单分析" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
