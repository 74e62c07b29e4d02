<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="CLYLList.aspx.cs" Inherits="BraraRia.CableSalesQuote.CLYLList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="AutoSizeTableButton" runat="server" Text="指定结构尺重表" OnClick="btnZDJGCZB_OnClick" />
    <gt:gtToolButton ID="BatchSubmitButton" runat="server" Text="整单提交" OnClick="btnPLTJ_OnClick" OnMenuItemClick="btnPLTJ_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="0" Text="整单提交" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="CalculateMaterialWeightButton" runat="server" Text="计算材料重量" OnClick="btnJSCLZL_OnClick" />
    <gt:gtToolButton ID="btnDR" runat="server" Text="导入" OnClick="btnDR_OnClick" />
    <gt:gtToolButton ID="btnCLYL" runat="server" Text="材料用量" OnMenuItemClick="btnCLYL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="ZJLR" Text="直接录入" />
            <gt:gtTreeNode Value="PLZJLR" Text="批量直接录入" />
            <gt:gtTreeNode Value="FZZT" Text="复制粘贴" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="ExportMaterialUsageButton" runat="server" Text="物料用量" OnMenuItemClick="btnDCWLYL_MenuItemClick">
        <Nodes>
            <gt:gtTreeNode Value="BROWSE" Text="查看" />
            <gt:gtTreeNode Value="EDIT" Text="修改" />
            <gt:gtTreeNode Value="INSERT" Text="导入" />
        </Nodes>
    </gt:gtToolButton>
    <gt:gtToolButton ID="NotifyByEmailButton" runat="server" Text="邮件沟通" OnClick="btnYJGT_OnClick" />
    <gt:gtButton ID="btnRefresh" style="display:none" runat="server" Text="刷新" OnClick="btnRefresh_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdGrid" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSCLQD_WPID" HeaderText="流程状态" />
            <asp:BoundField DataField="XLXSCLQD_XLXHID" HeaderText="型号" />
            <asp:BoundField DataField="XLXSCLQD_XLGGID" HeaderText="规格" />
            <asp:BoundField DataField="XLBZ" HeaderText="标准" />
            <asp:BoundField DataField="XLXSCLQD_DYDJID" HeaderText="电压等级" />
            <asp:BoundField DataField="JLDW" HeaderText="计量单位" />
            <asp:BoundField DataField="GC" HeaderText="工厂" />
            <asp:BoundField DataField="JGCZB" HeaderText="结构尺重表" />
            <asp:BoundField DataField="XLCP" HeaderText="线缆物料" />
            <asp:BoundField DataField="XLXSCLQD_CLZL" HeaderText="材料重量" />
            <asp:BoundField DataField="XLXSCLQD_BJDID" HeaderText="报价单号" />
            <asp:BoundField DataField="XLXSBJDMX_XSSX" HeaderText="显示序号" />
            <asp:BoundField DataField="XLXSCLQD_CPMLID" HeaderText="产品目录" />
            <asp:BoundField DataField="CL01" HeaderText="第01列" />
            <asp:BoundField DataField="CL02" HeaderText="第02列" />
            <asp:BoundField DataField="CL03" HeaderText="第03列" />
            <asp:BoundField DataField="CL04" HeaderText="第04列" />
            <asp:BoundField DataField="CL05" HeaderText="第05列" />
            <asp:BoundField DataField="CL06" HeaderText="第06列" />
            <asp:BoundField DataField="CL07" HeaderText="第07列" />
            <asp:BoundField DataField="CL08" HeaderText="第08列" />
            <asp:BoundField DataField="CL09" HeaderText="第09列" />
            <asp:BoundField DataField="CL10" HeaderText="第10列" />
            <asp:BoundField DataField="CL11" HeaderText="第11列" />
            <asp:BoundField DataField="CL12" HeaderText="第12列" />
            <asp:BoundField DataField="CL13" HeaderText="第13列" />
            <asp:BoundField DataField="CL14" HeaderText="第14列" />
            <asp:BoundField DataField="CL15" HeaderText="第15列" />
            <asp:BoundField DataField="CL16" HeaderText="第16列" />
            <asp:BoundField DataField="CL17" HeaderText="第17列" />
            <asp:BoundField DataField="CL18" HeaderText="第18列" />
            <asp:BoundField DataField="CL19" HeaderText="第19列" />
            <asp:BoundField DataField="CL20" HeaderText="第20列" />
            <asp:BoundField DataField="CL21" HeaderText="第21列" />
            <asp:BoundField DataField="CL22" HeaderText="第22列" />
            <asp:BoundField DataField="CL23" HeaderText="第23列" />
            <asp:BoundField DataField="CL24" HeaderText="第24列" />
            <asp:BoundField DataField="CL25" HeaderText="第25列" />
            <asp:BoundField DataField="CL26" HeaderText="第26列" />
            <asp:BoundField DataField="CL27" HeaderText="第27列" />
            <asp:BoundField DataField="CL28" HeaderText="第28列" />
            <asp:BoundField DataField="CL29" HeaderText="第29列" />
            <asp:BoundField DataField="CL30" HeaderText="第30列" />
            <asp:BoundField DataField="CL31" HeaderText="第31列" />
            <asp:BoundField DataField="CL32" HeaderText="第32列" />
            <asp:BoundField DataField="CL33" HeaderText="第33列" />
            <asp:BoundField DataField="CL34" HeaderText="第34列" />
            <asp:BoundField DataField="CL35" HeaderText="第35列" />
            <asp:BoundField DataField="CL36" HeaderText="第36列" />
            <asp:BoundField DataField="CL37" HeaderText="第37列" />
            <asp:BoundField DataField="CL38" HeaderText="第38列" />
            <asp:BoundField DataField="CL39" HeaderText="第39列" />
            <asp:BoundField DataField="CL40" HeaderText="第40列" />
            <asp:BoundField DataField="CL41" HeaderText="第41列" />
            <asp:BoundField DataField="CL42" HeaderText="第42列" />
            <asp:BoundField DataField="CL43" HeaderText="第43列" />
            <asp:BoundField DataField="CL44" HeaderText="第44列" />
            <asp:BoundField DataField="CL45" HeaderText="第45列" />
            <asp:BoundField DataField="CL46" HeaderText="第46列" />
            <asp:BoundField DataField="CL47" HeaderText="第47列" />
            <asp:BoundField DataField="CL48" HeaderText="第48列" />
            <asp:BoundField DataField="CL49" HeaderText="第49列" />
            <asp:BoundField DataField="CL50" HeaderText="第50列" />
            <asp:BoundField DataField="CL51" HeaderText="第51列" />
            <asp:BoundField DataField="CL52" HeaderText="第52列" />
            <asp:BoundField DataField="CL53" HeaderText="第53列" />
            <asp:BoundField DataField="CL54" HeaderText="第54列" />
            <asp:BoundField DataField="CL55" HeaderText="第55列" />
            <asp:BoundField DataField="CL56" HeaderText="第56列" />
            <asp:BoundField DataField="CL57" HeaderText="第57列" />
            <asp:BoundField DataField="CL58" HeaderText="第58列" />
            <asp:BoundField DataField="CL59" HeaderText="第59列" />
            <asp:BoundField DataField="CL60" HeaderText="第60列" />
            <asp:BoundField DataField="CL61" HeaderText="第61列" />
            <asp:BoundField DataField="CL62" HeaderText="第62列" />
            <asp:BoundField DataField="CL63" HeaderText="第63列" />
            <asp:BoundField DataField="CL64" HeaderText="第64列" />
            <asp:BoundField DataField="CL65" HeaderText="第65列" />
            <asp:BoundField DataField="CL66" HeaderText="第66列" />
            <asp:BoundField DataField="CL67" HeaderText="第67列" />
            <asp:BoundField DataField="CL68" HeaderText="第68列" />
            <asp:BoundField DataField="CL69" HeaderText="第69列" />
            <asp:BoundField DataField="CL70" HeaderText="第70列" />
            <asp:BoundField DataField="CL71" HeaderText="第71列" />
            <asp:BoundField DataField="CL72" HeaderText="第72列" />
            <asp:BoundField DataField="CL73" HeaderText="第73列" />
            <asp:BoundField DataField="CL74" HeaderText="第74列" />
            <asp:BoundField DataField="CL75" HeaderText="第75列" />
            <asp:BoundField DataField="CL76" HeaderText="第76列" />
            <asp:BoundField DataField="CL77" HeaderText="第77列" />
            <asp:BoundField DataField="CL78" HeaderText="第78列" />
            <asp:BoundField DataField="CL79" HeaderText="第79列" />
            <asp:BoundField DataField="CL80" HeaderText="第80列" />
            <asp:BoundField DataField="XLXSCLQD_BZ" HeaderText="备注" />
            <asp:BoundField DataField="XLXSCLQD_WFAWAITER" HeaderText="待处理人" />
            <asp:BoundField DataField="XLXSCLQD_WFHANDLER" HeaderText="已处理人" />
            <asp:BoundField DataField="XLXSCLQD_ACTNAME" HeaderText="动作" />
            <asp:BoundField DataField="XLXSCLQD_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSCLQD_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
