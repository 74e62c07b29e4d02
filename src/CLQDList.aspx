<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLQDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnAppendMaterial" runat="server" Text="btnAppendMaterial" />
    <gt:gtToolButton ID="btnCalcMaterialWeight" runat="server" Text="btnCalcMaterialWeight" />
    <gt:gtToolButton ID="btnCalcLossRate" runat="server" Text="btnCalcLossRate" />
    <gt:gtButton ID="btnRefresh1" runat="server" Text="btnRefresh1" />
    <gt:gtToolButton ID="btnSetMaterialRate" runat="server" Text="btnSetMaterialRate" />
    <gt:gtToolButton ID="btnSort" runat="server" Text="btnSort" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSCLQD_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSCLQD_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLXSCLQD_XLBZID" HeaderText="标准" />
            <asp:BoundField DataField="XLXSCLQD_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSCLQD_CLZL" HeaderText="材料重量" />
            <asp:BoundField DataField="XLXSCLQD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSCLQD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCLQD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSCLQD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
    <asp:HiddenField ID="txtCLMXList" runat="server" />
    <asp:HiddenField ID="txtCLJGBL" runat="server" />
</asp:Content>
