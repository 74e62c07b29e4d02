/*
 * TableMap binds this EntityManager entity to table XLXSBJYLZDMX in DBERP, without workflow.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZDMX", Umid = 100860064, IsWorkFlow = false)]
	public class CableStandardRevisionEntity: EntityManager
    {

    }
}
