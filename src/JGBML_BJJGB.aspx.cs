/*
 * An entity with no members of its own, mapped by TableMap to table XLXSJGB in DBERP under module
 * 100860018, with IsWorkFlow, IsAttach and UseWhr off.
 */
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGB", Umid = 100860018, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class JGBML_BJJGB : EntityManager
    {
    }
}
