<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XLJGB_PLDRList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XLJGB_PLDRList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="ImportCheckedButton" runat="server" Text="导入" OnClick="btnQR_Click" />
    <gt:gtToolButton ID="btnALL" runat="server" Text="全部导入" OnClick="btnALL_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="ButtonTable" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSCLQD_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSCLQD_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSCLQD_XLBZID" HeaderText="标准" Visible="False" />
            <asp:BoundField DataField="XLXSCLQD_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
