<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="MaterialMarketPriceList.aspx.cs" Inherits="BraraRia.CableSalesQuote.MaterialMarketPriceList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="SetMarketButton" runat="server" Text="设置行情" OnClick="btnSZHQ_Click" />
    <gt:gtToolButton ID="UpdateMarketButton" runat="server" Text="更新材料行情" OnClick="btnUpdCLHQ_Click" />
    <gt:gtButton ID="btnCallBack" runat="server" Text="" style="display:none" OnClick="btnCallBack_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtAjaxGridView ID="DetailGrid" runat="server" AutoGenerateColumns="False" OnCalculateField="grdSHD_CalculateField">
        <Columns>
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_BJCLID" HeaderText="材料编码" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_WSJG" HeaderText="无税材料价格（元/Kg）" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_HSJG" HeaderText="含税材料价格（元/Kg）" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_HSJGF" HeaderText="含税加工费" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_WSJGF" HeaderText="无税加工费" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_JGYBJCLID1" HeaderText="加工原报价材料1" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_HSJG1" HeaderText="加工原料含税价格1" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_WSJG1" HeaderText="加工原料无税价格1" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_JGBL1" HeaderText="价格比例1" />
            <gt:gtAjaxGridViewColumn DataField="XLXSCLHQ_BZ" HeaderText="备注" />
            <gt:gtAjaxGridViewColumn DataField="SYJGB_HSJG" HeaderText="" />
        </Columns>
    </gt:gtAjaxGridView>
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="DetailPanel" runat="server" HeaderText="价格表材料行情" />
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPSHD" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="MarketQuoteIdField" runat="server" />
</asp:Content>
