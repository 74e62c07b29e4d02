/*
 * Fills blank XLBZID and DYDJID values on the XLXSBJDMX rows of one BJDID, using a chain of MERGE
 * statements built on the caller's SqlBuilder and run through the caller's TDatabase. Values come
 * from the XLXSJGBMX rows of sJGBID and from the XLXSCLQD rows whose WPID is 'ZZZZ'. When
 * txtMRBZID holds a value, a first group of merges takes only source rows whose XLBZID equals it,
 * so that value is preferred; a second group then runs without that filter. Each merge updates
 * only columns that are still blank, so a value written by an earlier statement is not overwritten
 * by a later one, and statement order decides which source wins. Rows with XH below startBJDXH are
 * left untouched.
 */
using MODEL = BraraRia.N_MODEL;
using TMIS = BraraRia.N_MISPRO;
using CONTROL = BraraRia.N_CONTROL;
using COMPRESS = BraraRia.N_COMPRESS;
using PUBLIC = BraraRia.N_PUBLIC;
using WORKFLOW = BraraRia.N_WORKFLOW;
using PUBLIC2 = BraraRia.N_PUBLIC2;

using Config = System.Configuration.ConfigurationManager;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// 描述：报价单
	/// </summary>
	public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
	{
		#region 默认版材的处理

		/// <summary>
		/// 默认版材的处理
		/// </summary>
		private void UpdateMatchedDetails(TMIS.Data.TDatabase dberp, TMIS.Data.SqlBuilder SQL, string sBJDID, int startBJDXH,string sJGBID)
		{
			#region 更新明细里面，为空的版材
			// The preferred-value group runs only when txtMRBZID is non-empty. Its value is bound
			// to :pXLBZID and narrows every source query in this block to rows with that XLBZID.
			// The unconditional merges further down contain no :pXLBZID and bind none.
			if (!string.IsNullOrEmpty(this.txtMRBZID.Value))
			{
				#region 先更新同时存在括号号跟工程号的情况
				// The one builder object is reused for every statement, so it is cleared first;
				// otherwise the new text would be appended to the previous merge.
				SQL.Clear();

				// Targets rows whose XLXHID and XLGGID are set but whose XLBZID and DYDJID are
				// both blank. It copies both values from the XLXSJGBMX row of sJGBID that has the
				// preferred XLBZID and the same XLXHID/XLGGID pair.
				SQL.Add("merge into XLXSBJDMX tar ");
				SQL.Add(" using (  ");
				SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
				SQL.Add("           from XLXSJGBMX b ");
                // The leading 1=1 lets the condition produced by GetWhereEqual for XLXSJGBMX_JGBID
                // and sJGBID, and the later clauses, all be joined with "and".
                SQL.Add("      where 1=1  and "+TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
				SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
				// Keeps only pairs that occur somewhere on this BJDID. The XH limit is not applied
				// here; it is applied in the ON clause.
				SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
				SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
				SQL.Add("        )");
				SQL.Add("       and exists (  ");
				SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
				SQL.Add("                                       (  ");
				SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID ");
				SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
				SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
				SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
				SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
				SQL.Add("        )");
				SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID   ");
				// Counts only non-null values, so the sum is 2 only for a group of exactly one row
				// with both columns filled. Example: two preferred rows (A,B,Z1,D1) and
				// (A,B,Z1,D2) give 4 and are dropped. This ensures a target row meets at most one
				// source row, because a MERGE cannot update one target row from several source
				// rows.
				SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID)) = 2  ");
				SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID  ");
				SQL.Add("                   )  ");
				SQL.Add(" ) sor ");
				SQL.Add(" on( ");
				SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
				SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
				// A single space marks an empty value here. Rows that already carry either XLBZID
				// or DYDJID are excluded, so those rows are handled by later merges.
				SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
				SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
				SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
				// Limits the update to rows at or after the starting sequence. Example: with
				// startBJDXH = 10, rows with XH 1 to 9 keep whatever values they have, even if
				// blank.
				SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
				SQL.Add(" ) ");
				SQL.Add(" when matched then update set  ");
				SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID  ");
				SQL.Add(", tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
				// Parameters are set after the text is complete. :pBJDID appears several times in
				// the statement and takes this one value everywhere.
				SQL.ParamByName("pXLBZID").Value = this.txtMRBZID.Value;
				SQL.ParamByName("pBJDID").Value = sBJDID;
				SQL.ParamByName("pSTARTXH").Value = startBJDXH;
				dberp.ExecSQL(SQL);


				// Runs the same fill from XLXSCLQD rows with WPID 'ZZZZ' and the preferred XLBZID.
				// It can only reach rows the previous merge left blank, so an XLXSJGBMX value
				// takes precedence over an XLXSCLQD value for the same pair.
				SQL.Clear();
				SQL.Add(" merge into XLXSBJDMX tag");
				SQL.Add(" using    ");
				SQL.Add(" (   ");
				SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
				SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
				SQL.Add("       and  XLXSCLQD_XLBZID = :pXLBZID  ");
				SQL.Add("       and exists (   ");
				SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID FROM XLXSCLQD b ");
				SQL.Add("                   WHERE a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
				SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and b.XLXSCLQD_XLBZID = :pXLBZID  and exists(   ");
				SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
				SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
				SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("                                   )   ");
				SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID   ");
				// Applies the same single-row rule to XLXSCLQD pairs. The inner exists only
				// requires that the pair appears on this BJDID at any XH.
				SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID)) = 2   ");
				SQL.Add("                   )   ");
				SQL.Add(" ) c   ");
				// The target alias is not used in this ON clause; the unqualified XLXSBJDMX
				// columns refer to the target rows. The blank and XH conditions match those of the
				// first merge.
				SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
				SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
				SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
				SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID )  ");
				SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
				SQL.Add(" , XLXSBJDMX_DYDJID=c.XLXSCLQD_DYDJID ");
				SQL.ParamByName("pXLBZID").Value = this.txtMRBZID.Value;
				SQL.ParamByName("pBJDID").Value = sBJDID;
				SQL.ParamByName("pSTARTXH").Value = startBJDXH;
				dberp.ExecSQL(SQL);
				#endregion

				#region 更新括号号和工艺的情况
				// Handles rows that already have a DYDJID but no XLBZID. The source row must agree
				// on XLXHID, XLGGID and DYDJID, and only XLBZID is written, so the existing DYDJID
				// is kept.
				SQL.Clear();

				SQL.Add("merge into XLXSBJDMX tar ");
				SQL.Add(" using (  ");
				SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
				SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("      where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
				SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
				SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
				SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
				SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
				SQL.Add("        )");
				SQL.Add("       and exists (  ");
				SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
				SQL.Add("                                       (  ");
				SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_DYDJID as DYDJID ");
				SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and "+ TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
				SQL.Add("        and XLXSJGBMX_XLBZID=:pXLBZID ");
				SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
				SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
				SQL.Add("        and XLXSBJDMX_DYDJID=XLXSJGBMX_DYDJID");
				SQL.Add("        )");
				SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_DYDJID   ");
				// Uses the three-column form of the single-row rule: one row with all three values
				// gives 3. Example: two preferred rows (A,B,D1) give 6 and are skipped, leaving
				// the target's XLBZID blank.
				SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_DYDJID)) = 3\t   ");
				SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.DYDJID = b.XLXSJGBMX_DYDJID  ");
				SQL.Add("                   )  ");
				SQL.Add(" ) sor ");
				SQL.Add(" on( ");
				SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
				SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
				SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
				SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
				// Requires DYDJID to be set, the opposite of the earlier merges. Rows filled by
				// those merges no longer have a blank XLBZID and are not matched again.
				SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
				SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
				SQL.Add(" ) ");
				SQL.Add(" when matched then update set  ");
				SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");
				SQL.ParamByName("pBJDID").Value = sBJDID;
				SQL.ParamByName("pSTARTXH").Value = startBJDXH;
				SQL.ParamByName("pXLBZID").Value = this.txtMRBZID.Value;
				dberp.ExecSQL(SQL);

				// This is the XLXSCLQD counterpart of the previous merge. It runs after the
				// XLXSJGBMX one and so fills only XLBZID values that are still blank.
				SQL.Clear();
				SQL.Add(" merge into XLXSBJDMX tag ");
				SQL.Add(" using    ");
				SQL.Add(" (   ");
				SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
				SQL.Add("       where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ'   ");
				SQL.Add("       and  XLXSCLQD_XLBZID = :pXLBZID  ");
				SQL.Add("       and exists (   ");
				SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID  FROM XLXSCLQD b ");
				SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
				SQL.Add("                               and a.XLXSCLQD_DYDJID = b.XLXSCLQD_DYDJID ");
				SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ'and b.XLXSCLQD_XLBZID = :pXLBZID  and exists(   ");
				SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSCLQD_DYDJID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID   ");
				SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID");
				SQL.Add("                                       and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
				SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("                                   )   ");
				SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID   ");
				SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_DYDJID)) = 3   ");
				SQL.Add("                   )   ");
				SQL.Add(" ) c   ");
				SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
				SQL.Add("  and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '  ");
				SQL.Add("       and  XLXSBJDMX_BJDID=:pBJDID ");
				SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
				SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ) ");
				SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
				SQL.ParamByName("pBJDID").Value = sBJDID;
				SQL.ParamByName("pSTARTXH").Value = startBJDXH;
				SQL.ParamByName("pXLBZID").Value = this.txtMRBZID.Value; 
				dberp.ExecSQL(SQL);
				#endregion

			}
			#endregion

			#region 更新外部版材为空的
			// From here on the source rows are not filtered by XLBZID, so uniqueness is judged
			// over all XLXSJGBMX rows of sJGBID. Example: rows (A,B,Z1,D1) and (A,B,Z2,D2) make
			// pair A,B ambiguous and it is skipped here. With Z1 as the preferred value, the block
			// above would already have filled it.
			SQL.Clear();

			SQL.Add("merge into XLXSBJDMX tar ");
			SQL.Add(" using (  ");
			SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
			SQL.Add("           from XLXSJGBMX b ");
            SQL.Add("      where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
			SQL.Add("        )");
			SQL.Add("       and exists (  ");
			SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
			SQL.Add("                                       (  ");
			SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID ");
			SQL.Add("                                               from XLXSJGBMX");
            SQL.Add("                                           where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
			SQL.Add("        )");
			SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID   ");
			SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID)) = 2  ");
			SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID  ");
			SQL.Add("                   )  ");
			SQL.Add(" ) sor ");
			SQL.Add(" on( ");
			SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
			SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
			SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
			SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add(" ) ");
			SQL.Add(" when matched then update set  ");
			SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID  ");
			SQL.Add(", tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
			// Only :pBJDID and :pSTARTXH occur in this text, so no preferred value is bound.
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			dberp.ExecSQL(SQL);

			SQL.Clear();

			// Fills DYDJID on rows that have an XLBZID but a blank DYDJID. The source row must
			// agree on XLXHID, XLGGID and XLBZID. The preferred-value block has no counterpart for
			// this case.
			SQL.Add("merge into XLXSBJDMX tar ");
			SQL.Add(" using (  ");
			SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
			SQL.Add("           from XLXSJGBMX b ");
			SQL.Add("      where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
			SQL.Add("        and XLXSBJDMX_XLBZID=b.XLXSJGBMX_XLBZID");
			SQL.Add("        )");
			SQL.Add("       and exists (  ");
			SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
			SQL.Add("                                       (  ");
			SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID ");
			SQL.Add("                                               from XLXSJGBMX");
			SQL.Add("                                           where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
			SQL.Add("        and XLXSBJDMX_XLBZID=XLXSJGBMX_XLBZID");
			SQL.Add("        )");
			SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_XLBZID   ");
			// The triple must occur once with all values present; duplicate triples in the source
			// table leave the target's DYDJID blank.
			SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_XLBZID)) = 3\t   ");
			SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.XLBZID = b.XLXSJGBMX_XLBZID  ");
			SQL.Add("                   )  ");
			SQL.Add(" ) sor ");
			SQL.Add(" on( ");
			SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
			SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
			SQL.Add(" and tar.XLXSBJDMX_XLBZID = sor.XLBZID ");
			SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add(" and tar.XLXSBJDMX_XLBZID <> ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
			SQL.Add(" and  tar.XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add(" ) ");
			SQL.Add(" when matched then update set  ");
			SQL.Add(" tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			dberp.ExecSQL(SQL);
			
			#region 更新括号号和工艺的情况
			// Fills a blank XLBZID on rows that already carry a DYDJID, from the unique XLXSJGBMX
			// row agreeing on XLXHID, XLGGID and DYDJID. Rows the preferred-value block already
			// completed no longer match.
			SQL.Clear();

			SQL.Add("merge into XLXSBJDMX tar ");
			SQL.Add(" using (  ");
			SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
			SQL.Add("           from XLXSJGBMX b ");
            SQL.Add("      where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
			SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
			SQL.Add("        )");
			SQL.Add("       and exists (  ");
			SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
			SQL.Add("                                       (  ");
			SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_DYDJID as DYDJID ");
			SQL.Add("                                               from XLXSJGBMX");
            SQL.Add("                                           where 1=1  and " + TMIS.Utility.CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
			SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where  XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
			SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
			SQL.Add("        and XLXSBJDMX_DYDJID=XLXSJGBMX_DYDJID");
			SQL.Add("        )");
			SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_DYDJID   ");
			SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_DYDJID)) = 3\t   ");
			SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.DYDJID = b.XLXSJGBMX_DYDJID  ");
			SQL.Add("                   )  ");
			SQL.Add(" ) sor ");
			SQL.Add(" on( ");
			SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
			SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
			SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
			SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
			SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  tar.XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add(" ) ");
			SQL.Add(" when matched then update set  ");
			SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			dberp.ExecSQL(SQL);
			#endregion
			
			#region 再来更新没有做过的情况
			// This fallback uses XLXSCLQD rows with WPID 'ZZZZ' and any XLBZID. It reaches only
			// rows that still have both XLBZID and DYDJID blank after all the XLXSJGBMX merges.
			SQL.Clear();
			SQL.Add(" merge into XLXSBJDMX tag");
			SQL.Add(" using    ");
			SQL.Add(" (   ");
			SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
			SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
			SQL.Add("       and exists (   ");
			SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID FROM XLXSCLQD b ");
			SQL.Add("                   WHERE a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
			SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
			SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
			SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
			SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("                                   )   ");
			SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID   ");
			SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID)) = 2   ");
			SQL.Add("                   )   ");
			SQL.Add(" ) c   ");
			SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
			SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID )  ");
			SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
			SQL.Add(" , XLXSBJDMX_DYDJID=c.XLXSCLQD_DYDJID ");
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			dberp.ExecSQL(SQL);


			// Fills DYDJID from XLXSCLQD when the row's XLBZID is set, matching on XLXHID, XLGGID
			// and XLBZID. This is the XLXSCLQD counterpart of the merge that fills DYDJID from
			// XLXSJGBMX.
			SQL.Clear();
			SQL.Add(" merge into XLXSBJDMX tag ");
			SQL.Add(" using    ");
			SQL.Add(" (   ");
			SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
			SQL.Add("       where 1 = 1  and XLXSCLQD_WPID = 'ZZZZ'  ");
			SQL.Add("       and exists (   ");
			SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID FROM XLXSCLQD b ");
			SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
			SQL.Add("                               and a.XLXSCLQD_XLBZID = b.XLXSCLQD_XLBZID");
			SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
			SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
			SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
			SQL.Add("                                       and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID");
			SQL.Add("                                        and XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("                                   )   ");
			SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID   ");
			// Example: one 'ZZZZ' row (A,B,Z1) sums to 3 and qualifies. A second (A,B,Z1) row
			// raises the sum to 6 and removes the triple from the source.
			SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_XLBZID)) = 3   ");
			SQL.Add("                   )   ");
			SQL.Add(" ) c   ");
			SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add("  and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' ' ");
			SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID )  ");
			SQL.Add(" when matched then update set XLXSBJDMX_DYDJID =c.XLXSCLQD_DYDJID ");
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			dberp.ExecSQL(SQL);


			// This statement's text selects XLXSCLQD rows with WPID 'ZZZZ' that agree on XLXHID,
			// XLGGID and DYDJID. It matches target rows with a blank XLBZID and a set DYDJID, and
			// writes only XLBZID.
			SQL.Clear();
			SQL.Add(" merge into XLXSBJDMX tag ");
			SQL.Add(" using    ");
			SQL.Add(" (   ");
			SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
			SQL.Add("       where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ'   ");
			SQL.Add("       and exists (   ");
			SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID  FROM XLXSCLQD b ");
			SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
			SQL.Add("                               and a.XLXSCLQD_DYDJID = b.XLXSCLQD_DYDJID ");
			SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
			SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSCLQD_DYDJID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID   ");
			SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID");
			SQL.Add("                                       and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
			SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("                                   )   ");
			SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID   ");
			// Keeps only triples that occur once with all three values present. A target row
			// therefore has at most one source row to take XLBZID from.
			SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_DYDJID)) = 3   ");
			SQL.Add("                   )   ");
			SQL.Add(" ) c   ");
			SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
			SQL.Add("  and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '  ");
			SQL.Add("       and  XLXSBJDMX_BJDID=:pBJDID ");
			SQL.Add("   and  XLXSBJDMX_XH>=:pSTARTXH   ");
			SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ) ");
			SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");
			SQL.ParamByName("pBJDID").Value = sBJDID;
			SQL.ParamByName("pSTARTXH").Value = startBJDXH;
			#endregion

			#endregion
		} 
		#endregion


	}
}
