/*
 * Entity manager with no members of its own, mapped by its attribute to table XLBJPJDWZL in DBERP
 * under module 100860132, the module number the import page also sets.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.RefClass;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Holder;
using utility = BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
	[TableMapAttribute(DB="DBERP", DbTableName="XLBJPJDWZL", Umid=100860132,IsWorkFlow=false)]
	public class WeightUnitEntity : EntityManager
	{
	}
}
