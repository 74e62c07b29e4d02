/*
 * Registers the search-condition fields of a batch quote query. The constructor calls AddFieldDefs
 * once for each key, with its display title. This gives range filters as start/end pairs (main
 * core cross-section, quote quantity, quote amount, unit price) plus single-value filters such as
 * structure, quote ID, usage, package number and spec.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public class BatchQueryEntity : TBaseNamedQuery
    {
        public BatchQueryEntity()
        {
            AddFieldDefs("XLJGID", "芯线结构");
            AddFieldDefs("ZJMS", "主芯截面范围始");
            AddFieldDefs("ZJMZ", "主芯截面范围止");
            AddFieldDefs("BJSLS", "报价数量始");
            AddFieldDefs("BJSLZ", "报价数量止");
            AddFieldDefs("BJJES", "报价金额始");
            AddFieldDefs("BJJEZ", "报价金额止");
            AddFieldDefs("BJDID", "报价单ID");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("BH", "包号");

            // A flag field that limits results to rows where the difference between the limit
            // price and the quoted price is negative.
            AddFieldDefs("XJBJCEWF", "仅显示限价与报价差额为负");
            AddFieldDefs("JMBGS", "截面比公式");
            AddFieldDefs("XLGGID", "规格");

            AddFieldDefs("DJS", "单价始");
            AddFieldDefs("DJZ", "单价止");
            AddFieldDefs("XTBJCP", "相同报价产品");

         
        }

    }
}
