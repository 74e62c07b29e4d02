/*
 * Binds this EntityManager subclass to table XLXSJGBMX in database DBERP under Umid 100860001,
 * with workflow and attachments off and UseWhr on. The class adds no members.
 */
using System.Data.SqlClient;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSJGBMX" ,Umid=100860001,
	IsWorkFlow=false,
	IsAttach   = false,
	UseWhr=true,
    QuerySelSql = @" ",
    EntitySelSql = @" ",
    UpdateSql = @" ",
    InsertSql = @" ",
    DeleteSql = @" ") ]

    public class CableMappingDetail  : EntityManager
    {
        public CableMappingDetail()
        {

        }

    }


}
