using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// XLXSTZYZ
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860000, IsWorkFlow = false)]
    public class QuoteEntity : EntityManager
    {
    }
}
