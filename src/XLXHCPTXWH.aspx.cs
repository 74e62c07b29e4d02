/*
 * Declares the XLXHID and XLXHFJSX filter fields for the XLXHCPTXWH query, and maps
 * ModelTypeEntity to that table in DBERP through its TableMap attribute.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;


namespace BraraRia.CableSalesQuote
{
    public class ModelTypeQueryDefs : TBaseNamedQuery
    {
        public ModelTypeQueryDefs()
        {
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHFJSX", "附件属性");
        }
    }

    [TableMap(DB = "DBERP", DbTableName = "XLXHCPTXWH", Umid = 100860167, IsWorkFlow = false, UseWhr = false)]
    public class ModelTypeEntity : EntityManager
    {
        public ModelTypeEntity()
        {
        }
    }
}
