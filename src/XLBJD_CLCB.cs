/*
 * Maps this entity to table XLXSBJDDRZ's detail table XLXSBJDMX in DBERP, with workflow,
 * maintainer tracking and attachments all turned off.
 */
using BraraRia.N_MODEL.Page;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    //线缆销售报价单明细-处理成本真实表 XLXSBJDMX
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860010, IsWorkFlow = false, UseWhr = false, IsAttach = false)]
    public class XLBJD_CLCB : EntityManager
    {
        public XLBJD_CLCB()
        {
        }
    }
}
