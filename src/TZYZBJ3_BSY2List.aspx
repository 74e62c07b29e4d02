<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="TZYZBJ3_BSY2List.aspx.cs" Inherits="BraraRia.CableSalesQuote.TZYZBJ3_BSY2List" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_XLXHID" HeaderText="线缆型号" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_XLGGID" HeaderText="线缆规格" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_XLBZID" HeaderText="线缆标准" Visible="False" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDYZZ3BSY2_WHSJ" HeaderText="维护时间" />
            <asp:BoundField DataField="XLBZ" HeaderText="线缆标准" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
