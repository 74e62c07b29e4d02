<%@ Page Language="C#" MasterPageFile="~/Public/MasterPage/SingleGridMasterPage.master" AutoEventWireup="true" CodeBehind="XSBJYWPZList.aspx.cs" Inherits="BraraRia.CableSalesQuote.XSBJYWPZList" %>
<asp:Content ID="cSearchBar" ContentPlaceHolderID="MasterSearchBar" runat="server">
</asp:Content>
<asp:Content ID="cSmallToolbar" ContentPlaceHolderID="MasterSmallToolbar" runat="server">
</asp:Content>
<asp:Content ID="cLargeToolbar" ContentPlaceHolderID="MasterLargeToolbar" runat="server">
    <gt:gtToolButton ID="btnBJCPYS" runat="server" Text="btnBJCPYS" OnMenuItemClick="btnBJCPYS_MenuItemClick" />
    <gt:gtToolButton ID="btnMRJLDW" runat="server" Text="btnMRJLDW" OnMenuItemClick="btnMRJLDW_MenuItemClick" />
    <gt:gtToolButton ID="btnBJXDBZ" runat="server" Text="btnBJXDBZ" OnMenuItemClick="btnBJXDBZ_MenuItemClick" />
    <gt:gtToolButton ID="btnBJCPWL" runat="server" Text="btnBJCPWL" OnClick="btnBJCPWL_Click" />
    <gt:gtToolButton ID="btnBJCPMRBZDY" runat="server" Text="btnBJCPMRBZDY" OnClick="btnBJCPMRBZDY_Click" />
    <gt:gtToolButton ID="btnWGCP" runat="server" Text="btnWGCP" OnClick="btnWGCP_Click" />
