/*
 * Declares the search fields for maintaining quote replacements: before and after values for
 * model, specification and voltage grade, plus a remark.
 */
using System.Data.SqlClient;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 网报报价单替换维护查询
    /// </summary>
    public class ReplacementQuery : TBaseNamedQuery
    {
        public ReplacementQuery()
        {
            // All seven fields pass false as the third argument.
            AddFieldDefs("THQXH", "替换前型号", false);
            AddFieldDefs("THHXH", "替换后型号", false);
            AddFieldDefs("THQGG", "替换前规格", false);
            AddFieldDefs("THHGG", "替换后规格", false);
            AddFieldDefs("THQDYDJ", "替换前电压等级", false);
            AddFieldDefs("THHDYDJ", "替换后电压等级", false);
            AddFieldDefs("THBZ", "备注", false);
        }
    }
}
