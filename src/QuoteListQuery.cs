/*
 * Defines a named query with a single field definition, JGBID, captioned 调价表; TBaseNamedQuery
 * decides what the false argument means.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;



using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
    public class QuoteListQuery : TBaseNamedQuery
    {

        public QuoteListQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
        }

    }
}