</asp:Content>
<asp:Content ID="cCenter" ContentPlaceHolderID="MasterCenter" runat="server">
    <asp:Table ID="CustomButton" runat="server">
    </asp:Table>
    <gt:gtGridView ID="grdXSBJYWPZ" runat="server" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="XLXSBJPZ_MDID" HeaderText="MDID" />
            <asp:BoundField DataField="OLD_XLXSBJPZ_MDID" HeaderText="MDID" />
            <asp:BoundField DataField="XLXSBJPZ_BJFLIDS" HeaderText="报价分类IDS" />
            <asp:BoundField DataField="XLXSBJPZ_KHJSLY" HeaderText="客户检索来源" />
            <asp:BoundField DataField="XLXSBJPZ_MRZDR" HeaderText="默认制定人" />
            <asp:BoundField DataField="XLXSBJPZ_XMJSLY" HeaderText="项目检索来源" />
            <asp:BoundField DataField="XLXSBJPZ_KHBT" HeaderText="客户必填" />
            <asp:BoundField DataField="XLXSBJPZ_XMBT" HeaderText="项目必填" />
            <asp:BoundField DataField="XLXSBJPZ_CLYLZJFS" HeaderText="材料用量追加方式" />
            <asp:BoundField DataField="XLXSBJPZ_ALMXZBJCL" HeaderText="按栏目新增报价材料" />
            <asp:BoundField DataField="XLXSBJPZ_ZDZDLX" HeaderText="自动撞单类型" />
            <asp:BoundField DataField="XLXSBJPZ_ZDZDYF" HeaderText="自动撞单月份" />
            <asp:BoundField DataField="XLXSBJPZ_ZDQRWPID" HeaderText="撞单确认环节" />
            <asp:BoundField DataField="XLXSBJPZ_ZDBMIDS" HeaderText="制定部门IDS" />
            <asp:BoundField DataField="XLXSBJPZ_XZKHYQ" HeaderText="新增客户要求" />
            <asp:BoundField DataField="XLXSBJPZ_XZXMYQ" HeaderText="新增项目要求" />
            <asp:BoundField DataField="XLXSBJPZ_BMYSLIST" HeaderText="编码要素" />
            <asp:BoundField DataField="XLXSBJPZ_MRXLBZID" HeaderText="默认线缆标准ID" />
            <asp:BoundField DataField="XLXSBJPZ_MRDYDJ" HeaderText="默认电压等级" />
            <asp:BoundField DataField="XLXSBJPZ_SQXMBAGL" HeaderText="售前项目备案管理" />
            <asp:BoundField DataField="XLXSBJPZ_KHTXYXZ" HeaderText="客户+销售员相撞" />
            <asp:BoundField DataField="XLXSBJPZ_KHLXRCF" HeaderText="客户联系人重复" />
            <asp:BoundField DataField="XLXSBJPZ_LXDHCF" HeaderText="客户电话重复" />
            <asp:BoundField DataField="XLXSBJPZ_KHMCCF" HeaderText="客户+客户名称重复" />
            <asp:BoundField DataField="XLXSBJPZ_XMMCCF" HeaderText="项目名称重复" />
            <asp:BoundField DataField="XLXSBJPZ_XMMCCZCF" HeaderText="项目名称词组重复" />
            <asp:BoundField DataField="XLXSBJPZ_XMKHMCXZ" HeaderText="项目客户名称相撞" />
            <asp:BoundField DataField="XLXSBJPZ_XMMCCZCFGS" HeaderText="词组重复个数" />
            <asp:BoundField DataField="XLXSBJPZ_CPCF" HeaderText="产品重复" />
            <asp:BoundField DataField="XLXSBJPZ_CPCFBL" HeaderText="产品重复比例" />
            <asp:BoundField DataField="XLXSBJPZ_CPCFGS" HeaderText="产品重复个数" />
            <asp:BoundField DataField="XLXSBJPZ_CPSLCF" HeaderText="产品+数量重复" />
            <asp:BoundField DataField="XLXSBJPZ_CPSLCFGS" HeaderText="产品+数量重复个数" />
            <asp:BoundField DataField="XLXSBJPZ_XHGGCF" HeaderText="仅型号规格重复" />
            <asp:BoundField DataField="XLXSBJPZ_XHGGCFBL" HeaderText="型号规格重复比例" />
            <asp:BoundField DataField="XLXSBJPZ_BAXMKHMCCF" HeaderText="备案项目客户名称重复" />
            <asp:BoundField DataField="XLXSBJPZ_BAXMMCCF" HeaderText="备案项目名称重复" />
            <asp:BoundField DataField="XLXSBJPZ_BAXMMCTXYCF" HeaderText="备案项目名称+销售员重复" />
            <asp:BoundField DataField="XLXSBJPZ_KSDREJCD" HeaderText="快速导入二级菜单" />
            <asp:BoundField DataField="XLXSBJPZ_WBPPZXSX" HeaderText="电压&amp;标准匹配执行" />
            <asp:BoundField DataField="XLXSBJPZ_CPMLIDS" HeaderText="允许查看的产品目录" />
            <asp:BoundField DataField="XLXSBJPZ_BJSFTJFS" HeaderText="报价上浮" />
            <asp:BoundField DataField="XLXSBJPZ_BJXFTJFS" HeaderText="报价下浮" />
            <asp:BoundField DataField="XLXSBJPZ_JGBID" HeaderText="价格表ID" />
            <asp:BoundField DataField="XLXSBJPZ_BBYSXH" HeaderText="移动端审批样式" />
            <asp:BoundField DataField="XLXSBJPZ_MRJSFS" HeaderText="默认计算方式" />
            <asp:BoundField DataField="XLXSBJPZ_TBJCLID" HeaderText="铜报价材料" />
            <asp:BoundField DataField="XLXSBJPZ_LBJCLID" HeaderText="铝报价材料" />
            <asp:BoundField DataField="XLXSBJPZ_JGBJJFP" HeaderText="基价复盘" />
            <asp:BoundField DataField="XLXSBJPZ_YSCPCLCBGS1" HeaderText="出厂价价格表扩充产品料价公式" />
            <asp:BoundField DataField="XLXSBJPZ_JGBMRBSX" HeaderText="价格表默认不生效" />
            <asp:BoundField DataField="XLXSBJPZ_YXFCDJLDW" HeaderText="允许非长度计量单位" />
            <asp:BoundField DataField="XLXSBJPZ_SJJLYBJCP" HeaderText="报价产品锁定时记录原报价产品" />
            <asp:BoundField DataField="XLXSBJPZ_FZCHYZZ" HeaderText="复制重置因子值" />
            <asp:BoundField DataField="XLXSBJPZ_XHJQSX" HeaderText="型号精确筛选" />
            <asp:BoundField DataField="XLXSBJPZ_GGJQSX" HeaderText="规格精确筛选" />
            <asp:BoundField DataField="XLXSBJPZ_MRGXLR" HeaderText="默认勾选录入" />
            <asp:BoundField DataField="XLXSBJPZ_XJYROLEID" HeaderText="询价员" />
            <asp:BoundField DataField="XLXSBJPZ_SJYROLEID" HeaderText="审价员" />
            <asp:BoundField DataField="XLXSBJPZ_HJYROLEID" HeaderText="核价员" />
            <asp:BoundField DataField="XLXSBJPZ_JLDWS" HeaderText="计量单位" />
            <asp:BoundField DataField="XLXSBJPZ_ZDYJLDWS" HeaderText="自定义计量单位" />
            <asp:BoundField DataField="XLXSBJPZ_XSCPML" HeaderText="显示产品目录" />
            <asp:BoundField DataField="XLXSBJPZ_CPCFXLBZ" HeaderText="不区分标准" />
            <asp:BoundField DataField="XLXSBJPZ_APPCJSXFS" HeaderText="APP查价筛选方式" />
            <asp:BoundField DataField="XLXSBJPZ_WXHYJGBID" HeaderText="微信会员价格表ID" />
            <asp:BoundField DataField="XLXSBJPZ_ZBLRGS" HeaderText="中标利润公式" />
            <asp:BoundField DataField="XLXSBJPZ_BJY" HeaderText="不校验" />
            <asp:BoundField DataField="XLXSBJPZ_KHMCXMMCCF" HeaderText="客户名称项目名称重复" />
            <asp:BoundField DataField="XLXSBJPZ_CPSLCFBL" HeaderText="产品数量重复比例" />
            <asp:BoundField DataField="XLXSBJPZ_TDTGSCLID" HeaderText="铜导体归属材料ID" />
            <asp:BoundField DataField="XLXSBJPZ_LDTGSCLID" HeaderText="铝导体归属材料ID" />
            <asp:BoundField DataField="XLXSBJPZ_FJSCGS" HeaderText="附件上传格式" />
            <asp:BoundField DataField="XLXSBJPZ_ZDRGHS" HeaderText="制定人工号S" />
            <asp:BoundField DataField="XLXSBJPZ_TBFKZ3BB" HeaderText="同步反馈至3版本" />
            <asp:BoundField DataField="XLXSBJPZ_FKSZDSCGCXM" HeaderText="反馈时自动生成工程项目" />
            <asp:BoundField DataField="XLXSBJPZ_CPFDCF" HeaderText="产品分段重复" />
            <asp:BoundField DataField="XLXSBJPZ_MXTMCBL" HeaderText="明细条目差比例" />
            <asp:BoundField DataField="XLXSBJPZ_MXFDS" HeaderText="明细分段数" />
            <asp:BoundField DataField="XLXSBJPZ_XYFDSCFBL" HeaderText="小于分段数重复比例" />
            <asp:BoundField DataField="XLXSBJPZ_DYFDSCFBL" HeaderText="大于分段数重复比例" />
            <asp:BoundField DataField="XLXSBJPZ_XZMXKXX" HeaderText="新增明细可选项" />
            <asp:BoundField DataField="XLXSBJPZ_YJTZRYLIST" HeaderText="邮件通知人员" />
            <asp:BoundField DataField="XLXSBJPZ_PLTJKXX" HeaderText="批量调价可选项" />
            <asp:BoundField DataField="XLXSBJPZ_TJBXYGHJGML" HeaderText="调价不需要更换价格目录" />
            <asp:BoundField DataField="XLXSBJPZ_ZDZD" HeaderText="自动撞单" />
            <asp:BoundField DataField="XLXSBJPZ_YCJGXGLM" HeaderText="隐藏价格相关栏目" />
            <asp:BoundField DataField="XLXSBJPZ_QYBJCPFZJS" HeaderText="启用报价产品辅助检索" />
            <asp:BoundField DataField="XLXSBJPZ_THSFTGKBXH" HeaderText="通用型号替换是否跳过可报型号" />
            <asp:BoundField DataField="XLXSBJPZ_TZBLYZID" HeaderText="调整比例因子" />
            <asp:BoundField DataField="XLXSBJPZ_KSDYZID" HeaderText="扣税点因子" />
            <asp:BoundField DataField="XLXSBJPZ_TZBLYZZLX" HeaderText="调整比例因子因子值" />
            <asp:BoundField DataField="XLXSBJPZ_KSDYZZLX" HeaderText="扣税点因子值" />
            <asp:BoundField DataField="XLXSBJPZ_WLQSTZBMIDS" HeaderText="物料缺失通知部门" />
            <asp:BoundField DataField="XLXSBJPZ_WLQSTZRGHS" HeaderText="物料缺失通知人" />
            <asp:BoundField DataField="XLXSBJPZ_JGPSTZBMIDS" HeaderText="物料缺失通知部门" />
            <asp:BoundField DataField="XLXSBJPZ_JGPSTZRGHS" HeaderText="结构派生通知人" />
            <asp:BoundField DataField="XLXSBJPZ_BQKTZZDXJ" HeaderText="不清空调整最低限价" />
            <asp:BoundField DataField="XLXSBJPZ_BQKTZBJ" HeaderText="不清空调整报价" />
            <asp:BoundField DataField="XLXSBJPZ_YXTZCZBFZR" HeaderText="优先通知尺重表负责人" />
            <asp:BoundField DataField="XLXSBJPZ_WHR" HeaderText="维护人" />
            <asp:BoundField DataField="XLXSBJPZ_WHRID" HeaderText="维护人ID" />
            <asp:BoundField DataField="XLXSBJPZ_WHSJ" HeaderText="维护时间" />
        </Columns>
    </gt:gtGridView>
</asp:Content>
<asp:Content ID="cInfo" ContentPlaceHolderID="MasterInfo" runat="server">
</asp:Content>
