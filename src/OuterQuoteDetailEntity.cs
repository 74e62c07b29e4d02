/*
 * Maps table XLWBBJDMX in DBERP, module 100860043, without workflow; all behaviour comes from
 * EntityManager.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDMX",Umid = 100860043,IsWorkFlow = false)]
    public class OuterQuoteDetailEntity : EntityManager
    {

    }
}
