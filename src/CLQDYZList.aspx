<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLQDYZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDYZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtButton ID="btnRefresh2" runat="server" Text="btnRefresh2" />
    <gt:gtToolButton ID="ImportFileButton" runat="server" Text="ImportFileButton" />
    <gt:gtToolButton ID="SyncDataButton" runat="server" Text="SyncDataButton" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" OnRowDoubleClick="ContentGrid_RowDoubleClick">
        <Columns>
            <asp:BoundField DataField="XLXSJGBYZZ1_JGBID" HeaderText="调价表" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtTJYZList" runat="server" />
</asp:Content>
