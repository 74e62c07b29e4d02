<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XHJDDZBList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XHJDDZBList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入Excel文件" OnClick="btnDRXHJDDZB_Click" />
    <gt:gtToolButton ID="btnDXKCB" runat="server" Text="等芯扩充表" OnClick="btnDXKCB_Click" />
    <gt:gtToolButton ID="btnFZZXH" runat="server" Text="复制" OnClick="btnFZZXH_Click" />
    <gt:gtToolButton ID="btnSCSC" runat="server" Text="删除所查记录" OnClick="btnSCSC_Click" />
    <gt:gtToolButton ID="btnSCSY" runat="server" Text="清空对照表" OnClick="btnSCSY_Click" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXLXSJGBXHDZB" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSJGBXHDZB_JGBXLXHID" HeaderText="价格表线缆型号" />
            <asp:BoundField DataField="XLXSJGBXHDZB_BJDXLXHID" HeaderText="报价单线缆型号" />
            <asp:BoundField DataField="XLXSJGBXHDZB_XXJGID" HeaderText="芯线结构" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZXJMXX" HeaderText="主芯截面下限" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZXJMSX" HeaderText="主芯截面上限" />
            <asp:BoundField DataField="XLXSJGBXHDZB_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="XLXSJGBXHDZB_DZHDYDJID" HeaderText="对照后电压等级" />
            <asp:BoundField DataField="XLXSJGBXHDZB_XLXHJD" HeaderText="型号(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZA" HeaderText="阻燃A级(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZB" HeaderText="阻燃B级(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZC" HeaderText="阻燃C级(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_R" HeaderText="软导体(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_S" HeaderText="绞型(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_WDZ" HeaderText="低烟无卤(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_FY" HeaderText="防蚁(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_FS" HeaderText="防鼠(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_U" HeaderText="低毒(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_FSJD" HeaderText="防水(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_QX" HeaderText="七芯(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_90" HeaderText="耐温90℃(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_105" HeaderText="耐温105℃(%)" />
            <asp:BoundField DataField="XLXSJGBXHDZB_B1B2" HeaderText="B1/B2" />
            <asp:BoundField DataField="XLXSJGBXHDZB_ZS" HeaderText="阻水" />
            <asp:BoundField DataField="XLXSJGBXHDZB_NH" HeaderText="耐火" />
            <asp:BoundField DataField="XLXSJGBXHDZB_22KZ" HeaderText="22铠装" />
            <asp:BoundField DataField="XLXSJGBXHDZB_P" HeaderText="屏蔽" />
            <asp:BoundField DataField="XLXSJGBXHDZB_F" HeaderText="辐照" />
            <asp:BoundField DataField="XLXSJGBXHDZB_IA" HeaderText="本安" />
            <asp:BoundField DataField="XLXSJGBXHDZB_62KZ" HeaderText="62铠装" />
            <asp:BoundField DataField="XLXSJGBXHDZB_YZZJSFS" HeaderText="因子值计算方式" />
            <asp:BoundField DataField="XLXSJGBXHDZB_YZZ" HeaderText="综合加点" />
            <asp:BoundField DataField="XLXSJGBXHDZB_CLCBYSJDZ" HeaderText="材料成本加点" />
            <asp:BoundField DataField="XLXSJGBXHDZB_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSJGBXHDZB_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSJGBXHDZB_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
