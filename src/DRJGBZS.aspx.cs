/*
 * Binds an otherwise empty EntityManager to table XLXSBJDMX in DBERP under unit 100860000, with
 * workflow off; all behaviour comes from the base class.
 */
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Runtime;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Attach;
using BraraRia.N_MODEL.FXGZ;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class QuoteBuiltInImportEntity : EntityManager
    {
    }
}
