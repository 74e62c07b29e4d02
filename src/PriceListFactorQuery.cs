/*
 * Declares a named query type whose only setup is registering one field definition when
 * constructed.
 */
using BraraRia.N_MODEL.Util;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC2;
namespace BraraRia.CableSalesQuote
{
    public class PriceListFactorQuery : TBaseNamedQuery
    {

        public PriceListFactorQuery()
        {
            // The single field JGBID, paired with the text 调价表, is registered via the inherited
            // AddFieldDefs.
            AddFieldDefs("JGBID", "调价表", false);


        }
      


      
    }
}
