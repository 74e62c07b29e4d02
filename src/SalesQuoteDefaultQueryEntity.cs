/*
 * Registers five named query fields through the inherited AddFieldDefs in the constructor, each
 * pairing a database-style field name with the display title shown for it.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;


namespace BraraRia.CableSalesQuote
{
    #region 查询界面 - 型号

    /// <summary>
    ///线缆价格维护--型号 查询
    /// </summary>
    public class SalesQuoteDefaultQueryEntity : TBaseNamedQuery
    {
        public SalesQuoteDefaultQueryEntity()
        {
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("XLBZID", "线缆标准");
        }

    }
    #endregion
}
