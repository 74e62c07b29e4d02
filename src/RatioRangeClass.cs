/*
 * Maps table XLXSZBFWFL under Umid 100860000, with no SQL strings, columns or logic of its own.
 */
using System.Data.SqlClient;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSZBFWFL", Umid = 100860000, IsWorkFlow = false, UseWhr = false, IsAttach = false)]
    public class RatioRangeClass : EntityManager
    {
        public RatioRangeClass()
        {
        }
    }
}
