/*
 * Declares a named query whose constructor registers eleven field definitions, each a column code
 * with a caption; only the first, CZBLX, passes an extra false argument, and the rest use the
 * two-argument form.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
    public class CableWeightTableQuery : BraraRia.N_MODEL.Page.TBaseNamedQuery
    {
        public CableWeightTableQuery()
        {
            AddFieldDefs("CZBLX", "尺重表类型", false);
            AddFieldDefs("JGCZBID", "尺重表表号");
            AddFieldDefs("JGCZBMC", "尺重表表名");
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("SYXLXHID", "线缆型号");
            AddFieldDefs("XLBZID", "标准");
            AddFieldDefs("BJCLID", "报价材料编码");
            AddFieldDefs("BJCLMC", "报价材料名称");
            AddFieldDefs("BJCL", "报价材料");
            AddFieldDefs("CLYLPSQK", "材料用量派生情况");
            AddFieldDefs("PXFS", "排序方式");
        }

    }
}
