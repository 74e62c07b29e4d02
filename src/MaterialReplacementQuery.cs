/*
 * Declares a named query with six fields for a material replacement: model, specification and
 * voltage level, each before and after the replacement, with its Chinese caption, all passing
 * false.
 */
using System.Data.SqlClient;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Classes;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class MaterialReplacementQuery : TBaseNamedQuery
    {
        public MaterialReplacementQuery()
            : base()
        {
            AddFieldDefs(	"THQXH", 	"替换前型号", 	false);

            AddFieldDefs(	"THQGG", 	"替换前规格", 	false);

            AddFieldDefs(	"THHXH", 	"替换后型号", 	false);

            AddFieldDefs(	"THHGG", 	"替换后规格", 	false);

            AddFieldDefs(	"THQDYDJ", 	"替换前电压等级", 	false);

            AddFieldDefs(	"THHDYDJ", 	"替换后电压等级", 	false);


        }
    }
}
