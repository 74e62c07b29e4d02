/*
 * Holds two base-class subclasses for cable quotes. QuoteFieldsQuery registers four quote fields
 * with Chinese captions. PriceIndexEntity is mapped by TableMap to table IDX in DBERP.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Extend;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW; 

namespace BraraRia.CableSalesQuote
{
    public class QuoteFieldsQuery : TBaseNamedQuery
    {
        public QuoteFieldsQuery()
        {           
            base.AddFieldDefs("BJSL", "报价数量", false);
            base.AddFieldDefs("BiaoJ", "表价", false);
            base.AddFieldDefs("BaoJ", "报价", false);
            base.AddFieldDefs("BJJE", "报价金额", false);
        }
    }

    /// <summary>
    /// Only EntitySelSql is filled, selecting a constant for IDX_ID=1; all other SQL statements are
    /// empty.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "IDX", 
              Umid = 100860100, IsWorkFlow = false, IsAttach = false,
              QuerySelSql = "",
              EntitySelSql = "select 1 from IDX where IDX_ID=1 ",
              UpdateSql = "",
              InsertSql = "",
              DeleteSql = "")]
    public class PriceIndexEntity : EntityManager
    {
        public PriceIndexEntity()
        {

        }       
    }
}
