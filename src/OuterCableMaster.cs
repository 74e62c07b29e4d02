/*
 * Maps the entity class to the WXXLCJD table in DBERP, with maintainer columns enabled.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MODEL.Page;
    using System.Runtime.CompilerServices;

    [TableMap(DB="DBERP", DbTableName="WXXLCJD", Umid=100860036, IsWorkFlow=false, UseWhr=true)]
    public class OuterCableMaster : EntityManager
    {
    }
}
