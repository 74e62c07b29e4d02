/*
 * Binds an empty EntityManager subclass, through TableMap, to table XLXSBJZDBJYXX in DBERP with
 * workflow, attachment and UseWhr turned off.
 */
using BraraRia.N_MODEL.Page;


namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJZDBJYXX", Umid = 100860062, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteBusinessEntity : EntityManager
    {
        #region 构造函数
        public QuoteBusinessEntity()
        {

        }
        #endregion
    }

}
