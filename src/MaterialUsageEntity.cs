/*
 * Maps the XLXSCLQD table in DBERP, under module 100860014, to an entity that adds nothing to
 * EntityManager. The attribute sets no workflow, attachments or custom SQL.
 */
using System.Data.SqlClient;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Classes;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860014, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "", EntitySelSql = "", UpdateSql = "", InsertSql = "", DeleteSql = "")]
    public class MaterialUsageEntity : EntityManager
    {
        public MaterialUsageEntity()
            : base()
        {

        }

    }
}
