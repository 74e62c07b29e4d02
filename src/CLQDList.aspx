<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLQDList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLQDList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnAppendMaterial" runat="server" Text="追加材料栏目" OnDropDown="btnZJCLLM_DropDown" OnMenuItemClick="btnZJCLLM_MenuItemClick" />
    <gt:gtToolButton ID="btnCalcMaterialWeight" runat="server" Text="计算材料重量" OnClick="btnJSCLZL_OnClick" />
    <gt:gtToolButton ID="btnCalcLossRate" runat="server" Text="调整材料损耗率" OnClick="btnJSSHL_OnClick" />
    <gt:gtButton ID="btnRefresh1" style="display:none" runat="server" Text="刷新" OnClick="btnRefreshDR_Click" />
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
            <asp:BoundField DataField="JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSCLQD_CLZL" HeaderText="材料重量" />
            <asp:BoundField DataField="XLXSCLQD_SL01" HeaderText="第01列" />
            <asp:BoundField DataField="XLXSCLWL01" HeaderText="第01列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL02" HeaderText="第02列" />
            <asp:BoundField DataField="XLXSCLWL02" HeaderText="第02列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL03" HeaderText="第03列" />
            <asp:BoundField DataField="XLXSCLWL03" HeaderText="第03列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL04" HeaderText="第04列" />
            <asp:BoundField DataField="XLXSCLWL04" HeaderText="第04列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL05" HeaderText="第05列" />
            <asp:BoundField DataField="XLXSCLWL05" HeaderText="第05列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL06" HeaderText="第06列" />
            <asp:BoundField DataField="XLXSCLWL06" HeaderText="第06列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL07" HeaderText="第07列" />
            <asp:BoundField DataField="XLXSCLWL07" HeaderText="第07列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL08" HeaderText="第08列" />
            <asp:BoundField DataField="XLXSCLWL08" HeaderText="第08列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL09" HeaderText="第09列" />
            <asp:BoundField DataField="XLXSCLWL09" HeaderText="第09列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL10" HeaderText="第10列" />
            <asp:BoundField DataField="XLXSCLWL10" HeaderText="第10列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL11" HeaderText="第11列" />
            <asp:BoundField DataField="XLXSCLWL11" HeaderText="第11列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL12" HeaderText="第12列" />
            <asp:BoundField DataField="XLXSCLWL12" HeaderText="第12列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL13" HeaderText="第13列" />
            <asp:BoundField DataField="XLXSCLWL13" HeaderText="第13列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL14" HeaderText="第14列" />
            <asp:BoundField DataField="XLXSCLWL14" HeaderText="第14列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL15" HeaderText="第15列" />
            <asp:BoundField DataField="XLXSCLWL15" HeaderText="第15列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL16" HeaderText="第16列" />
            <asp:BoundField DataField="XLXSCLWL16" HeaderText="第16列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL17" HeaderText="第17列" />
            <asp:BoundField DataField="XLXSCLWL17" HeaderText="第17列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL18" HeaderText="第18列" />
            <asp:BoundField DataField="XLXSCLWL18" HeaderText="第18列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL19" HeaderText="第19列" />
            <asp:BoundField DataField="XLXSCLWL19" HeaderText="第19列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL20" HeaderText="第20列" />
            <asp:BoundField DataField="XLXSCLWL20" HeaderText="第20列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL21" HeaderText="第21列" />
            <asp:BoundField DataField="XLXSCLWL21" HeaderText="第21列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL22" HeaderText="第22列" />
            <asp:BoundField DataField="XLXSCLWL22" HeaderText="第22列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL23" HeaderText="第23列" />
            <asp:BoundField DataField="XLXSCLWL23" HeaderText="第23列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL24" HeaderText="第24列" />
            <asp:BoundField DataField="XLXSCLWL24" HeaderText="第24列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL25" HeaderText="第25列" />
            <asp:BoundField DataField="XLXSCLWL25" HeaderText="第25列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL26" HeaderText="第26列" />
            <asp:BoundField DataField="XLXSCLWL26" HeaderText="第26列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL27" HeaderText="第27列" />
            <asp:BoundField DataField="XLXSCLWL27" HeaderText="第27列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL28" HeaderText="第28列" />
            <asp:BoundField DataField="XLXSCLWL28" HeaderText="第28列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL29" HeaderText="第29列" />
            <asp:BoundField DataField="XLXSCLWL29" HeaderText="第29列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL30" HeaderText="第30列" />
            <asp:BoundField DataField="XLXSCLWL30" HeaderText="第30列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL31" HeaderText="第31列" />
            <asp:BoundField DataField="XLXSCLWL31" HeaderText="第31列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL32" HeaderText="第32列" />
            <asp:BoundField DataField="XLXSCLWL32" HeaderText="第32列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL33" HeaderText="第33列" />
            <asp:BoundField DataField="XLXSCLWL33" HeaderText="第33列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL34" HeaderText="第34列" />
            <asp:BoundField DataField="XLXSCLWL34" HeaderText="第34列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL35" HeaderText="第35列" />
            <asp:BoundField DataField="XLXSCLWL35" HeaderText="第35列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL36" HeaderText="第36列" />
            <asp:BoundField DataField="XLXSCLWL36" HeaderText="第36列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL37" HeaderText="第37列" />
            <asp:BoundField DataField="XLXSCLWL37" HeaderText="第37列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL38" HeaderText="第38列" />
            <asp:BoundField DataField="XLXSCLWL38" HeaderText="第38列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL39" HeaderText="第39列" />
            <asp:BoundField DataField="XLXSCLWL39" HeaderText="第39列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL40" HeaderText="第40列" />
            <asp:BoundField DataField="XLXSCLWL40" HeaderText="第40列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL41" HeaderText="第41列" />
            <asp:BoundField DataField="XLXSCLWL41" HeaderText="第41列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL42" HeaderText="第42列" />
            <asp:BoundField DataField="XLXSCLWL42" HeaderText="第42列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL43" HeaderText="第43列" />
            <asp:BoundField DataField="XLXSCLWL43" HeaderText="第43列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL44" HeaderText="第44列" />
            <asp:BoundField DataField="XLXSCLWL44" HeaderText="第44列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL45" HeaderText="第45列" />
            <asp:BoundField DataField="XLXSCLWL45" HeaderText="第45列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL46" HeaderText="第46列" />
            <asp:BoundField DataField="XLXSCLWL46" HeaderText="第46列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL47" HeaderText="第47列" />
            <asp:BoundField DataField="XLXSCLWL47" HeaderText="第47列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL48" HeaderText="第48列" />
            <asp:BoundField DataField="XLXSCLWL48" HeaderText="第48列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL49" HeaderText="第49列" />
            <asp:BoundField DataField="XLXSCLWL49" HeaderText="第49列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL50" HeaderText="第50列" />
            <asp:BoundField DataField="XLXSCLWL50" HeaderText="第50列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL51" HeaderText="第51列" />
            <asp:BoundField DataField="XLXSCLWL51" HeaderText="第51列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL52" HeaderText="第52列" />
            <asp:BoundField DataField="XLXSCLWL52" HeaderText="第52列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL53" HeaderText="第53列" />
            <asp:BoundField DataField="XLXSCLWL53" HeaderText="第53列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL54" HeaderText="第54列" />
            <asp:BoundField DataField="XLXSCLWL54" HeaderText="第54列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL55" HeaderText="第55列" />
            <asp:BoundField DataField="XLXSCLWL55" HeaderText="第55列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL56" HeaderText="第56列" />
            <asp:BoundField DataField="XLXSCLWL56" HeaderText="第56列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL57" HeaderText="第57列" />
            <asp:BoundField DataField="XLXSCLWL57" HeaderText="第57列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL58" HeaderText="第58列" />
            <asp:BoundField DataField="XLXSCLWL58" HeaderText="第58列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL59" HeaderText="第59列" />
            <asp:BoundField DataField="XLXSCLWL59" HeaderText="第59列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL60" HeaderText="第60列" />
            <asp:BoundField DataField="XLXSCLWL60" HeaderText="第60列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL61" HeaderText="第61列" />
            <asp:BoundField DataField="XLXSCLWL61" HeaderText="第61列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL62" HeaderText="第62列" />
            <asp:BoundField DataField="XLXSCLWL62" HeaderText="第62列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL63" HeaderText="第63列" />
            <asp:BoundField DataField="XLXSCLWL63" HeaderText="第63列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL64" HeaderText="第64列" />
            <asp:BoundField DataField="XLXSCLWL64" HeaderText="第64列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL65" HeaderText="第65列" />
            <asp:BoundField DataField="XLXSCLWL65" HeaderText="第65列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL66" HeaderText="第66列" />
            <asp:BoundField DataField="XLXSCLWL66" HeaderText="第66列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL67" HeaderText="第67列" />
            <asp:BoundField DataField="XLXSCLWL67" HeaderText="第67列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL68" HeaderText="第68列" />
            <asp:BoundField DataField="XLXSCLWL68" HeaderText="第68列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL69" HeaderText="第69列" />
            <asp:BoundField DataField="XLXSCLWL69" HeaderText="第69列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL70" HeaderText="第70列" />
            <asp:BoundField DataField="XLXSCLWL70" HeaderText="第70列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL71" HeaderText="第71列" />
            <asp:BoundField DataField="XLXSCLWL71" HeaderText="第71列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL72" HeaderText="第72列" />
            <asp:BoundField DataField="XLXSCLWL72" HeaderText="第72列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL73" HeaderText="第73列" />
            <asp:BoundField DataField="XLXSCLWL73" HeaderText="第73列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL74" HeaderText="第74列" />
            <asp:BoundField DataField="XLXSCLWL74" HeaderText="第74列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL75" HeaderText="第75列" />
            <asp:BoundField DataField="XLXSCLWL75" HeaderText="第75列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL76" HeaderText="第76列" />
            <asp:BoundField DataField="XLXSCLWL76" HeaderText="第76列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL77" HeaderText="第77列" />
            <asp:BoundField DataField="XLXSCLWL77" HeaderText="第77列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL78" HeaderText="第78列" />
            <asp:BoundField DataField="XLXSCLWL78" HeaderText="第78列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL79" HeaderText="第79列" />
            <asp:BoundField DataField="XLXSCLWL79" HeaderText="第79列物料" />
            <asp:BoundField DataField="XLXSCLQD_SL80" HeaderText="第80列" />
            <asp:BoundField DataField="XLXSCLWL80" HeaderText="第80列物料" />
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
