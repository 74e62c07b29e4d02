/*
 * Maps table XLXSBJDMX in DBERP under module 100860000, without workflow; all behaviour is
 * inherited from EntityManager.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000,IsWorkFlow = false)]
    public class XLBJD_WGCPCLCB_DREntity : EntityManager
    {
        
    }
}
