<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ3_BSY3List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ3_BSY3List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ3BSY3_XLJBXHID" HeaderText="基本型号" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY3_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY3_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY3_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY3_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
