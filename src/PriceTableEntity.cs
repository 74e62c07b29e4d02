/*
 * Defines a named query whose constructor registers a single field definition, JGBID, labelled
 * 调价表.
 */
using System.Web;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.WorkFlow;

using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class PriceTableEntity : TBaseNamedQuery
    {
        public PriceTableEntity()
        {
            AddFieldDefs("JGBID", "调价表", false);
        }
    }
}
