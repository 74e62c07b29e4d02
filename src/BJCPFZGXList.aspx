<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="BJCPFZGX.aspx.cs" Inherits="BraraRia.CableSalesQuote.ProductProcessListPage" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnLRFZF" runat="server" Text="设置辐照费" OnClick="btnLRFZF_Click" />
    <gt:gtButton ID="btnAutoClose" style="display:none" runat="server" Text="关闭" OnClick="btnAutoClose_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
        <asp:TableRow runat="server"><asp:TableCell runat="server"></asp:TableCell><asp:TableCell runat="server"><gt:gtLabel ID="lblGG" runat="server" Text="" /></asp:TableCell></asp:TableRow>
    </asp:Table>
    <table>
        <tr><td id="tdlblBZKH" runat="server"></td></tr>
    </table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXHGGGXB_JGCZBID" HeaderText="结构尺重表号" />
            <asp:BoundField DataField="XLXHGGGXB_BZGXID" HeaderText="标准工序" />
            <asp:BoundField DataField="XLXHGGGXB_XLCLZLID" HeaderText="材料种类" />
            <asp:BoundField DataField="XLXHGGGXB_XLCLID" HeaderText="材料代号" />
            <asp:BoundField DataField="XLCLMC" HeaderText="材料名称" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtOpen" runat="server" />
</asp:Content>
