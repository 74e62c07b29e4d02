/*
 * Maps the XLWBBJDNR table in the DBERP database to an EntityManager subclass; all its behaviour
 * comes from the base class and the TableMap settings.
 */
using System.Text;using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Entity;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDNR", Umid = 100860043, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class QuoteContentEntity : EntityManager
    {
        public QuoteContentEntity()
        {

        }
    }
}
