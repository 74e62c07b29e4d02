/*
 * Maps an EntityManager subclass with no members of its own onto table XLXSTZYZ.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860000, IsWorkFlow = false)]

    public class ErpTableRecord:EntityManager

    {
        public ErpTableRecord()
        {

        }
    }

}
