<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLBJD_CBZSList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLBJD_CBZSList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLJGCZBLM_CLQDL" HeaderText="材料清单列" />
            <asp:BoundField DataField="XLJGCZBLM_BJCLID" HeaderText="报价材料编号" />
            <asp:BoundField DataField="XLXSBJCL_BJCLMC" HeaderText="报价材料名称" />
            <asp:BoundField DataField="CLJG" HeaderText="材料价格" />
            <asp:BoundField DataField="CLSL" HeaderText="材料用量(Kg)" />
            <asp:BoundField DataField="SHL" HeaderText="材料损耗率(%)" />
            <asp:BoundField DataField="CLJGBL" HeaderText="材料用量比例" />
            <asp:BoundField DataField="CLCB" HeaderText="材料成本" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
