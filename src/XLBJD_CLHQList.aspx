<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/OperationMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CLHQ.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CLHQList" %>
<%@ Register Assembly="System.Web.Extensions" Namespace="System.Web.UI" TagPrefix="asp" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <gt:gtPageControl ID="Tab" runat="server">
            <gt:gtPagePanel ID="pagCLHQ" runat="server" HeaderText="材料行情">
                <gt:gtAjaxGridView ID="grdCLHQ" runat="server" AutoGenerateColumns="False" ReadOnly="True">
                    <Columns>
                        <gt:gtAjaxGridViewColumn DataField="BJCLID" HeaderText="报价材料编号" />
                        <gt:gtAjaxGridViewColumn DataField="BJCLMC" HeaderText="报价材料名称" />
                        <gt:gtAjaxGridViewColumn DataField="BJJLDW" HeaderText="计量单位" />
                        <gt:gtAjaxGridViewColumn DataField="BJHQ" HeaderText="报价行情" />
                        <gt:gtAjaxGridViewColumn DataField="BJDWSJG" HeaderText="报价单无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJDHSJG" HeaderText="报价单含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJRQWSJG" HeaderText="报价日期无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJRQHSJG" HeaderText="报价日期含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJDBJRHQJCL" HeaderText="报价日期行情价差率(%)" />
                        <gt:gtAjaxGridViewColumn DataField="JGBWSJG" HeaderText="价格表无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JGBHSJG" HeaderText="价格表含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWSJG" HeaderText="金融价无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJHSJG" HeaderText="金融价含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWHR" HeaderText="金融价维护人" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWHSJ" HeaderText="金融价维护时间" />
                        <gt:gtAjaxGridViewColumn DataField="px" HeaderText="排序" Visible="False" />
                    </Columns>
                </gt:gtAjaxGridView>
            </gt:gtPagePanel>
            <gt:gtPagePanel ID="pagWLHQ" runat="server" HeaderText="物料行情">
                <gt:gtAjaxGridView ID="grdWLHQ" runat="server" AutoGenerateColumns="False" ReadOnly="True">
                    <Columns>
                        <gt:gtAjaxGridViewColumn DataField="BJCLID" HeaderText="物料编号" />
                        <gt:gtAjaxGridViewColumn DataField="BJCLMC" HeaderText="物料名称" />
                        <gt:gtAjaxGridViewColumn DataField="BJJLDW" HeaderText="计量单位" />
                        <gt:gtAjaxGridViewColumn DataField="BJDWSJG" HeaderText="报价单无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJDHSJG" HeaderText="报价单含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJRQWSJG" HeaderText="报价日期无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJRQHSJG" HeaderText="报价日期含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="BJDBJRHQJCL" HeaderText="报价日期行情价差率(%)" />
                        <gt:gtAjaxGridViewColumn DataField="JGBWSJG" HeaderText="价格表无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JGBHSJG" HeaderText="价格表含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWSJG" HeaderText="金融价无税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJHSJG" HeaderText="金融价含税价格" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWHR" HeaderText="金融价维护人" />
                        <gt:gtAjaxGridViewColumn DataField="JRJWHSJ" HeaderText="金融价维护时间" />
                        <gt:gtAjaxGridViewColumn DataField="px" HeaderText="排序" Visible="False" />
                    </Columns>
                </gt:gtAjaxGridView>
            </gt:gtPagePanel>
        </gt:gtPageControl>
    <asp:UpdatePanel ID="UPCLHQ" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="updWLHQ" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtBJRQ" runat="server" />
    <asp:HiddenField ID="txtJGBID" runat="server" />
</asp:Content>
