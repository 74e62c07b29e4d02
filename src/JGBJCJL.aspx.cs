/*
 * Defines the filter fields of a quote query as a TBaseNamedQuery subclass. Its constructor
 * registers each field with one AddFieldDefs call that pairs a field key with its Chinese display
 * title. Every registration happens in the constructor, so each new QuotePriceQuery starts with
 * the same fixed set of fields and needs no further setup.
 */
namespace BraraRia.CableSalesQuote
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using N_MODEL.Page;
    using N_MISPRO;
    using N_MISPRO.Utility;
    using N_MODEL.WorkFlow;
    using N_CONTROL;
    using N_CONTROL.Grid;
    using N_PUBLIC.Json;
    using N_MISPRO.Data;

    public class QuotePriceQuery : TBaseNamedQuery
    {
        public QuotePriceQuery()
        {
            // The workflow fields (transaction, pending handler, flow state) are the only ones
            // passed a third argument of false; every other field uses the two-argument form.
            AddFieldDefs("SW", "事务", false);
            AddFieldDefs("WFAWAITER", "待处理人", false);
            AddFieldDefs("STATE", "流程状态", false);

            AddFieldDefs("XHDW", "销售单位");
            AddFieldDefs("XSBM", "销售部门");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("XM", "项目");
            // Range filters come as pairs whose keys end in S for the start and Z for the end,
            // matching 始 and 止 in their titles, as with quote date here and quote total amount
            // just below.
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("SQR", "申请人");
            AddFieldDefs("BJFLID", "报价分类");
            AddFieldDefs("BJZJES", "报价总金额始");
            AddFieldDefs("BJZJEZ", "报价总金额止");
            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("BJBZ", "报价备注");
            AddFieldDefs("SQRGH", "申请人");
            AddFieldDefs("FKRQS", "反馈日期始");
            AddFieldDefs("FKRQZ", "反馈日期止");
            AddFieldDefs("FKJG", "反馈结果");
            AddFieldDefs("ZDFXYQR", "撞单分析已确认");
            AddFieldDefs("JCFZCS", "仅查复制产生");

            // These add customer order number, a maintenance time range given as a start and end
            // pair, and main material plan status.
            AddFieldDefs("KHDH", "客户单号");
            AddFieldDefs("WHSJS", "维护时间始");
            AddFieldDefs("WHSJZ", "维护时间止");
            AddFieldDefs("ZCJHSCQK", "主材计划生成情况");

            AddFieldDefs("KZSZ01", "扩展数值01");
            AddFieldDefs("KZSZ02", "扩展数值02");
            AddFieldDefs("KZSZ03", "扩展数值03");
            AddFieldDefs("KZSZ04", "扩展数值04");
            AddFieldDefs("KZSZ05", "扩展数值05");

            // This set and the next each hold ten character extension fields and share the titles
            // 扩展字符01 to 10, so only the trailing 1 or 2 in the key tells the two sets apart.
            AddFieldDefs("KZZF011", "扩展字符01");
            AddFieldDefs("KZZF021", "扩展字符02");
            AddFieldDefs("KZZF031", "扩展字符03");
            AddFieldDefs("KZZF041", "扩展字符04");
            AddFieldDefs("KZZF051", "扩展字符05");
            AddFieldDefs("KZZF061", "扩展字符06");
            AddFieldDefs("KZZF071", "扩展字符07");
            AddFieldDefs("KZZF081", "扩展字符08");
            AddFieldDefs("KZZF091", "扩展字符09");
            AddFieldDefs("KZZF101", "扩展字符10");

            AddFieldDefs("KZZF012", "扩展字符01");
            AddFieldDefs("KZZF022", "扩展字符02");
            AddFieldDefs("KZZF032", "扩展字符03");
            AddFieldDefs("KZZF042", "扩展字符04");
            AddFieldDefs("KZZF052", "扩展字符05");
            AddFieldDefs("KZZF062", "扩展字符06");
            AddFieldDefs("KZZF072", "扩展字符07");
            AddFieldDefs("KZZF082", "扩展字符08");
            AddFieldDefs("KZZF092", "扩展字符09");
            AddFieldDefs("KZZF102", "扩展字符10");

            // Each of the five extension dates is registered as a start and end pair, which gives
            // ten keys.
            AddFieldDefs("KZRQ01S", "扩展日期01始");
            AddFieldDefs("KZRQ01Z", "扩展日期01止");
            AddFieldDefs("KZRQ02S", "扩展日期02始");
            AddFieldDefs("KZRQ02Z", "扩展日期02止");
            AddFieldDefs("KZRQ03S", "扩展日期03始");
            AddFieldDefs("KZRQ03Z", "扩展日期03止");
            AddFieldDefs("KZRQ04S", "扩展日期04始");
            AddFieldDefs("KZRQ04Z", "扩展日期04止");
            AddFieldDefs("KZRQ05S", "扩展日期05始");
            AddFieldDefs("KZRQ05Z", "扩展日期05止");

            AddFieldDefs("KZWB01", "扩展文本01");
            AddFieldDefs("KZWB02", "扩展文本02");
            AddFieldDefs("KZWB03", "扩展文本03");
            AddFieldDefs("KZWB04", "扩展文本04");
            AddFieldDefs("KZWB05", "扩展文本05");
        }
    }
}
