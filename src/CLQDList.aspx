<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLQDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnAppendMaterial" runat="server" Text="追加材料栏目" OnDropDown="btnZJCLLM_DropDown" OnMenuItemClick="btnZJCLLM_MenuItemClick" />
    <gt:gtToolButton ID="btnCalcMaterialWeight" runat="server" Text="计算材料重量" OnClick="btnJSCLZL_OnClick" />
    <gt:gtToolButton ID="btnCalcLossRate" runat="server" Text="调整材料损耗率" OnClick="btnJSSHL_OnClick" />
    <gt:gtButton ID="btnRefresh1" runat="server" Text="刷新" OnClick="btnRefreshDR_Click" />
    <gt:gtToolButton ID="btnSetMaterialRate" runat="server" Text="设置材料用量比例" OnClick="btnSZCLJGBL_Click" />
    <gt:gtToolButton ID="btnSort" runat="server" Text="排序" OnMenuItemClick="btnPX_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="型号+标准+规格+电压等级" />
        </Nodes>
    </gt:gtToolButton>
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="ContentGrid" runat="server" AutoGenerateColumns="False" CheckBox="True">
        <Columns>
            <asp:BoundField DataField="XLXSCLQD_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSCLQD_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSCLQD_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="JLDW" HeaderText="JLDW" />
            <asp:BoundField DataField="XLXSCLQD_CLZL" HeaderText="材料重量" />
            <asp:BoundField DataField="XLXSCLQD_SL01" HeaderText="XLXSCLQD_SL01" />
            <asp:BoundField DataField="XLXSCLWL01" HeaderText="XLXSCLWL01" />
            <asp:BoundField DataField="XLXSCLQD_SL02" HeaderText="XLXSCLQD_SL02" />
            <asp:BoundField DataField="XLXSCLWL02" HeaderText="XLXSCLWL02" />
            <asp:BoundField DataField="XLXSCLQD_SL03" HeaderText="XLXSCLQD_SL03" />
            <asp:BoundField DataField="XLXSCLWL03" HeaderText="XLXSCLWL03" />
            <asp:BoundField DataField="XLXSCLQD_SL04" HeaderText="XLXSCLQD_SL04" />
            <asp:BoundField DataField="XLXSCLWL04" HeaderText="XLXSCLWL04" />
            <asp:BoundField DataField="XLXSCLQD_SL05" HeaderText="XLXSCLQD_SL05" />
            <asp:BoundField DataField="XLXSCLWL05" HeaderText="XLXSCLWL05" />
            <asp:BoundField DataField="XLXSCLQD_SL06" HeaderText="XLXSCLQD_SL06" />
            <asp:BoundField DataField="XLXSCLWL06" HeaderText="XLXSCLWL06" />
            <asp:BoundField DataField="XLXSCLQD_SL07" HeaderText="XLXSCLQD_SL07" />
            <asp:BoundField DataField="XLXSCLWL07" HeaderText="XLXSCLWL07" />
            <asp:BoundField DataField="XLXSCLQD_SL08" HeaderText="XLXSCLQD_SL08" />
            <asp:BoundField DataField="XLXSCLWL08" HeaderText="XLXSCLWL08" />
            <asp:BoundField DataField="XLXSCLQD_SL09" HeaderText="XLXSCLQD_SL09" />
            <asp:BoundField DataField="XLXSCLWL09" HeaderText="XLXSCLWL09" />
            <asp:BoundField DataField="XLXSCLQD_SL10" HeaderText="XLXSCLQD_SL10" />
            <asp:BoundField DataField="XLXSCLWL10" HeaderText="XLXSCLWL10" />
            <asp:BoundField DataField="XLXSCLQD_SL11" HeaderText="XLXSCLQD_SL11" />
            <asp:BoundField DataField="XLXSCLWL11" HeaderText="XLXSCLWL11" />
            <asp:BoundField DataField="XLXSCLQD_SL12" HeaderText="XLXSCLQD_SL12" />
            <asp:BoundField DataField="XLXSCLWL12" HeaderText="XLXSCLWL12" />
            <asp:BoundField DataField="XLXSCLQD_SL13" HeaderText="XLXSCLQD_SL13" />
            <asp:BoundField DataField="XLXSCLWL13" HeaderText="XLXSCLWL13" />
            <asp:BoundField DataField="XLXSCLQD_SL14" HeaderText="XLXSCLQD_SL14" />
            <asp:BoundField DataField="XLXSCLWL14" HeaderText="XLXSCLWL14" />
            <asp:BoundField DataField="XLXSCLQD_SL15" HeaderText="XLXSCLQD_SL15" />
            <asp:BoundField DataField="XLXSCLWL15" HeaderText="XLXSCLWL15" />
            <asp:BoundField DataField="XLXSCLQD_SL16" HeaderText="XLXSCLQD_SL16" />
            <asp:BoundField DataField="XLXSCLWL16" HeaderText="XLXSCLWL16" />
            <asp:BoundField DataField="XLXSCLQD_SL17" HeaderText="XLXSCLQD_SL17" />
            <asp:BoundField DataField="XLXSCLWL17" HeaderText="XLXSCLWL17" />
            <asp:BoundField DataField="XLXSCLQD_SL18" HeaderText="XLXSCLQD_SL18" />
            <asp:BoundField DataField="XLXSCLWL18" HeaderText="XLXSCLWL18" />
            <asp:BoundField DataField="XLXSCLQD_SL19" HeaderText="XLXSCLQD_SL19" />
            <asp:BoundField DataField="XLXSCLWL19" HeaderText="XLXSCLWL19" />
            <asp:BoundField DataField="XLXSCLQD_SL20" HeaderText="XLXSCLQD_SL20" />
            <asp:BoundField DataField="XLXSCLWL20" HeaderText="XLXSCLWL20" />
            <asp:BoundField DataField="XLXSCLQD_SL21" HeaderText="XLXSCLQD_SL21" />
            <asp:BoundField DataField="XLXSCLWL21" HeaderText="XLXSCLWL21" />
            <asp:BoundField DataField="XLXSCLQD_SL22" HeaderText="XLXSCLQD_SL22" />
            <asp:BoundField DataField="XLXSCLWL22" HeaderText="XLXSCLWL22" />
            <asp:BoundField DataField="XLXSCLQD_SL23" HeaderText="XLXSCLQD_SL23" />
            <asp:BoundField DataField="XLXSCLWL23" HeaderText="XLXSCLWL23" />
            <asp:BoundField DataField="XLXSCLQD_SL24" HeaderText="XLXSCLQD_SL24" />
            <asp:BoundField DataField="XLXSCLWL24" HeaderText="XLXSCLWL24" />
            <asp:BoundField DataField="XLXSCLQD_SL25" HeaderText="XLXSCLQD_SL25" />
            <asp:BoundField DataField="XLXSCLWL25" HeaderText="XLXSCLWL25" />
            <asp:BoundField DataField="XLXSCLQD_SL26" HeaderText="XLXSCLQD_SL26" />
            <asp:BoundField DataField="XLXSCLWL26" HeaderText="XLXSCLWL26" />
            <asp:BoundField DataField="XLXSCLQD_SL27" HeaderText="XLXSCLQD_SL27" />
            <asp:BoundField DataField="XLXSCLWL27" HeaderText="XLXSCLWL27" />
            <asp:BoundField DataField="XLXSCLQD_SL28" HeaderText="XLXSCLQD_SL28" />
            <asp:BoundField DataField="XLXSCLWL28" HeaderText="XLXSCLWL28" />
            <asp:BoundField DataField="XLXSCLQD_SL29" HeaderText="XLXSCLQD_SL29" />
            <asp:BoundField DataField="XLXSCLWL29" HeaderText="XLXSCLWL29" />
            <asp:BoundField DataField="XLXSCLQD_SL30" HeaderText="XLXSCLQD_SL30" />
            <asp:BoundField DataField="XLXSCLWL30" HeaderText="XLXSCLWL30" />
            <asp:BoundField DataField="XLXSCLQD_SL31" HeaderText="XLXSCLQD_SL31" />
            <asp:BoundField DataField="XLXSCLWL31" HeaderText="XLXSCLWL31" />
            <asp:BoundField DataField="XLXSCLQD_SL32" HeaderText="XLXSCLQD_SL32" />
            <asp:BoundField DataField="XLXSCLWL32" HeaderText="XLXSCLWL32" />
            <asp:BoundField DataField="XLXSCLQD_SL33" HeaderText="XLXSCLQD_SL33" />
            <asp:BoundField DataField="XLXSCLWL33" HeaderText="XLXSCLWL33" />
            <asp:BoundField DataField="XLXSCLQD_SL34" HeaderText="XLXSCLQD_SL34" />
            <asp:BoundField DataField="XLXSCLWL34" HeaderText="XLXSCLWL34" />
            <asp:BoundField DataField="XLXSCLQD_SL35" HeaderText="XLXSCLQD_SL35" />
            <asp:BoundField DataField="XLXSCLWL35" HeaderText="XLXSCLWL35" />
            <asp:BoundField DataField="XLXSCLQD_SL36" HeaderText="XLXSCLQD_SL36" />
            <asp:BoundField DataField="XLXSCLWL36" HeaderText="XLXSCLWL36" />
            <asp:BoundField DataField="XLXSCLQD_SL37" HeaderText="XLXSCLQD_SL37" />
            <asp:BoundField DataField="XLXSCLWL37" HeaderText="XLXSCLWL37" />
            <asp:BoundField DataField="XLXSCLQD_SL38" HeaderText="XLXSCLQD_SL38" />
            <asp:BoundField DataField="XLXSCLWL38" HeaderText="XLXSCLWL38" />
            <asp:BoundField DataField="XLXSCLQD_SL39" HeaderText="XLXSCLQD_SL39" />
            <asp:BoundField DataField="XLXSCLWL39" HeaderText="XLXSCLWL39" />
            <asp:BoundField DataField="XLXSCLQD_SL40" HeaderText="XLXSCLQD_SL40" />
            <asp:BoundField DataField="XLXSCLWL40" HeaderText="XLXSCLWL40" />
            <asp:BoundField DataField="XLXSCLQD_SL41" HeaderText="XLXSCLQD_SL41" />
            <asp:BoundField DataField="XLXSCLWL41" HeaderText="XLXSCLWL41" />
            <asp:BoundField DataField="XLXSCLQD_SL42" HeaderText="XLXSCLQD_SL42" />
            <asp:BoundField DataField="XLXSCLWL42" HeaderText="XLXSCLWL42" />
            <asp:BoundField DataField="XLXSCLQD_SL43" HeaderText="XLXSCLQD_SL43" />
            <asp:BoundField DataField="XLXSCLWL43" HeaderText="XLXSCLWL43" />
            <asp:BoundField DataField="XLXSCLQD_SL44" HeaderText="XLXSCLQD_SL44" />
            <asp:BoundField DataField="XLXSCLWL44" HeaderText="XLXSCLWL44" />
            <asp:BoundField DataField="XLXSCLQD_SL45" HeaderText="XLXSCLQD_SL45" />
            <asp:BoundField DataField="XLXSCLWL45" HeaderText="XLXSCLWL45" />
            <asp:BoundField DataField="XLXSCLQD_SL46" HeaderText="XLXSCLQD_SL46" />
            <asp:BoundField DataField="XLXSCLWL46" HeaderText="XLXSCLWL46" />
            <asp:BoundField DataField="XLXSCLQD_SL47" HeaderText="XLXSCLQD_SL47" />
            <asp:BoundField DataField="XLXSCLWL47" HeaderText="XLXSCLWL47" />
            <asp:BoundField DataField="XLXSCLQD_SL48" HeaderText="XLXSCLQD_SL48" />
            <asp:BoundField DataField="XLXSCLWL48" HeaderText="XLXSCLWL48" />
            <asp:BoundField DataField="XLXSCLQD_SL49" HeaderText="XLXSCLQD_SL49" />
            <asp:BoundField DataField="XLXSCLWL49" HeaderText="XLXSCLWL49" />
            <asp:BoundField DataField="XLXSCLQD_SL50" HeaderText="XLXSCLQD_SL50" />
            <asp:BoundField DataField="XLXSCLWL50" HeaderText="XLXSCLWL50" />
            <asp:BoundField DataField="XLXSCLQD_SL51" HeaderText="XLXSCLQD_SL51" />
            <asp:BoundField DataField="XLXSCLWL51" HeaderText="XLXSCLWL51" />
            <asp:BoundField DataField="XLXSCLQD_SL52" HeaderText="XLXSCLQD_SL52" />
            <asp:BoundField DataField="XLXSCLWL52" HeaderText="XLXSCLWL52" />
            <asp:BoundField DataField="XLXSCLQD_SL53" HeaderText="XLXSCLQD_SL53" />
            <asp:BoundField DataField="XLXSCLWL53" HeaderText="XLXSCLWL53" />
            <asp:BoundField DataField="XLXSCLQD_SL54" HeaderText="XLXSCLQD_SL54" />
            <asp:BoundField DataField="XLXSCLWL54" HeaderText="XLXSCLWL54" />
            <asp:BoundField DataField="XLXSCLQD_SL55" HeaderText="XLXSCLQD_SL55" />
            <asp:BoundField DataField="XLXSCLWL55" HeaderText="XLXSCLWL55" />
            <asp:BoundField DataField="XLXSCLQD_SL56" HeaderText="XLXSCLQD_SL56" />
            <asp:BoundField DataField="XLXSCLWL56" HeaderText="XLXSCLWL56" />
            <asp:BoundField DataField="XLXSCLQD_SL57" HeaderText="XLXSCLQD_SL57" />
            <asp:BoundField DataField="XLXSCLWL57" HeaderText="XLXSCLWL57" />
            <asp:BoundField DataField="XLXSCLQD_SL58" HeaderText="XLXSCLQD_SL58" />
            <asp:BoundField DataField="XLXSCLWL58" HeaderText="XLXSCLWL58" />
            <asp:BoundField DataField="XLXSCLQD_SL59" HeaderText="XLXSCLQD_SL59" />
            <asp:BoundField DataField="XLXSCLWL59" HeaderText="XLXSCLWL59" />
            <asp:BoundField DataField="XLXSCLQD_SL60" HeaderText="XLXSCLQD_SL60" />
            <asp:BoundField DataField="XLXSCLWL60" HeaderText="XLXSCLWL60" />
            <asp:BoundField DataField="XLXSCLQD_SL61" HeaderText="XLXSCLQD_SL61" />
            <asp:BoundField DataField="XLXSCLWL61" HeaderText="XLXSCLWL61" />
            <asp:BoundField DataField="XLXSCLQD_SL62" HeaderText="XLXSCLQD_SL62" />
            <asp:BoundField DataField="XLXSCLWL62" HeaderText="XLXSCLWL62" />
            <asp:BoundField DataField="XLXSCLQD_SL63" HeaderText="XLXSCLQD_SL63" />
            <asp:BoundField DataField="XLXSCLWL63" HeaderText="XLXSCLWL63" />
            <asp:BoundField DataField="XLXSCLQD_SL64" HeaderText="XLXSCLQD_SL64" />
            <asp:BoundField DataField="XLXSCLWL64" HeaderText="XLXSCLWL64" />
            <asp:BoundField DataField="XLXSCLQD_SL65" HeaderText="XLXSCLQD_SL65" />
            <asp:BoundField DataField="XLXSCLWL65" HeaderText="XLXSCLWL65" />
            <asp:BoundField DataField="XLXSCLQD_SL66" HeaderText="XLXSCLQD_SL66" />
            <asp:BoundField DataField="XLXSCLWL66" HeaderText="XLXSCLWL66" />
            <asp:BoundField DataField="XLXSCLQD_SL67" HeaderText="XLXSCLQD_SL67" />
            <asp:BoundField DataField="XLXSCLWL67" HeaderText="XLXSCLWL67" />
            <asp:BoundField DataField="XLXSCLQD_SL68" HeaderText="XLXSCLQD_SL68" />
            <asp:BoundField DataField="XLXSCLWL68" HeaderText="XLXSCLWL68" />
            <asp:BoundField DataField="XLXSCLQD_SL69" HeaderText="XLXSCLQD_SL69" />
            <asp:BoundField DataField="XLXSCLWL69" HeaderText="XLXSCLWL69" />
            <asp:BoundField DataField="XLXSCLQD_SL70" HeaderText="XLXSCLQD_SL70" />
            <asp:BoundField DataField="XLXSCLWL70" HeaderText="XLXSCLWL70" />
            <asp:BoundField DataField="XLXSCLQD_SL71" HeaderText="XLXSCLQD_SL71" />
            <asp:BoundField DataField="XLXSCLWL71" HeaderText="XLXSCLWL71" />
            <asp:BoundField DataField="XLXSCLQD_SL72" HeaderText="XLXSCLQD_SL72" />
            <asp:BoundField DataField="XLXSCLWL72" HeaderText="XLXSCLWL72" />
            <asp:BoundField DataField="XLXSCLQD_SL73" HeaderText="XLXSCLQD_SL73" />
            <asp:BoundField DataField="XLXSCLWL73" HeaderText="XLXSCLWL73" />
            <asp:BoundField DataField="XLXSCLQD_SL74" HeaderText="XLXSCLQD_SL74" />
            <asp:BoundField DataField="XLXSCLWL74" HeaderText="XLXSCLWL74" />
            <asp:BoundField DataField="XLXSCLQD_SL75" HeaderText="XLXSCLQD_SL75" />
            <asp:BoundField DataField="XLXSCLWL75" HeaderText="XLXSCLWL75" />
            <asp:BoundField DataField="XLXSCLQD_SL76" HeaderText="XLXSCLQD_SL76" />
            <asp:BoundField DataField="XLXSCLWL76" HeaderText="XLXSCLWL76" />
            <asp:BoundField DataField="XLXSCLQD_SL77" HeaderText="XLXSCLQD_SL77" />
            <asp:BoundField DataField="XLXSCLWL77" HeaderText="XLXSCLWL77" />
            <asp:BoundField DataField="XLXSCLQD_SL78" HeaderText="XLXSCLQD_SL78" />
            <asp:BoundField DataField="XLXSCLWL78" HeaderText="XLXSCLWL78" />
            <asp:BoundField DataField="XLXSCLQD_SL79" HeaderText="XLXSCLQD_SL79" />
            <asp:BoundField DataField="XLXSCLWL79" HeaderText="XLXSCLWL79" />
            <asp:BoundField DataField="XLXSCLQD_SL80" HeaderText="XLXSCLQD_SL80" />
            <asp:BoundField DataField="XLXSCLWL80" HeaderText="XLXSCLWL80" />
            <asp:BoundField DataField="XLXSCLQD_CPMLID" HeaderText="产品目录" />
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
