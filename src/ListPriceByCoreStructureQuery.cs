/*
 * Registers thirteen filter fields, each a code plus a display caption, with the TBaseNamedQuery
 * base. They cover the price adjustment table, product catalogue, model with an exact-match
 * switch, specification, voltage level, core structure, four main-core cross-section bounds, a
 * material-list option and a usage order number.
 */
using System.Web;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.ADO;

using BraraRia.N_MODEL.Page;
using System.Data.Common;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class ListPriceByCoreStructureQuery : TBaseNamedQuery
    {
        #region 构造函数

        public ListPriceByCoreStructureQuery()
        {
            #region AddFieldDefs

            // Only this field passes false as the third argument; the others take the base's
            // default.
            AddFieldDefs("JGBID", "调价表", false);

            AddFieldDefs("CPMLID", "产品目录");

            AddFieldDefs("XLXHID", "型号");

            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");

            AddFieldDefs("XLGGID", "规格");

            AddFieldDefs("DYDJID", "电压等级");

            AddFieldDefs("XLJGID", "芯线结构");

            // These four fields give >= and <= bounds for both the start and the end of the
            // main-core cross-section, as their captions show.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");

            AddFieldDefs("ZXJMSXY", "主芯截面始<=");

            AddFieldDefs("ZXJMZDY", "主芯截面止>=");

            AddFieldDefs("ZXJMZXY", "主芯截面止<=");

            AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置型号+电压");

            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
            #endregion;
        }
        #endregion;
    }
}
