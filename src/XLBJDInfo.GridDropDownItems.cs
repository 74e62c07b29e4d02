/*
 * Fills the option lists of the detail grid's dropdown columns, with one branch for each column
 * name that can arrive in e.EventFieldName. Before any branch runs, the handler does three things:
 * it loads the category record, fills the master form's derived fields if they are still empty,
 * and re-initialises the grid from those fields. The standard and voltage-grade branches first
 * query one of two source tables, XLXSCLQD or XLXSJGBMX, and switch to the other table when the
 * first gives no matching rows. They then mark each option by two tests: whether it matched the
 * row's type and spec, and whether it pairs with the value already chosen in the sibling column.
 * The XLYSID branch lists the XLYSB table, and the JLDW branch merges a configured unit list with
 * the units recorded under the selected JGBID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Runs for every dropdown request from grdXLBJDMX. The prelude above the branches runs
        /// each time, even for the XLYSID and JLDW columns, which don't read the row values it
        /// prepares. Each branch tests e.EventFieldName on its own, so only the branch for the
        /// requested column adds items.
        /// </summary>
        protected void grdXLBJDMX_GetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {


            // Category record for the selected category. Its BJCPFZJS flag later decides which
            // source table is queried first, and two of its fields seed the master form below.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(e.MasterDataSet["cbxBJFLID"].Trim());

            // Hidden-column list for the category, built from the three Y/N flags. It is passed on
            // to InitGrid as its last argument.
            string sHBRBJJS = XLBJDUtils.GetHidJSLMList(e.MasterDataSet["cbxBJFLID"].Trim(),IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));

            // The derived master fields are loaded only while txtBJDYZ is empty; once it holds a
            // non-empty value, later requests keep the stored values instead of reloading them.
            // The dictionary indexer throws KeyNotFoundException if the result of GetBJDYZ lacks
            // any key read here.
            if (e.MasterDataSet["txtBJDYZ"].Trim().Equals(""))
            {
                Dictionary<string, string> bjdyz = XLBJDUtils.GetBJDYZ(e.MasterDataSet["cbxBJFLID"].Trim());

                e.MasterDataSet["txtBJDYZ"] = bjdyz["BJDYZ"];
                e.MasterDataSet["txtTJYSList"] = bjdyz["TJYSList"];

                e.MasterDataSet["txtYZWPIDList"] = bjdyz["YZWPIDList"];
                e.MasterDataSet["txtReadOnlyYZ"] = bjdyz["ReadOnlyYZ"];
                e.MasterDataSet["txtZDWPIDList"] = bjdyz["ZDWPIDList"];

                e.MasterDataSet["txtPFYZID"] = bjdyz["PFYZ"];
                e.MasterDataSet["txtBZPFYZID"] = bjdyz["BZPFYZ"];

                e.MasterDataSet["txtBTYZ"] = bjdyz["BTYZ"];
                e.MasterDataSet["txtXSJEYZ"] = bjdyz["XSJEYZ"];

                // These two fields come from the category record, not from the dictionary.
                e.MasterDataSet["txtTZJGBBJ"] = bjflxx.XLXSBJFL_TZJGBBJ;
                e.MasterDataSet["txtTZBJDHQLJ"] = bjflxx.XLXSBJFL_TZBJDHQLJ;
            }

            // The grid is rebuilt on every request from the master values, whether they were just
            // loaded above or kept from an earlier request.
            InitGrid(e.MasterDataSet["cbxBJFLID"].Trim(), DecimalPlaces, e.MasterDataSet["txtBJDYZ"].Trim(),
                 e.MasterDataSet["txtYZWPIDList"].Trim(), e.MasterDataSet["txtTZJGBBJ"].Trim(),
                 e.MasterDataSet["txtTZBJDHQLJ"].Trim(), e.MasterDataSet["txtReadOnlyYZ"].Trim(),
                 e.MasterDataSet["txtZDWPIDList"].Trim(), e.MasterDataSet["txtPFYZID"].Trim(),sHBRBJJS);
				
			

            // Current row's type and spec ids. The standard and voltage-grade branches run their
            // filtered queries only when both are non-empty; otherwise they list every entry
            // unranked.
            string xxh = e.RowData["XLXSBJDMX_XLXHID"].ToString().Trim();
            string xlgg = e.RowData["XLXSBJDMX_XLGGID"].ToString().Trim();
			
			// Keeps only the text before the first '|'. A stored 'B01|name' gives 'B01', and a
			// bare id comes back unchanged. The voltage grade below is read the same way.
			string bzdypfid = e.RowData["XLXSBJDMX_XLBZID"].ToString().Trim();
            bzdypfid = bzdypfid.Split('|')[0].Trim();
			
            string dydj = e.RowData["XLXSBJDMX_DYDJID"].ToString().Trim()!=null? e.RowData["XLXSBJDMX_DYDJID"].ToString().Trim().Split('|')[0].Trim():null;

            // Id derived from the quote date. When it is non-empty, it is appended to the JGBID
            // list used by the XLXSJGBMX queries.
            string hobj = XLBJDUtils.GetJGFID(e.MasterDataSet["datBJRQ"].Trim());
            string bjid = e.MasterDataSet["txtBJDID"].Trim();


            // iFlag records which source table produced dataSet: 1 for XLXSCLQD, 2 for XLXSJGBMX.
            // Later it is set to 3 when a matched option lies outside BJDList. BJDList holds the
            // ids paired with the sibling column's value, and the JLDW branch reuses it as its
            // unit list.
            int iFlag = 0;
            List < string > BJDList = new List<string>();
            BJDList.Clear();

            // Standard column: options come from XLBZ, ranked so that standards matching the row's
            // type and spec come first.
            if (e.EventFieldName == "XLXSBJDMX_XLBZID")
            {

                DataSet dataSet = new DataSet();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder db_sql = new SqlBuilder(db);

                // Configuration option read by code and key. When it is empty, the GCLIST filter
                // below is skipped and sBZID stays empty.
                string bjsj = GetOption(100860000, "BJU044");
                string sBZID = string.Empty;
                // Builds sBZID, an extra SQL condition. It keeps only standards whose GCLIST is
                // empty or lists the option value, plus every standard with DZSC='Y'.
                if (!bjsj.Equals("") && !xxh.Equals("") && !xlgg.Equals(""))
                {
                    List<String> bzList = new List<string>();
                    db_sql.Clear();
                    db_sql.Add("select distinct ");
                    db_sql.Add("XLXSCLQD_XLBZID,XLGYFL_GCLIST from XLXSCLQD ");
                    db_sql.Add("left join XLJGCZBML on XLXSCLQD_JGCZBID=XLJGCZBML_JGCZBID ");
                    db_sql.Add("left join XLGYFL on XLGYFL_GYFLBM=XLJGCZBML_GYFLBM ");
                    db_sql.Add("where XLXSCLQD_WPID='ZZZZ' and ");
                    db_sql.Add("XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID ");

                    db_sql.ParamByName("pXLXHID").Value = xxh;
                    db_sql.ParamByName("pXLGGID").Value = xlgg;
                    DataSet bzDataSet = db.OpenDataSet(db_sql);
                    for (int i = 0; i < bzDataSet.Tables[0].Rows.Count; i++)
                    {
                        string bzid = bzDataSet.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim();
                        string gclist = bzDataSet.Tables[0].Rows[i]["XLGYFL_GCLIST"].ToString().Trim();
                        // Wrapping both sides in commas matches whole entries only. With GCLIST
                        // "A1,B2" and option "B", the text ",A1,B2," does not contain ",B,", so
                        // that standard is skipped; option "B2" would match.
                        if (gclist.Equals("") || ("," + gclist + ",").Contains("," + bjsj + ","))
                        {
                            // bzList drops duplicate ids. The query is distinct on the id and
                            // GCLIST pair, so one id can come back once for each list.
                            if (!bzList.Contains(bzid))
                            {
                                bzList.Add(bzid);
                                // Single quotes inside an id are doubled, so each id stays one SQL
                                // string literal in the IN list.
                                if (sBZID.Equals("")) sBZID += string.Format("'{0}'", bzid.Replace("'", "''"));
                                else sBZID += string.Format(",'{0}'", bzid.Replace("'", "''"));
                            }
                        }
                    }
                    // For ids x and y the condition becomes " and (XLBZ_DZSC='Y' or XLBZ_XLBZID in
                    // ('x','y'))". If no id passed the GCLIST test, no condition is added and all
                    // standards stay eligible.
                    if (!sBZID.Equals("")) sBZID = " and (XLBZ_DZSC='Y' or XLBZ_XLBZID in (" + sBZID + "))";
                }



                // The same builder is reused for the next query, so the text of the GCLIST lookup
                // must be cleared first.
                db_sql.Clear();

                // Without both type and spec there is nothing to match against, so the else branch
                // lists all standards unranked.
                if (!xxh.Equals("") && !xlgg.Equals(""))
				{

                    string jgc = "";

						// Builds the JGBID list for the XLXSJGBMX queries: the selected id
						// followed by the extra ids. TrimEnd removes the trailing comma left when
						// txtJGCIDS is empty, so "J1" and "" give "J1", while "J1" and "J2,J3"
						// give "J1,J2,J3".
						jgc = e.MasterDataSet["cbxJGBID"].Trim() + "," + e.MasterDataSet["txtJGCIDS"].Trim();
						
						jgc=jgc.TrimEnd(',');

					// The date-derived id is added after a comma, or used alone when the list is
					// empty; for example, "J1" plus "H9" gives "J1,H9".
					if(!hobj.Equals(""))
					{
						if(!jgc.Equals(""))
						{
							jgc=jgc+ "," + hobj ;
						}
						else
						{
							jgc= hobj ;
						}
					}                   
                    

                    // The category flag picks the first source. "1" starts with XLXSCLQD rows
                    // (iFlag 1); any other value starts with XLXSJGBMX rows filtered by the JGBID
                    // list (iFlag 2).
                    if (bjflxx.XLXSBJFL_BJCPFZJS.Equals("1"))
                    {
                        iFlag = 1;
                        db_sql.Clear();
                        // The first union part returns standards found in the source for this type
                        // and spec, tagged PX 0; the second returns every other standard, tagged
                        // PX 1. Sorting by PX first puts all matched standards ahead of the rest.
                        // In the matched part, every DZSC='Y' standard takes the largest XLBZ_PX
                        // among DZSC='Y' rows, so those standards sort together at that position.
                        db_sql.Add(" select  a.XLXSCLQD_XLBZID,a.XLBZ_XLBZLXMC,a.PX from ");
                        db_sql.Add("   ( ");
                        db_sql.Add("       SELECT DISTINCT XLXSCLQD_XLBZID,XLBZ_XLBZLXMC, ");
                        db_sql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        db_sql.Add("       0 as PX FROM XLXSCLQD");
                        db_sql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                        db_sql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
                        db_sql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' " + sBZID);
                        // Ids of ten or more characters appear only when linked to this quote
                        // through XLXSBJYLZD and its detail table; shorter ids need no such link.
                        // The unmatched part keeps only ids shorter than ten characters.
                        db_sql.Add("       and (len(XLBZ_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                        db_sql.Add("       where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLBZ_XLBZID))");
                        db_sql.Add("   UNION ALL ");
                        db_sql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX,1 as PX ");
                        db_sql.Add("        FROM XLBZ");
                        db_sql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                        db_sql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                        db_sql.Add("   ) ");
                        db_sql.Add("       and len(XLBZ_XLBZID) <10 " + sBZID);
                        db_sql.Add("   ) a ");
                        db_sql.Add("   order by PX,a.XLBZ_PX,a.XLXSCLQD_XLBZID ");


                        db_sql.ParamByName("pXLXHID").Value = xxh;
                        // Spec ids are matched against XLXSBJXLGGTHB_XLGGIDCH with every '*'
                        // replaced by '×', so a spec stored as "3*95" is looked up as "3×95".
                        db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                        db_sql.ParamByName("pBJDID").Value = bjid;

                        dataSet = db.OpenDataSet(db_sql);

                        // Rows are ordered by PX, so a first row tagged PX 1 means the source
                        // matched no standard at all; only then is the other source queried
                        // instead. An empty result keeps this dataSet and iFlag.
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            // Column 2 is the PX tag, read as text and compared with "1".
                            if (dataSet.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iFlag = 2;
                                db_sql.Clear();
                                // Same two-part query against XLXSJGBMX, restricted to the JGBID
                                // list. XLXSBJXLGGTHB gets its own alias in the outer join and in
                                // the NOT EXISTS subquery.
                                db_sql.Add(" select  a.XLXSJGBMX_XLBZID,a.XLBZ_XLBZLXMC,a.PX from   ");
                                db_sql.Add("   ( ");
                                db_sql.Add("       SELECT DISTINCT XLXSJGBMX_XLBZID,XLBZ_XLBZLXMC, ");
                                db_sql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                db_sql.Add("       0 as PX FROM XLXSJGBMX ");
                                db_sql.Add(" 	   LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1 on XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                                db_sql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                                db_sql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID " + sBZID);  
                                db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                                db_sql.Add("       and (len(XLBZ_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                                db_sql.Add("       where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLBZ_XLBZID))");
                                db_sql.Add("   UNION ALL ");
                                db_sql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX, 1 as PX  ");
                                db_sql.Add("       FROM XLBZ ");
                                db_sql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX1N on XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                                db_sql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX1N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));


                                db_sql.Add("   ) ");
                                db_sql.Add("       and len(XLBZ_XLBZID) <10 " + sBZID);
                                db_sql.Add("   ) a ");
                                db_sql.Add("   order by PX,a.XLBZ_PX,a.XLXSJGBMX_XLBZID ");


                                db_sql.ParamByName("pXLXHID").Value = xxh;
                                db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                                db_sql.ParamByName("pBJDID").Value = bjid;

                                dataSet = db.OpenDataSet(db_sql);
                            }
                        }

                    }
                    else
                    {
                        // Mirror of the branch above: XLXSJGBMX is queried first, and XLXSCLQD
                        // only when XLXSJGBMX yields no matched standard.
                        iFlag = 2;
                        db_sql.Clear();
                        db_sql.Add(" select  a.XLXSJGBMX_XLBZID,a.XLBZ_XLBZLXMC,a.PX from   ");
                        db_sql.Add("   ( ");
                        db_sql.Add("       SELECT DISTINCT XLXSJGBMX_XLBZID,XLBZ_XLBZLXMC, ");
                        db_sql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                        db_sql.Add("       0 as PX FROM XLXSJGBMX ");
                        db_sql.Add(" 	   LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2 on XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        db_sql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                        db_sql.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID " + sBZID);
                        db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                        db_sql.Add("       and (len(XLBZ_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                        db_sql.Add("       where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLBZ_XLBZID))");
                        db_sql.Add("   UNION ALL ");
                        db_sql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX, 1 as PX  ");
                        db_sql.Add("       FROM XLBZ ");
                        db_sql.Add("       WHERE 1=1 and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX2N on XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_XLBZID= XLBZ_XLBZID   ");
                        db_sql.Add("        and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX2N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                        db_sql.Add("   ) ");
                        db_sql.Add("       and len(XLBZ_XLBZID) <10 " + sBZID);
                        db_sql.Add("   ) a ");
                        db_sql.Add("   order by PX,a.XLBZ_PX,a.XLXSJGBMX_XLBZID ");


                        db_sql.ParamByName("pXLXHID").Value = xxh;
                        db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                        db_sql.ParamByName("pBJDID").Value = bjid;

                        dataSet = db.OpenDataSet(db_sql);

                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            if (dataSet.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iFlag = 1;
                                db_sql.Clear();
                                db_sql.Add(" select  a.XLXSCLQD_XLBZID,a.XLBZ_XLBZLXMC,a.PX from ");
                                db_sql.Add("   ( ");
                                db_sql.Add("       SELECT DISTINCT XLXSCLQD_XLBZID,XLBZ_XLBZLXMC, ");
                                db_sql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX, ");
                                db_sql.Add("       0 as PX FROM XLXSCLQD");
                                db_sql.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                                db_sql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                                db_sql.Add("       WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' " + sBZID);
                                db_sql.Add("       and (len(XLBZ_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                                db_sql.Add("       where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLBZ_XLBZID))");
                                db_sql.Add("   UNION ALL ");
                                db_sql.Add("       SELECT XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX, 1 as PX  ");
                                db_sql.Add("       FROM XLBZ ");
                                db_sql.Add("       WHERE 1=1 and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_XLBZID= XLBZ_XLBZID ");
                                db_sql.Add("        and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                                db_sql.Add("   ) ");
                                db_sql.Add("       and len(XLBZ_XLBZID) <10 " + sBZID);
                                db_sql.Add("   ) a ");
                                db_sql.Add("   order by PX,a.XLBZ_PX,a.XLXSCLQD_XLBZID ");


                                db_sql.ParamByName("pXLXHID").Value = xxh;
                                db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                                db_sql.ParamByName("pBJDID").Value = bjid;

                                dataSet = db.OpenDataSet(db_sql);
                            }
                        }
                    }
                    // Options are rebuilt from scratch for this request.
                    e.DropDownItems.Clear();
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // When the module check passes, a blank item goes at the top of the list.
                        if (CheckModule("102579008"))
                        {
                            e.DropDownItems.Add(new ListItem(""));
                        }

                        // If the row already has a voltage grade, BJDList receives the ids
                        // returned for that grade from the same source table that produced
                        // dataSet, named by its column. Without a grade, BJDList stays empty.
                        if (!dydj.Equals(""))
                        {
                            if (1 == iFlag)
                            {
                                BJDList = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xxh, xlgg, dydj, jgc, "XLXSCLQD_DYDJID");
                            }
                            else if (2 == iFlag)
                            {
                                BJDList = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xxh, xlgg, dydj, jgc, "XLXSJGBMX_DYDJID");
                            }
                        }
                        // iFlag is reset, so it can become 3 only if the scan below finds a
                        // matched standard outside BJDList.
                        iFlag = 0;
                        // No pairing list: each matched standard (PX 0) is shown as "id|name(*)"
                        // and each other one as "id|name". The item value is the bare id in both
                        // cases.
                        if (BJDList.Count == 0)
                        {
                            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                            {
                                if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                                else
                                {
                                    e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                            }
                        }
                        else
                        {
                            // Looks for a matched standard that BJDList does not contain. One is
                            // enough, so the loop stops at the first.
                            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                            {
                                if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    if (!BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                    {
                                        iFlag = 3;
                                        break;
                                    }
                                }
                            }
                            // Example with rows A (PX 0), B (PX 0), C (PX 1) and BJDList {A}: B is
                            // missing, so the list becomes A(**), B(*), C. Matched standards that
                            // also pair with the voltage grade come first, with the double mark.
                            if (3 == iFlag)
                            {
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim() + "(**)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                }
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (!BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }
                            else
                            {
                                // When every matched standard is in BJDList, no double mark is
                                // used. With BJDList {A, B} the list is A(*), B(*), C, the same as
                                // with no pairing list.
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "|" + dataSet.Tables[0].Rows[i][1].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }
                        }

                    }

                }
                else
                {
                    // Unfiltered list of every standard, still hiding long ids not linked to this
                    // quote. sBZID is not applied here, and items carry no mark.
                    db_sql.Clear();
                    db_sql.Add(" select XLBZ_XLBZID,XLBZ_XLBZLXMC, ");
                    db_sql.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                    db_sql.Add("   from XLBZ ");
                    db_sql.Add("   where 1=1    and (len(XLBZ_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                    db_sql.Add("       where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLBZ_XLBZID))");
                    // Sorting on DZSC first groups standards by that flag, then by PX and id.
                    db_sql.Add("  order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID");
                    db_sql.ParamByName("pBJDID").Value = bjid;

                    dataSet = db.OpenDataSet(db_sql);
                    e.DropDownItems.Clear();
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        if (CheckModule("102579008"))
                        {
                            e.DropDownItems.Add(new ListItem(""));
                        }
                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            e.DropDownItems.Add(new ListItem((dataSet.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim() + '|' + dataSet.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim()), dataSet.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim()));
                        }
                    }
                }
            }
            // Voltage-grade column: it uses the same source choice, fallback and marking as the
            // standard column, with the roles of the two columns swapped.
            if (e.EventFieldName == "XLXSBJDMX_DYDJID")
            {
                DataSet dataSet = new DataSet();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder db_sql = new SqlBuilder(db);
                if (!xxh.Equals("") && !xlgg.Equals(""))
                {
                    // Same JGBID list as the one built for the standard column.
                    string jgc = "";

						jgc = e.MasterDataSet["cbxJGBID"].Trim() + "," + e.MasterDataSet["txtJGCIDS"].Trim();
						
						jgc=jgc.TrimEnd(',');

					if(!hobj.Equals(""))
					{
						if(!jgc.Equals(""))
						{
							jgc=jgc+ "," + hobj ;
						}
						else
						{
							jgc= hobj ;
						}
					}                   
                    

                    if (bjflxx.XLXSBJFL_BJCPFZJS.Equals("1"))
                    {
                        iFlag = 1;
                        db_sql.Clear();
                        // Returns matched grades from XLXSCLQD tagged PX 0, then every grade from
                        // XLDYDJB whose TYBZ is not 'Y' and that has no match, tagged PX 1. isnull
                        // turns a null TYBZ into a space, so such grades stay listed. Rows are
                        // ordered by PX, then XH.
                        db_sql.Add(" select a.XLXSCLQD_DYDJID,a.XLDYDJB_XH,a.PX from  ");
                        db_sql.Add("   ( ");
                        db_sql.Add("       SELECT DISTINCT XLXSCLQD_DYDJID,XLDYDJB_XH,0 AS PX  FROM XLXSCLQD ");
                        db_sql.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                        db_sql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                        db_sql.Add("       WHERE 1=1 and XLXSCLQD_WPID = 'ZZZZ' ");
                        db_sql.Add("       and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID ");
                        db_sql.Add("     UNION ALL ");
                        db_sql.Add("       SELECT distinct XLDYDJB_DYDJID, XLDYDJB_XH,1 AS PX FROM XLDYDJB ");
                        db_sql.Add("       WHERE 1=1 and isnull(XLDYDJB_TYBZ,' ')<>'Y'  ");
                        db_sql.Add("       and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_DYDJID= XLDYDJB_DYDJID  ");
                        db_sql.Add("       and XLXSCLQD_WPID = 'ZZZZ'");
                        db_sql.Add("       and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID ");
                        db_sql.Add("           ) ");
                        db_sql.Add("    ) a ");
                        db_sql.Add("    ORDER BY PX,XLDYDJB_XH ");


                        // This query has no :pBJDID parameter, so only the type and spec are
                        // bound.
                        db_sql.ParamByName("pXLXHID").Value = xxh;
                        db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');

                        dataSet = db.OpenDataSet(db_sql);

                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            // Falls back to XLXSJGBMX when no grade matched in XLXSCLQD, as in the
                            // standard column.
                            if (dataSet.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iFlag = 2;
                                db_sql.Clear();
                                db_sql.Add("  select a.XLXSJGBMX_DYDJID,a.XLDYDJB_XH,a.PX from  ");
                                db_sql.Add("   ( ");
                                db_sql.Add("       SELECT DISTINCT XLXSJGBMX_DYDJID,XLDYDJB_XH,0 AS PX  FROM XLXSJGBMX  ");
                                db_sql.Add("      LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3 on XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                                db_sql.Add("      LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSJGBMX_DYDJID  ");
                                db_sql.Add("       WHERE 1=1 ");
                                db_sql.Add("        and XLXSJGBMX_XLXHID= :pXLXHID and XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID");
                                db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                                db_sql.Add("     UNION ALL ");
                                db_sql.Add("      SELECT distinct XLDYDJB_DYDJID, XLDYDJB_XH,1 AS PX FROM XLDYDJB  ");
                                db_sql.Add("        WHERE 1=1 and isnull(XLDYDJB_TYBZ,' ')<>'Y'  ");
                                db_sql.Add("       and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3N on XLXSBJXLGGTHB_MX3N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_DYDJID= XLDYDJB_DYDJID  ");
                                db_sql.Add("       and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX3N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                                db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                                db_sql.Add("           ) ");
                                db_sql.Add("    ) a ");
                                db_sql.Add("    ORDER BY PX,XLDYDJB_XH ");


                                db_sql.ParamByName("pXLXHID").Value = xxh;
                                db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                                dataSet = db.OpenDataSet(db_sql);
                            }
                        }
                    }
                    else
                    {
                        // XLXSJGBMX is queried first for categories whose flag is not "1".
                        iFlag = 2;
                        db_sql.Clear();
                        db_sql.Add("  select a.XLXSJGBMX_DYDJID,a.XLDYDJB_XH,a.PX from  ");
                        db_sql.Add("   ( ");
                        db_sql.Add("       SELECT DISTINCT XLXSJGBMX_DYDJID,XLDYDJB_XH,0 AS PX  FROM XLXSJGBMX  ");
                        db_sql.Add("      LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX4 on XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        db_sql.Add("      LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSJGBMX_DYDJID  ");
                        db_sql.Add("       WHERE 1=1 ");
                        db_sql.Add("        and XLXSJGBMX_XLXHID= :pXLXHID and XLXSBJXLGGTHB_MX4.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID");
                        db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                        db_sql.Add("     UNION ALL ");
                        db_sql.Add("      SELECT distinct XLDYDJB_DYDJID, XLDYDJB_XH,1 AS PX FROM XLDYDJB  ");
                        db_sql.Add("        WHERE 1=1 and isnull(XLDYDJB_TYBZ,' ')<>'Y'  ");
                        db_sql.Add("       and not exists(select 1 from XLXSJGBMX left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX4N on XLXSBJXLGGTHB_MX4N.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID where XLXSJGBMX_DYDJID= XLDYDJB_DYDJID  ");
                        db_sql.Add("       and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX4N.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        db_sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgc));
                        db_sql.Add("           ) ");
                        db_sql.Add("    ) a ");
                        db_sql.Add("    ORDER BY PX,XLDYDJB_XH ");


                        db_sql.ParamByName("pXLXHID").Value = xxh;
                        db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');

                        dataSet = db.OpenDataSet(db_sql);

                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            if (dataSet.Tables[0].Rows[0][2].ToString().Trim().Equals("1"))
                            {
                                iFlag = 1;
                                db_sql.Clear();
                                db_sql.Add(" select a.XLXSCLQD_DYDJID,a.XLDYDJB_XH,a.PX from  ");
                                db_sql.Add("   ( ");
                                db_sql.Add("       SELECT DISTINCT XLXSCLQD_DYDJID,XLDYDJB_XH,0 AS PX  FROM XLXSCLQD ");
                                db_sql.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                                db_sql.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID  ");
                                db_sql.Add("       WHERE 1=1 and XLXSCLQD_WPID = 'ZZZZ' ");
                                db_sql.Add("       and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID ");
                                db_sql.Add("     UNION ALL ");
                                db_sql.Add("       SELECT distinct XLDYDJB_DYDJID, XLDYDJB_XH,1 AS PX FROM XLDYDJB ");
                                db_sql.Add("       WHERE 1=1 and isnull(XLDYDJB_TYBZ,' ')<>'Y'  ");
                                db_sql.Add("       and not exists(select 1 from XLXSCLQD left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID where XLXSCLQD_DYDJID= XLDYDJB_DYDJID  ");
                                db_sql.Add("       and XLXSCLQD_WPID = 'ZZZZ'");
                                db_sql.Add("       and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID ");
                                db_sql.Add("           ) ");
                                db_sql.Add("    ) a ");
                                db_sql.Add("    ORDER BY PX,XLDYDJB_XH ");


                                db_sql.ParamByName("pXLXHID").Value = xxh;
                                db_sql.ParamByName("pXLGGID").Value = xlgg.Replace('*', '×');
                                dataSet = db.OpenDataSet(db_sql);
                            }
                        }
                    }

                    // Items in this branch show only the grade id, with no name, and the item
                    // value equals its text.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // If the row already has a standard, BJDList receives the ids returned for
                        // that standard from the source table that produced dataSet.
                        if (!bzdypfid.Equals(""))
                        {
                            if (1 == iFlag)
                            {
                                BJDList = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xxh, xlgg, bzdypfid, jgc, "XLXSCLQD_XLBZID");
                            }
                            else if (2 == iFlag)
                            {
                                BJDList = GetBJCPValue_XLXSCLQDorXLXSJGBMX(xxh, xlgg, bzdypfid, jgc, "XLXSJGBMX_XLBZID");
                            }
                        }
                        // iFlag is still 1 or 2 here, so the later check for 3 depends only on the
                        // scan.
                        if (BJDList.Count == 0)
                        {
                            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                            {
                                if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    // Each matched grade is marked "(*)" and each other grade is
                                    // plain; for example, rows G1 (PX 0) and G2 (PX 1) give
                                    // "G1(*)" and "G2".
                                    e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                                else
                                {
                                    e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                }
                            }

                        }
                        else
                        {
                            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                            {
                                if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                {
                                    if (!BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                    {
                                        iFlag = 3;
                                        break;
                                    }
                                }
                            }
                            // When a matched grade lies outside BJDList, the matched grades that
                            // are in BJDList come first with "(**)". The rest follow in query
                            // order with the usual marks.
                            if (3 == iFlag)
                            {
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "(**)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                }
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        if (!BJDList.Contains(dataSet.Tables[0].Rows[i][0].ToString().Trim()))
                                        {
                                            e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                        }
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                                {
                                    if (dataSet.Tables[0].Rows[i][2].ToString().Trim().Equals("0"))
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim() + "(*)", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                    else
                                    {
                                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i][0].ToString().Trim(), dataSet.Tables[0].Rows[i][0].ToString().Trim()));
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without type and spec, every grade whose TYBZ is not 'Y' is listed by XH,
                    // unmarked.
                    db_sql.Clear();
                    db_sql.Add(" select distinct XLDYDJB_DYDJID,XLDYDJB_XH from XLDYDJB where isnull(XLDYDJB_TYBZ,' ')<>'Y' order by XLDYDJB_XH ");

                    dataSet = db.OpenDataSet(db_sql);
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                            e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim(), dataSet.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim()));
                    }
                }
            }

            // Lists every XLYSB row ordered by XSXH, then id, showing XLYSMC with XLYSID as the
            // value. A blank first item is added whenever the table has rows.
            if (e.EventFieldName.Equals("XLXSBJDMX_XLYSID"))
            {

                TDatabase @base = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(@base);
                tsql.Clear();
                tsql.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB ");
                tsql.Add(" where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID");
                DataSet dataSet = @base.OpenDataSet(tsql);
                e.DropDownItems.Clear();


                if (dataSet.Tables[0].Rows.Count > 0)
                {

                    e.DropDownItems.Add(new ListItem(""));

                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        e.DropDownItems.Add(new ListItem(dataSet.Tables[0].Rows[i]["XLYSB_XLYSMC"].ToString().Trim(), dataSet.Tables[0].Rows[i]["XLYSB_XLYSID"].ToString().Trim()));
                    }
                }
            }

            //计量单位
            if (e.EventFieldName == "XLXSBJDMX_JLDW")
            {

                // BJDList is empty on this path because no earlier branch runs for this column.
                // Clearing it keeps its use as the configured unit set self-contained.
                BJDList.Clear();


                e.DropDownItems.Clear();

                // Configured units arrive as one comma-separated string. RemoveEmptyEntries drops
                // the blanks produced by ",," or a trailing comma.
                string sCodes = XLBJDUtils.GetJLDWS();

                string[] sTemps = sCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < sTemps.Length; i++)
                {
                    BJDList.Add(sTemps[i]);
                }

                // The four fixed units are placed first, in this fixed order, whenever they are
                // configured, wherever they sit in the string.
                if (BJDList.Contains("M"))
                {
                    e.DropDownItems.Add(new ListItem("M"));
                }
                if (BJDList.Contains("Km"))
                {
                    e.DropDownItems.Add(new ListItem("Km"));
                }
                if (BJDList.Contains("米"))
                {
                    e.DropDownItems.Add(new ListItem("米"));
                }
                if (BJDList.Contains("千米"))
                {
                    e.DropDownItems.Add(new ListItem("千米"));
                }

                // The remaining configured units follow in their configured order; for example,
                // "Km,R,M" gives M, Km, R. A unit listed twice in the string is added twice.
                foreach (string sYS in BJDList)
                {
                    string sValue = sYS;
                    if (!sValue.Equals("M") && !sValue.Equals("Km") && !sValue.Equals("米") && !sValue.Equals("千米"))
                    {
                        e.DropDownItems.Add(new ListItem(sValue));
                    }

                }

                // Units already used in XLXSJGBMX rows of the selected JGBID are appended if they
                // are not configured. DISTINCT keeps each of them once.
                TDatabase @base = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(@base);
                tsql.Clear();

                tsql.Add(" select distinct XLXSJGBMX_JLDW from XLXSJGBMX ");
                tsql.Add(" where 1=1  and XLXSJGBMX_JGBID = :pJGBID");
                // Only the single cbxJGBID value is bound here, not the combined JGBID list used
                // by the other branches.
                tsql.ParamByName("pJGBID").Value = e.MasterDataSet["cbxJGBID"].Trim();

                DataSet dataSet = @base.OpenDataSet(tsql);

                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        string sJLDW = dataSet.Tables[0].Rows[i]["XLXSJGBMX_JLDW"].ToString().Trim();
                        // The check is against the configured units, so a database unit equal to a
                        // configured one is not shown twice.
                        if (BJDList.Contains(sJLDW))
                        {
                        }
                        else
                        {
                            e.DropDownItems.Add(new ListItem(sJLDW));
                        }
                    }
                }



            }

        }
		
		
    }
}
