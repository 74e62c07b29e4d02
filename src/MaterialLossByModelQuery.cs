/*
 * Registers three named query fields when constructed: JGBID (passed an extra false flag), XLXHID
 * and DYDJID, each with a Chinese display label.
 */
using System.Web;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.CacheEntity;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class MaterialLossByModelQuery : TBaseNamedQuery
    {
        public MaterialLossByModelQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XLXHID", "线缆型号");
            AddFieldDefs("DYDJID", "电压等级");
        }
        
    }
}
