/*
 * Declares a named query whose constructor registers fourteen field keys, each with a Chinese
 * display label, through AddFieldDefs inherited from TBaseNamedQuery. The registered keys cover
 * workflow state, product and material codes, plant, quote number and sort order.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Info.WriteData;
using BraraRia.N_MODEL.Info.SQLBuilder;
using BraraRia.N_MODEL.Info.FieldValue;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Acl;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Engine;
namespace BraraRia.CableSalesQuote
{
    public class CLYL_M : TBaseNamedQuery
    {
        public CLYL_M()
        {
            // Only this field passes a third argument, false. The other calls rely on a shorter
            // overload or a default for it.
            AddFieldDefs("SW", "事务", false);
            AddFieldDefs("WFAWAITER", "待处理人");
            AddFieldDefs("WPID", "流程状态");
            AddFieldDefs("JGCZBID", "结构尺重表编码");
            AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("WLID", "物料编码");
            AddFieldDefs("WLMC", "物料名称");
            AddFieldDefs("GCID", "工厂");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("DYBJDH", "调用报价单号");

        }
    }
}
