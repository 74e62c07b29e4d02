/*
 * Maps this entity to table XLXSTZYZ in database DBERP through TableMap, with no workflow; all its
 * behaviour comes from EntityManager.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    //线缆销售报价单验证原始表 XLXSTZYZ
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860000, IsWorkFlow = false)]
    public class CableQuoteAdjustmentEntity : EntityManager
    {
        public CableQuoteAdjustmentEntity()
        {
        }
    }
}
