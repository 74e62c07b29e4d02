<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLXSBJ_Entities.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ3_BSY1List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="CPYT" HeaderText="产品用途" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY1_CPYT" HeaderText="产品用途" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY1_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY1_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY1_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY1_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
