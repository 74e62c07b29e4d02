<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="EquivalentSubstitutionList.aspx.cs" Inherits="BraraRia.CableSalesQuote.EquivalentSubstitutionList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <gt:gtGridView ID="grdContentGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJDXTHDZQD_XH" HeaderText="序号" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THLX" HeaderText="替换类型" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THQXHZF" HeaderText="替换前型号" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THHXHZF" HeaderText="替换后型号" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THQGGZF" HeaderText="替换前规格" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THHGGZF" HeaderText="替换后规格" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THQDYDJZF" HeaderText="替换前电压等级" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_THHDYDJZF" HeaderText="替换后电压等级" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_WHRID" HeaderText="维护人工号" />
            <asp:BoundField DataField="XLXSBJDXTHDZQD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
