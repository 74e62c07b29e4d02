<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="DXKCBList.cs" Inherits="BraraRia.CableSalesQuote.DXKCBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="ModelPointGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSJGBDXKCB_XLXHID" HeaderText="线缆型号" />
            <asp:BoundField DataField="XLXSJGBDXKCB_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSJGBDXKCB_KCHXXJGID" HeaderText="扩充后芯线结构" />
            <asp:BoundField DataField="XLXSJGBDXKCB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGBDXKCB_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSJGBDXKCB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
