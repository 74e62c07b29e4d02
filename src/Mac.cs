/*
 * Registers this package with the host framework. A subclass of the framework's Mac sets identity
 * fields in its constructor and then declares the modules the package exposes. Each AddModuleInfo
 * call ties a numeric module ID to a display name, a kind code, and either a page file or a
 * service type. AddModulePage attaches an extra page to an ID that is already declared.
 * AddAjaxService exposes a type as a callable service under an ID. Pages refer back to these IDs;
 * for example, PaymentTermQuoteListPage sets UMID to 100860019.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPROAS.Logging;

namespace BraraRia.CableSalesQuote
{
    public class Mac : BraraRia.N_MISPRO.Mac
    {
        /// <summary>
        /// Static, so it is created once for the type and shared by all instances. Its first
        /// argument repeats the string the constructor assigns to ID, so if the package ID changes,
        /// both places need the same new value.
        /// </summary>
        internal static ILog MacLog = LogManager.GetMacLogger("N_XLXSBJ8", "ON_MAC", "2025-12-31");

        /// <summary>
        /// In this constructor, every AddModulePage and AddAjaxService call names an ID that an
        /// earlier AddModuleInfo call has already declared. Keep that order when adding entries.
        /// </summary>
        public Mac()
        {
            // ID is ClassID with the digit 8 appended, and 8 is also the value assigned to Version
            // below. The logger key in the static field uses the same ID string.
            this.ID = "N_XLXSBJ8";
            this.ClassID = "N_XLXSBJ";
            this.Name = "线缆销售报价";
            this.Protocol = "NET";
            this.OACBVersion = 4;
            this.Version = 8;
            this.DBVersion = 2;
            this.DbExtVersion = 0;
            this.Vendor = "示例软件";
            this.Comment = "标准版";

            // Every AddModuleInfo call here passes 0 as its second argument. The fourth argument
            // is a kind code: entries that name a page file use F or I, and entries that name a
            // service type use N or S.
            this.AddModuleInfo(100860062, 0, "销售报价业务配置", "F", "XSBJYWPZList.aspx");

            // Module 100860000 is the only ID here that has all three: a list page, an extra page
            // added with kind W, and a named Ajax service (XLBJDUtils) registered further down.
            this.AddModuleInfo(100860000, 0, "线缆销售报价单", "F", "XLBJDList.aspx");
            this.AddModulePage(100860000, "XLBJDInfo.aspx", "W", "XLXSBJ_BJD");

            // The extra page for module 100860061 passes the same last argument, XLXSBJ_BJD, as
            // the extra page for module 100860000, so both pages share that value.
            this.AddModuleInfo(100860061, 0, "销售员报价申请", "F", "XSYBJSQList.aspx");
            this.AddModulePage(100860061, "XSYBJSQInfo.aspx", "W", "XLXSBJ_BJD");

            this.AddModuleInfo(100860001, 0, "线缆销售报价价格表", "F", "XLJGB_JGBMXList.aspx");
            this.AddModuleInfo(100860002, 0, "线缆销售报价材料清单", "F", "CLQDList.aspx");
            this.AddModuleInfo(100860003, 0, "线缆销售报价材料行情", "F", "CLHQList.aspx");
            this.AddModuleInfo(100860004, 0, "线缆销售报价价格表调价因子", "F", "TZYZJJList.aspx");
            this.AddModuleInfo(100860005, 0, "线缆销售报价报价单调价因子", "F", "TZYZBJList.aspx");
            this.AddModuleInfo(100860006, 0, "线缆销售报价销售员", "F", "YWYList.aspx");
            this.AddModuleInfo(100860008, 0, "线缆销售报价单价差", "I", "XLBJD_BJLRInfo.aspx");
            this.AddModuleInfo(100860009, 0, "线缆销售报价价格表查询", "F", "CX_JGBMXList.aspx");
            this.AddModuleInfo(100860010, 0, "线缆销售报价单表价", "I", "XLBJD_CLCBInfo.aspx");
            // This Ajax service differs from the later service registrations. It has a non-empty
            // name, XLBJDUtils, and it is attached to an ID that already has a page module rather
            // than its own N or S entry.
            this.AddAjaxService(100860000, "XLBJDUtils", typeof(XLBJDUtils));
            this.AddModuleInfo(100860012, 0, "线缆销售报价材料", "F", "XLXSBJCLList.aspx");
            this.AddModuleInfo(100860013, 0, "线缆销售报价材料物料", "F", "CLWLList.aspx");
            this.AddModuleInfo(100860014, 0, "线缆销售报价材料用量", "F", "CLYLList.aspx");
            this.AddModulePage(100860014, "CLYLInfo.aspx", "W", "XLXSBJCLYL");
            this.AddModuleInfo(100860018, 0, "线缆销售报价价格目录", "F", "JGBMLList.aspx");
            this.AddModuleInfo(100860020, 0, "线缆销售报价结构尺重表", "F", "JGCZBMLList.aspx");
            this.AddModuleInfo(100860017, 0, "按型号规格电压等级标准调表价", "F", "CLQDYZList.aspx");
            // From here through module 100860135, every entry points to a list page whose name
            // starts with TZYZ. The IDs in this run are not in numeric order, so find an ID by
            // searching rather than by its position.
            this.AddModuleInfo(100860025, 0, "按产品用途电压等级分类导体材料调材料损耗", "F", "TZYZJJ2List.aspx");
            this.AddModuleInfo(100860059, 0, "按型号电压等级调材料损耗", "F", "TZYZJJ6List.aspx");
            this.AddModuleInfo(100860065, 0, "按报价材料调材料损耗", "F", "TZYZJJ7List.aspx");
            this.AddModuleInfo(100860026, 0, "按销售区域导体材料型号主芯截面调表价", "F", "TZYZJJ3List.aspx");
            this.AddModuleInfo(100860047, 0, "按型号电压芯线结构主芯截面范围调表价", "F", "TZYZJJ4List.aspx");
            this.AddModuleInfo(100860058, 0, "按型号电压主芯截面范围总芯数范围调表价", "F", "TZYZJJ5List.aspx");
            // UMID 100860019 is the value that PaymentTermQuoteListPage assigns. That page opens
            // TZYZBJMXInfo.aspx as its card form and TZYZBJMXQuery.aspx as its query form; both
            // sit beside the list page registered here.
            this.AddModuleInfo(100860019, 0, "按付款方式调报价", "F", "TZYZBJMXList.aspx");
            this.AddModuleInfo(100860021, 0, "按导体材料电压区间报价数量区间调报价", "F", "TZYZBJ2List.aspx");
            this.AddModuleInfo(100860022, 0, "按产品用途电压等级分类报价数量区间调报价", "F", "TZYZBJ3List.aspx");
            this.AddModuleInfo(100860028, 0, "按型号调报价", "F", "TZYZBJ4List.aspx");
            this.AddModuleInfo(100860029, 0, "按销售区域型号标准电压主芯截面范围调报价", "F", "TZYZBJ5List.aspx");
            this.AddModuleInfo(100860030, 0, "按报价数量区间调价米数/报价数量调报价", "F", "TZYZBJ6List.aspx");
            this.AddModuleInfo(100860031, 0, "按型号电压芯线结构主芯截面范围调报价", "F", "TZYZBJ7List.aspx");
            this.AddModuleInfo(100860039, 0, "按付款期限调报价", "F", "TZYZBJ8List.aspx");
            this.AddModuleInfo(100860040, 0, "按导体材料产品用途电压分类产品特性调报价", "F", "TZYZBJ9List.aspx");
            this.AddModuleInfo(100860041, 0, "按型号规格电压等级标准调报价", "F", "TZYZBJAList.aspx");
            this.AddModuleInfo(100860054, 0, "按销售单位调报价", "F", "TZYZBJBList.aspx");
            this.AddModuleInfo(100860072, 0, "按产品目录主芯截面范围产品特性调报价", "F", "TZYZBJCList.aspx");
            this.AddModuleInfo(100860085, 0, "按颜色主芯截面范围调报价", "F", "TZYZBJDList.aspx");
            this.AddModuleInfo(100860086, 0, "按型号电压主芯截面范围报价数量区间调报价", "F", "TZYZBJEList.aspx");
            this.AddModuleInfo(100860089, 0, "按电压芯线结构报价数量区间加价/报价数量", "F", "TZYZBJFList.aspx");
            this.AddModuleInfo(100860133, 0, "按电压芯线结构导体材料主芯截面报价数量", "F", "TZYZBJGList.aspx");
            this.AddModuleInfo(100860135, 0, "按型号主芯截面范围报价数量区间/报价数量", "F", "TZYZBJHList.aspx");
            this.AddModuleInfo(100860023, 0, "线缆销售报价分类", "F", "BJFLList.aspx");
            this.AddModuleInfo(100860024, 0, "线缆销售报价单料价", "I", "XLBJD_CLHQList.aspx");
            this.AddModuleInfo(100860032, 0, "线缆销售报价物料行情", "F", "WLHQList.aspx");
            this.AddModuleInfo(100860034, 0, "线缆销售报价材料成本", "F", "CLCBList.aspx");
            this.AddModuleInfo(100860036, 0, "线缆销售报价价格目录配置", "F", "JGBPZList.aspx");
            this.AddModuleInfo(100860037, 0, "线缆型号销售价格表查询", "F", "CXJGB_XLXHList.aspx");
            this.AddModuleInfo(100860038, 0, "报价单型号加点对照表", "F", "XHJDDZBList.aspx");
            this.AddModuleInfo(100860042, 0, "报价单对比分析", "F", "XLBJDDBList.aspx");
            this.AddModuleInfo(100860043, 0, "外部线缆产品导入", "F", "XLBJD_WBBJDDRList.aspx");
            this.AddModuleInfo(100860044, 0, "成本追溯", "I", "XLBJD_CBZSList.aspx");
            this.AddModuleInfo(100860045, 0, "产品物料材料用量汇总", "F", "CPWLCLLYHZList.aspx");
            this.AddModuleInfo(100860046, 0, "线缆销售报价反馈", "F", "CXBJDList.aspx");
            this.AddModuleInfo(100860053, 0, "按外部报价单图片导入", "I", "XLBJD_WBPICDRList.aspx");
            this.AddModuleInfo(100860057, 0, "报价产品材料重量详情", "I", "XLBJD_CLZLList.aspx");
            this.AddModuleInfo(100860063, 0, "线缆销售报价单统计", "F", "BJDTJList.aspx");
            this.AddModuleInfo(100860064, 0, "材料用量制定申请", "F", "CLYLZDSQList.aspx");
            this.AddModulePage(100860064, "CLYLZDSQInfo.aspx", "W", "XLXSBJYLZD");
            this.AddModuleInfo(100860068, 0, "撞单分析", "F", "ZDFXList.aspx");

            // Service modules are registered in pairs. First comes an AddModuleInfo entry that
            // carries the service type instead of a page file. Then comes an AddAjaxService call
            // with the same ID, the same type and an empty name. A new service needs both calls to
            // get a module entry and a service registration under its ID.
            this.AddModuleInfo(100860027, 0, "销售报价价格表查询安卓手机服务", "N", typeof(XSBJCXService));
            this.AddAjaxService(100860027, "", typeof(XSBJCXService));
            this.AddModuleInfo(100860033, 0, "销售报价价格表查询安卓手机服务", "N", typeof(XSBJBJService));
            this.AddAjaxService(100860033, "", typeof(XSBJBJService));
            this.AddModuleInfo(100860060, 0, "销售员报价审批服务", "N", typeof(XSYBJSPService));
            this.AddAjaxService(100860060, "", typeof(XSYBJSPService));
            this.AddModuleInfo(100860083, 0, "销售员报价申请附加信息服务", "N", typeof(QuoteAttachmentService));
            this.AddAjaxService(100860083, "", typeof(QuoteAttachmentService));
            this.AddModuleInfo(100860069, 0, "线缆销售报价查询", "F", "XLXSBJCXList.aspx");
            this.AddModuleInfo(100860070, 0, "日报价流程处置查询", "F", "CX_RBJLCCZList.aspx");
            this.AddModuleInfo(100860071, 0, "线缆销售报价单运费", "F", "BJYFList.aspx");
            this.AddModuleInfo(100860080, 0, "线缆销售报价单盘费", "F", "BJPF_FDList.aspx");
            this.AddModuleInfo(100860084, 0, "按运距运重运距运件调运费", "I", "BJYF_YZYJList.aspx");
            this.AddModuleInfo(100860073, 0, "按线缆物料导入", "I", "XLBJD_WBXLWLDRList.aspx");
            // Kind S is used by exactly four types in this constructor: XSDDSCBJDService,
            // XSHTSCBJDService, XSHTKHJGJSService and XSJGBTJService. Every other type
            // registration here, including this one, uses N.
            this.AddModuleInfo(100860074, 0, "材料用量制定申请服务", "N", typeof(CLYLZDSQService));
            this.AddAjaxService(100860074, "", typeof(CLYLZDSQService));
            this.AddModuleInfo(100860076, 0, "销售订单生成报价单服务", "S", typeof(XSDDSCBJDService));
            this.AddAjaxService(100860076, "", typeof(XSDDSCBJDService));
            this.AddModuleInfo(100860087, 0, "销售合同生成报价单服务", "S", typeof(XSHTSCBJDService));
            this.AddAjaxService(100860087, "", typeof(XSHTSCBJDService));
            this.AddModuleInfo(100860088, 0, "销售合同考核价计算服务", "S", typeof(XSHTKHJGJSService));
            this.AddAjaxService(100860088, "", typeof(XSHTKHJGJSService));
            this.AddModuleInfo(100860077, 0, "价格表调价服务", "S", typeof(XSJGBTJService));
            this.AddAjaxService(100860077, "", typeof(XSJGBTJService));
            this.AddModuleInfo(100860082, 0, "线缆销售报价附加信息", "F", "XSYBJSQFJXXList.aspx");
            this.AddModuleInfo(100860091, 0, "线缆销售价格表比对", "I", "XLXSJGBBDList.aspx");
            this.AddModuleInfo(100860096, 0, "按材料重量每吨加价调表价", "F", "TZYZJJ8List.aspx");
            this.AddModuleInfo(100860097, 0, "报价产品修订", "F", "BJCPXDList.aspx");
            this.AddModuleInfo(100860098, 0, "线缆销售价格表查询(H5)", "I", "H5XLXSJBGSX.aspx");
            this.AddModuleInfo(100860099, 0, "线缆销售价格表查价单", "F", "WXXLCJDList.aspx");
            this.AddModuleInfo(100860100, 0, "按型号导航报价", "F", "XHDHBJInfo.aspx");

            this.AddModuleInfo(100860122, 0, "报价产品工艺工序", "I", "BJCPFZGXList.aspx");
            this.AddModuleInfo(100860124, 0, "按包装长度包装方式调盘费", "I", "BJCPBZFSCDList.aspx");
            this.AddModuleInfo(100860125, 0, "按复制内容导入报价产品", "I", "XLXSBJ_AFZNRDR.aspx");
            this.AddModuleInfo(100860130, 0, "调价因子加点扩充表", "F", "TJYZJDKCYZList.aspx");
            this.AddModuleInfo(100860132, 0, "报价产品盘具单位重量", "F", "BJCPPJDWZLList.aspx");
            this.AddModuleInfo(100860134, 0, "线缆销售报价反馈统计", "F", "XLXSBJFKTJList.aspx");
            this.AddModuleInfo(100860140, 0, "线缆报价深度解析导入", "I", "BJCPJXDR.aspx");

            this.AddModuleInfo(100860149, 0, "按工艺分类导体类型电压等级主芯截面范围调", "F", "TZYZBJIList.aspx");
            this.AddModuleInfo(100860150, 0, "按线缆特征类型特征调报价", "F", "TZYZBJJList.aspx");
            this.AddModuleInfo(100860152, 0, "按导体类型电压等级/材料重量调报价", "F", "TZYZBJKList.aspx");
            this.AddModuleInfo(100860154, 0, "投标数据快速录入", "I", "TBBJKSLR.aspx");
            this.AddModuleInfo(100860156, 0, "批量调价", "I", "BJDPLTJ.aspx");

            // FWMSMService follows the same paired pattern: a module entry of kind N, then an Ajax
            // service with an empty name under the same ID.
            this.AddModuleInfo(100860158, 0, "防伪码验证服务", "N", typeof(FWMSMService));
            this.AddAjaxService(100860158, "", typeof(FWMSMService));

            this.AddModuleInfo(100860160, 0, "按型号规格电压芯线结构主芯截面范围调表价", "F", "TZYZJJ9List.aspx");
            this.AddModuleInfo(100860161, 0, "材料成本查询", "F", "CLCBCX.aspx");
            this.AddModuleInfo(100860162, 0, "按产品外径报价数量区间调盘费", "F", "TZYZBJ_ACPWJBJSLTPFList.aspx");
            this.AddModuleInfo(100860164, 0, "按产品目录规格调表价", "F", "TZYZJJAList.aspx");
            this.AddModuleInfo(100860165, 0, "按主芯截面范围调表价", "F", "TZYZJJBList.aspx");
            this.AddModuleInfo(100860166, 0, "按产品特性调表价", "F", "TZYZJJCList.aspx");

            // 100860167 is the highest ID registered in this constructor, so any new ID above it
            // cannot collide with an entry shown here.
            this.AddModuleInfo(100860167, 0, "线缆型号附加属性维护", "F", "XLXHCPTXWHList.aspx");
        }

    }

}
