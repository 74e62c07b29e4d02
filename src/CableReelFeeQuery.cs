/*
 * Registers six named query fields with captions: XLXHID and XLGGID each with an exact-match
 * companion, plus DYDJID and XLBZID.
 */
using System.Web;


namespace BraraRia.CableSalesQuote
{
    public class CableReelFeeQuery : N_MODEL.Page.TBaseNamedQuery
    {
        public CableReelFeeQuery()
        {
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLBZID", "标准");
        }
    }
}
