/*
 * Maps the entity class to the WXXLCJDMX table in the DBERP database, with no maintainer columns.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MODEL.Page;
    using System.Runtime.CompilerServices;

    [TableMap(DB="DBERP", DbTableName="WXXLCJDMX", Umid=100860036, IsWorkFlow=false, UseWhr=false)]
    public class OuterCableDetail : EntityManager
    {
    }
}
