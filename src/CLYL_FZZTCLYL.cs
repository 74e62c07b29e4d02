/*
 * Query entity over table XLXSBJQD in the DBERP database that lets subscribers of its getSQL event
 * add to the query the base class builds.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using utility = BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.RefClass;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.Exception;
using BraraRia.N_MODEL.Holder;

namespace BraraRia.CableSalesQuote
{
	[EntityTypeAttribute(Db="DBERP",Table="XLXSCLQD",IsWf=false,IsWhr=false,IsAttach=false)]
	public class CLYL_FZZTCLYL : EntityObject
	{
		public delegate void getQuerySQL(SqlBuilder SQL); //定义一个委托
		public event getQuerySQL getSQL;            //这个委托变量将必须做为一个事件而定义.
		public override SqlBuilder SetQuerySql()
		{
			SqlBuilder SQL = base.SetQuerySql();
			// The event is raised with no null check, so a handler must be attached before a query
			// is built. Handlers change the base builder in place, and that same builder is
			// returned.
			getSQL(SQL);
			return SQL;
		}
	}
}
