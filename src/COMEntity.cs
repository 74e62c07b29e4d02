/*
 * Declares two named-query definitions whose constructors register field codes with display
 * captions through AddFieldDefs. The CLWLQuery page uses MaterialItemQuery as its query entity.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    public class VoltageLevelMappingQuery : TBaseNamedQuery
    {
        public VoltageLevelMappingQuery()
        {
            AddFieldDefs("WBDYDJ", "外部电压等级", false);
            AddFieldDefs("XTDYDJ", "系统电压等级", false);
        }
    }

    public class MaterialItemQuery : TBaseNamedQuery
    {
        public MaterialItemQuery()
            : base()
        {
            // Only BJCL here, and both fields of VoltageLevelMappingQuery, pass false as a third
            // argument; the other fields use the two-argument form.
            AddFieldDefs("BJCL", "报价材料", false);
            AddFieldDefs("WLID", "物料编码");
            AddFieldDefs("WLMC", "物料名称");
            AddFieldDefs("GGXH", "规格型号");
            AddFieldDefs("TH", "图号");
            AddFieldDefs("CZ", "材质");
            AddFieldDefs("PSQK", "派生情况");
        }
    }

   
}
