/*
 * Declares five filter fields of a named query as code/label pairs; only JGBID passes false as a
 * third argument.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class MaterialUsageFactorQuery : TBaseNamedQuery
    {
        public MaterialUsageFactorQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
            AddFieldDefs("XLXH", "线缆型号");
            AddFieldDefs("YZZYSZ", "因子值已设置");
            AddFieldDefs("YZZWSZ", "因子值未设置");
        }
    }
}
