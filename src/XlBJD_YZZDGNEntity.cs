/*
 * Maps two DBERP quote tables to entities with empty constructors, so their behavior comes from
 * EntityManager and their TableMap settings, which share one Umid.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZ0", Umid = 100860000, IsWorkFlow = false, UseWhr = false)]
    public class SalesQuoteSecondaryEntity : EntityManager
	{
		public SalesQuoteSecondaryEntity()		    
        {
			
		}
		
	}
    
    /// <summary>
    /// Unlike the entity above, this mapping also sets IsAttach to false.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = "")]
    public class XLBJD_JGMLXZEntity : EntityManager
    {
        public XLBJD_JGMLXZEntity()
        {
        }
    }
}
