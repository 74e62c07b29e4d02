/*
 * Binds UMID 100860018 to table XLXSJGB in DBERP, with attachments, workflow and UseWhr off and no
 * query SQL. It adds no members.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSJGB",
        Umid = 100860018,
        IsAttach = false,
        IsWorkFlow = false,
        UseWhr = false,
        QuerySelSql = ""
        )]
    public class PriceListSelector : EntityManager
    {
        public PriceListSelector()
        { }

    }
}
