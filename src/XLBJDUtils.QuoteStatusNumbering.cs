/*
 * Supports the cable sales quote screens with database helpers that work against the DBERP
 * connection. The substitute-material price refresh and the submit-flag routine take a caller's
 * TDatabase and SqlBuilder, so their statements run on that connection, although UpdateTJBZ also
 * calls GetYBJDID, which opens DBERP by itself. UpdateTJBZ reads the quote's version group through
 * GetYBJDID and then moves the TJBZ flag between the current and earlier versions. Quote numbers
 * come from chained GetBJDID overloads that add keys to a dictionary according to the
 * required-element list and then call CMISproDataBase.NewDH. The remaining helpers look up price
 * groups, build product text, size toolbar buttons and check staff tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Data;
using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 部件替换料处理保存时，重新查询替换材料的JGFWSJG,JGFHSJG,跟新到报价单部件材料行情表（XLXSBJDCLHQ）
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        public static void UpdateQuoteMaterialPrices(TDatabase dberp, SqlBuilder SQL, string sBJDID,
            string sTBJCLID,string sLBJCLID, string sLJRQ, string sWHRID, string sWHR)
        {
            // The decimal count is written into the SQL text as a literal rather than bound as a
            // parameter, so with a value of 4 each RoundFix call reads RoundFix(WSJGF,4).
            string sSyscstBJPieceDecimal = BJCLPriceDecimal.ToString();


            // The builder comes from the caller and may still hold earlier text, so it is cleared
            // first. The source picks, for each BJCLID in the 'ZZZZZZZZ' price rows, the row with
            // the latest YXQS that is in force on pBJRQ, meaning YXQS is on or before it and YXQZ
            // is on or after it or null.
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDCLHQ tar   ");
            SQL.Add(" using ( select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJGF as WSJGF,XLXSCLHQ_HSJGF as HSJGF\r\n" +
              "                                   from XLXSCLHQ,  (  select XLXSCLHQ_BJCLID as BJCLID, max(XLXSCLHQ_YXQS)as maxYXQS\r\n" +
              "                                from XLXSCLHQ\r\n" +
              "                                where XLXSCLHQ_JGBID='ZZZZZZZZ'\r\n" +
              "                                and XLXSCLHQ_YXQS<=:pBJRQ\r\n" +
              "                                and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)\r\n" +
              "                                group by XLXSCLHQ_BJCLID\r\n" +
              "                            ) x\r\n" +
              "                            where XLXSCLHQ_JGBID='ZZZZZZZZ'\r\n" +
              "                            and XLXSCLHQ_BJCLID=BJCLID\r\n" +
              "                            and XLXSCLHQ_YXQS=maxYXQS     ");
            SQL.Add("  ) sor  ");

            // A target row matches only when it belongs to this quote, has the source material and
            // has the given component id in JGYBJCLID1. There is no insert branch, so rows without
            // an in-force price keep their old values.
            SQL.Add("  on( XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=sor.XLXSCLHQ_BJCLID and XLXSBJDCLHQ_JGYBJCLID1=:pBJCLID  )  ");
            SQL.Add("  when matched then update  ");
            SQL.Add("set XLXSBJDCLHQ_WSJGF=RoundFix(WSJGF," + sSyscstBJPieceDecimal + "),XLXSBJDCLHQ_HSJGF=RoundFix(HSJGF," + sSyscstBJPieceDecimal + ")," +
                     "                       XLXSBJDCLHQ_WHRID=:pWHRID,XLXSBJDCLHQ_WHR=:pWHR,XLXSBJDCLHQ_WHSJ=:pWHSJ");

            // The same merge text runs once for sTBJCLID and once for sLBJCLID, with only pBJCLID
            // changing between runs. A blank id skips its run. A null id throws here because Trim
            // is called on it, so callers must pass non-null strings.
            if (!sTBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sLJRQ;
                SQL.ParamByName("pBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                // The timestamp is taken for each execution, so the two runs can record slightly
                // different WHSJ values.
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }

            if (!sLBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sLJRQ;
                SQL.ParamByName("pBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }


            // The second merge does the same refresh for the quote's material rows in XLXSBJDWLHQ,
            // keyed by WLID. It uses the same parameter names and the same in-force-date selection
            // on XLXSWLHQ.
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDWLHQ tar   ");
            SQL.Add("  using (");
            SQL.Add("  select XLXSWLHQ_WLID,XLXSWLHQ_WSJGF as WSJGF,XLXSWLHQ_HSJGF as HSJGF\r\n" +
                         "                            from XLXSWLHQ,\r\n" +
                         "                            (  select XLXSWLHQ_WLID as WLID, max(XLXSWLHQ_YXQS)as maxYXQS\r\n" +
                         "                                 from XLXSWLHQ\r\n" +
                         "                                 where XLXSWLHQ_JGBID=''\r\n" +
                         "                                 and XLXSWLHQ_YXQS<=:pBJRQ\r\n" +
                         "                                 and (XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null)\r\n" +
                         "                                 group by XLXSWLHQ_WLID\r\n" +
                         "                             ) x\r\n" +
                         "                             where XLXSWLHQ_JGBID=''\r\n" +
                         "                             and XLXSWLHQ_WLID=WLID\r\n" +
                         "                             and XLXSWLHQ_YXQS=maxYXQS ");
            SQL.Add("  ) sor  ");
            SQL.Add(" on (XLXSBJDWLHQ_BJDID=:pBJDID and  XLXSWLHQ_WLID=XLXSBJDWLHQ_WLID");
            SQL.Add("   and XLXSBJDWLHQ_JGYBJCLID1=:pBJCLID )");

            SQL.Add("  when matched then update   ");
            SQL.Add(" set XLXSBJDWLHQ_WSJGF=RoundFix(WSJGF," + sSyscstBJPieceDecimal + "),XLXSBJDWLHQ_HSJGF=RoundFix(HSJGF," + sSyscstBJPieceDecimal + ")," +
                         "                       XLXSBJDWLHQ_WHRID=:pWHRID,XLXSBJDWLHQ_WHR=:pWHR,XLXSBJDWLHQ_WHSJ=:pWHSJ ");

            // Same two passes as above, first for sTBJCLID and then for sLBJCLID, each skipped
            // when its id is blank.
            if (!sTBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sLJRQ;
                SQL.ParamByName("pBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }

            if (!sLBJCLID.Trim().Equals(""))
            {
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sLJRQ;
                SQL.ParamByName("pBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }
        }


        /// <summary>
        /// 控制报价单提交标识，一次只允许一份报价单的提交标识是Y
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sViewState"></param>
        public static void UpdateTJBZ(string sBJDID, string sViewState)
        {
            // Convenience overloads that resolve the DBERP database and a new SqlBuilder, then
            // hand off to the four-argument version.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            UpdateTJBZ(dberp, sBJDID, sViewState);
        }
        public static void UpdateTJBZ(TDatabase dberp, string sBJDID, string sViewState)
        {
            SqlBuilder SQL = new SqlBuilder(dberp);
            UpdateTJBZ(dberp, SQL, sBJDID, sViewState);
        }

        /// <summary>
        /// 控制报价单提交标识，一次只允许一份报价单的提交标识是Y
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sViewState"></param>
        public static void UpdateTJBZ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sViewState)
        {
            // GetYBJDID returns XLXSBJD_YBJDIDS when the quote's status is 'Z', and otherwise
            // returns sBJDID itself. It queries its own DBERP connection, not the dberp passed in
            // here.
            string sYBJDID = GetYBJDID(sBJDID); //没有历史报价单时候为它自己

            SQL.Clear();
            // A null TJBZ is read as 'N'. FKBZ is 'Y' when the left join finds a BJD row with the
            // same id, which is how the code tells that a quote has feedback.
            SQL.Add(" select XLXSBJD_BJDID,XLXSBJD_ZT,ISNULL(XLXSBJD_TJBZ,'N') as TJBZ,");
            SQL.Add(" case when isnull(BJD_BJDID, ' ')<>' ' then 'Y' else 'N' end as FKBZ ");
            SQL.Add(" from XLXSBJD ");
            SQL.Add(" left join BJD on BJD_BJDID=XLXSBJD_BJDID ");
            // The group is the base quote, every quote whose YBJDIDS points at it, and the current
            // quote, sorted by id. The code then treats the last row as the newest version and the
            // one before it as the previous version.
            SQL.Add(" where XLXSBJD_BJDID = :pYBJDID or XLXSBJD_YBJDIDS = :pYBJDID or XLXSBJD_BJDID =:pBJDID order by XLXSBJD_BJDID ");
            SQL.ParamByName("pYBJDID").Value = sYBJDID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dberp.OpenDataSet(SQL);
            // If the group is empty, no flag changes. The sViewState tests are exact,
            // case-sensitive matches, and any value other than Insert, Delete or DoBJFK also
            // changes nothing.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (sViewState.Equals("Insert") || sViewState.Equals("Delete"))
                {
                    bool bFKBZ = false;//报价单是否反馈过
                    // bFKBZ becomes true if any row in the group, the current quote included, has
                    // feedback.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["FKBZ"].ToString().Trim().Equals("Y"))
                            bFKBZ = true;//如果存在反馈的历史报价单，则当前报价单提交标识保持N
                    }

                    int iCount = ds.Tables[0].Rows.Count - 1;
                    //最新版本的报价单，如果是最新反馈，则改变前一单的提交标识，且当前报价单同样依据反馈情况进行提交标识判断；
                    //如果当前没有反馈，将查到的上一单中提交标识控制为Y
                    //提交标识管控改变的会报价单只会是当前报价单和上一单报价单。
                    string sNewestBJDID = ds.Tables[0].Rows[iCount]["XLXSBJD_BJDID"].ToString().Trim();
                    // Flags move only when the quote being saved or deleted is the newest in the
                    // group. Acting on an older version leaves every flag alone.
                    if (sNewestBJDID.Equals(sBJDID))
                    {
                        // A group of one row has no previous version, so nothing is updated.
                        if (iCount != 0)
                        {
                            int iLastRow = iCount - 1;
                            string sLastBJDID = ds.Tables[0].Rows[iLastRow]["XLXSBJD_BJDID"].ToString().Trim();
                            string sLastFKBZ = ds.Tables[0].Rows[iLastRow]["FKBZ"].ToString().Trim();

                            // On Insert, a previous version without feedback loses its submit
                            // flag. Separately, if any version has feedback, the new quote is set
                            // to 'N'. Example: with rows A (FKBZ N) and B (current), A becomes 'N'
                            // and B keeps its stored value. With A having FKBZ Y, A is untouched
                            // and B becomes 'N'. Neither path sets the current quote to 'Y'.
                            if (sViewState.Equals("Insert"))
                            {
                                if (sLastFKBZ.Equals("N"))//上一份单反馈标志为N,不允许当前报价单为提交状态
                                {
                                    SQL.Clear();
                                    SQL.Add(" update XLXSBJD set ");
                                    SQL.Add(" XLXSBJD_TJBZ = 'N' ");
                                    SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                                    SQL.ParamByName("pBJDID").Value = sLastBJDID;
                                    dberp.ExecSQL(SQL);

                                }
                                if (bFKBZ)
                                {
                                    SQL.Clear();
                                    SQL.Add(" update XLXSBJD set ");
                                    SQL.Add(" XLXSBJD_TJBZ = 'N' ");
                                    SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                                    SQL.ParamByName("pBJDID").Value = sBJDID;
                                    dberp.ExecSQL(SQL);
                                }
                            }
                            else if (sViewState.Equals("Delete"))
                            {
                                // On Delete, when no version in the group has feedback, the
                                // previous version gets its submit flag back as 'Y'. If any
                                // version has feedback, nothing changes.
                                if (!bFKBZ)
                                {
                                    SQL.Clear();
                                    SQL.Add(" update XLXSBJD set ");
                                    SQL.Add(" XLXSBJD_TJBZ = 'Y' ");
                                    SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                                    SQL.ParamByName("pBJDID").Value = sLastBJDID;
                                    dberp.ExecSQL(SQL);
                                }
                            }
                        }
                    }
                }
                else if (sViewState.Equals("DoBJFK"))
                {
                    // On feedback the current quote is always set to 'Y'. The loop then clears 'Y'
                    // from every other version that has no feedback, while versions with feedback
                    // keep whatever flag they have.
                    SQL.Clear();
                    SQL.Add(" update XLXSBJD set ");
                    SQL.Add(" XLXSBJD_TJBZ = 'Y' ");
                    SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XLXSBJD_BJDID"].ToString().Trim().Equals(sBJDID)
                            && ds.Tables[0].Rows[i]["FKBZ"].ToString().Trim().Equals("N"))
                        {
                            SQL.Clear();
                            SQL.Add(" update XLXSBJD set ");
                            SQL.Add(" XLXSBJD_TJBZ = 'N' ");
                            SQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
                            // The extra TJBZ = 'Y' condition limits the update to rows that
                            // actually hold the flag, so rows already at 'N' or null are not
                            // rewritten.
                            SQL.Add("   and XLXSBJD_TJBZ = 'Y'");

                            SQL.ParamByName("pBJDID").Value = ds.Tables[0].Rows[i]["XLXSBJD_BJDID"].ToString().Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }
                }

            }
        }

        //更新报价单整包信息
        /// <summary>
        /// 更新报价单整包信息
        /// </summary>
        /// <param name="dberp">要更新的报价单对应的数据库</param>
        /// <param name="sBJDID">要更新的报价单ID</param>
        public static void UpdateQuoteSummaryStatus(TDatabase dberp, string sBJDID)
        {
            //更新报价单整包金额及整包状态
            SqlBuilder Q = new SqlBuilder(dberp);
            // Rolls up the quote's detail rows into one source row: the summed ZBJE and counts per
            // ZB code. Rows with a null or blank ZB count only toward the total ZMXSL. A quote
            // with no detail rows yields no source row, so its header is not updated.
            Q.Clear();
            Q.Add(" merge into XLXSBJD tar ");
            Q.Add(" using ");
            Q.Add(" (select XLXSBJDMX_BJDID,sum(XLXSBJDMX_ZBJE) as ZBJE, ");
            Q.Add(" sum(1) as ZMXSL, ");
            Q.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='Y' then 1 else 0 end) as ZBMXSL, ");
            Q.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='P' then 1 else 0 end) as PBMXSL, ");
            Q.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ') in ('N','F','Q') then 1 else 0 end) as WZBMXSL, ");
            Q.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='F' then 1 else 0 end) as FBMXSL, ");
            Q.Add(" sum(case when isnull(XLXSBJDMX_ZB,' ')='Q' then 1 else 0 end) as QBMXSL ");
            Q.Add(" from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID  ");
            Q.Add("  group by XLXSBJDMX_BJDID ) sor ");
            Q.Add(" on (tar.XLXSBJD_BJDID = :pBJDID and tar.XLXSBJD_BJDID = sor.XLXSBJDMX_BJDID ) ");
            // A null ZBJE sum makes the comparison fail, so the header ZB falls to 'N'. FKRQ is
            // stamped with today's date on every update.
            Q.Add(" when matched then update set XLXSBJD_ZB = case when sor.ZBJE > 0 then 'Y' else 'N' end ,XLXSBJD_ZBJE = sor.ZBJE,XLXSBJD_FKRQ=:pFKRQ, ");
            // The status cases are tested in order. If all rows are 'Y', the status is 'Y'. If any
            // row is 'Y' or 'P', it is 'P'. If all rows are in N/F/Q but are not all 'F' and not
            // all 'Q', it is 'N'. Then all 'F' gives 'F', all 'Q' gives 'Q', and anything else
            // gives a blank. Example: rows Y,N,F give 'P'; rows N,F give 'N'; rows F,F give 'F';
            // rows N plus a blank give a blank.
            Q.Add(" XLXSBJD_ZBZT = case when ZMXSL=ZBMXSL then 'Y' when (isnull(ZBMXSL,0)+isnull(PBMXSL,0))>0 then 'P' ");
            Q.Add(" when (ZMXSL<>isnull(FBMXSL,0) and ZMXSL<>isnull(QBMXSL,0) AND WZBMXSL = ZMXSL) then 'N' ");
            Q.Add(" when ZMXSL=FBMXSL then 'F' when ZMXSL=QBMXSL then 'Q' else ' ' end ");
            Q.ParamByName("pBJDID").Value = sBJDID.Trim();
            Q.ParamByName("pFKRQ").Value = DateTime.Today;
            dberp.ExecSQL(Q);
        }

        //根据报价单状态，获取应该进行管控的报价单ID(反馈时同一报价使用)
        /// <summary>
        /// 根据报价单状态，获取应该进行管控的报价单ID(提交时，当前行上一版本报价使用)
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        public static string GetYBJDID(string sBJDID)
        {
            // Starts from the input id, so a missing quote row, or a status other than 'Z',
            // returns sBJDID unchanged.
            string sYBJDID = sBJDID;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSBJD_ZT,XLXSBJD_YBJDIDS from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dberp.OpenDataSet(SQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["XLXSBJD_ZT"].ToString().Trim().Equals("Z"))
                {
                    sYBJDID = ds.Tables[0].Rows[0]["XLXSBJD_YBJDIDS"].ToString().Trim();
                }
            }

            return sYBJDID;
        }

        /// <summary>
        /// 生成编号通用方法(不涉及派生规则的编号生成)
        /// </summary>
        /// <param name="sXZQHID">项目所在地</param>
        /// <param name="sBJFLID">报价分类</param>
        /// <param name="sSYDWID">销售单位</param>
        /// <param name="sBJDID">返回的编号</param>
        /// <param name="sError">返回的错误提示</param>
        public static void GetBJDID(string sXZQHID, string sBJFLID, string sSYDWID, ref string sBJDID, ref string sError)
        {
            // Delegates to the six-argument overload with the fixed iPZMDID 100860000.
            GetBJDID(sXZQHID, sBJFLID, sSYDWID, 100860000, ref sBJDID, ref sError);
        }

        /// <summary>
        /// 生成编号通用方法(涉及派级的编号生成规则)
        /// </summary>
        /// <param name="sXZQHID">项目所在地</param>
        /// <param name="sBJFLID">报价分类</param>
        /// <param name="sSYDWID">销售单位</param>
        /// <param name="iPZMDID">配置目的</param>
        /// <param name="sBJDID">代号</param>
        /// <param name="sError">错误提示</param>
        public static void GetBJDID(string sXZQHID, string sBJFLID, string sSYDWID, int iPZMDID, double dTJ, ref string sBJDID, ref string sError)
        {
            // The base number is generated first. When the required-element list for iPZMDID
            // contains "TJ", a three-digit tally code is appended, and the result is cut to its
            // first 20 characters.
            GetBJDID(sXZQHID, sBJFLID, sSYDWID, iPZMDID, ref sBJDID, ref sError);
            string sBMYSList = GetBMYSLIST(iPZMDID);//获取相应配置目的的必填要素
            if (sBMYSList.Contains("TJ"))
            {
                // dTJ passes through NumberUtils.RoundX with 1 and is then multiplied by 10. If
                // that yields 2.5, the code is built from 25 and gives "025".
                dTJ = NumberUtils.RoundX(dTJ, 1) * 10;
                sBJDID = sBJDID + BuildTallyCode(dTJ);
                if (sBJDID.Length > 20) sBJDID = sBJDID.Substring(0, 20);
            }
        }

        /// <summary>
        /// 通过屏体间距获取特征码 例如：300
        /// </summary>
        /// <param name="dTJ"></param>
        /// <returns></returns>
        public static string BuildTallyCode(double dTJ)
        {
            // Splits the integer part into hundreds, tens and units digits and concatenates them.
            // For example, 300 gives "300" and 25 gives "025". The cast to int truncates, so 25.9
            // is treated as 25. Values of 1000 or more put every leading digit in the hundreds
            // part, so 1234 gives "1234", which is longer than three characters.
            if (dTJ == 0) return "000";
            int iTJ = (int)dTJ;
            int iBH100 = 0;
            string sBH100 = "0";
            iBH100 = iTJ / 100;
            sBH100 = iBH100.ToString().Trim();
            iTJ = iTJ - 100 * iBH100;

            int iBH10 = 0;
            string sBH10 = "0";
            iBH10 = iTJ / 10;
            sBH10 = iBH10.ToString().Trim();
            iTJ = iTJ - 10 * iBH10;

            int iBH1 = 0;
            string sBH1 = "0";
            iBH1 = iTJ / 1;
            sBH1 = iBH1.ToString().Trim();
            return sBH100 + sBH10 + sBH1;
        }

        /// <summary>
        /// 生成编号通用方法(涉及派级的编号生成规则)
        /// </summary>
        /// <param name="sXZQHID">项目所在地</param>
        /// <param name="sBJFLID">报价分类</param>
        /// <param name="sSYDWID">销售单位</param>
        /// <param name="iPZMDID">配置目的</param>
        /// <param name="sBJDID"></param>
        /// <param name="sError"></param>
        public static void GetBJDID(string sXZQHID, string sBJFLID, string sSYDWID, int iPZMDID, ref string sBJDID, ref string sError)
        {
            // The keys XMD, BJFL and SYDW are added in that order, and only for elements the
            // configuration requires. Each check is a substring test on the string that
            // GetBMYSLIST returns.
            string sXMD = "";
            Dictionary<string, string> keyValues = new Dictionary<string, string>(); keyValues.Clear();
            string sBMYSList = GetBMYSLIST(iPZMDID);//获取相应配置目的的必填要素
            if (sBMYSList.Contains("XZQHID"))
            {
                string sProvince = string.Empty;
                string sCity = string.Empty;

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                // Reads the region together with its parent row, taking CITYJC from the region and
                // PROJC from the parent. The id '86' is excluded, so it returns no row and leads
                // to the error below.
                SQL.Add("select a.XZQH_XZQHID,a.XZQH_FID,a.XZQH_PROVINCE,a.XZQH_CITY,a.XZQH_SSJC as CITYJC,b.XZQH_SSJC as PROJC from XZQH a ");
                SQL.Add("   left join XZQH b on b.XZQH_XZQHID = a.XZQH_FID ");
                SQL.Add("   where a.XZQH_XZQHID = :pXZQHID ");
                SQL.Add("    and a.XZQH_XZQHID <> '86' ");
                SQL.ParamByName("pXZQHID").Value = sXZQHID;
                DataSet ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // XMD is the parent's abbreviation followed by the region's own abbreviation.
                    // A missing parent contributes an empty string.
                    sXMD = ds.Tables[0].Rows[0]["PROJC"].ToString().Trim() + ds.Tables[0].Rows[0]["CITYJC"].ToString().Trim();

                    sProvince = ds.Tables[0].Rows[0]["XZQH_PROVINCE"].ToString().Trim();
                    sCity = ds.Tables[0].Rows[0]["XZQH_CITY"].ToString().Trim();
                }
                // A missing region row leaves both names empty, so it fails here the same way as
                // blank names. sBJDID is then left as passed and only sError is set.
                if (sProvince.Trim().Equals("") || sCity.Trim().Equals(""))
                {
                    sError = "销售报价业务配置已经配置报价单号生成规则，项目所在地不允许为空！";
                    return;
                }
                keyValues.Add("XMD", sXMD);
            }
            if (sBMYSList.Contains("BJFLTZM"))
            {
                // A missing XLXSBJFL row or a blank code both return an empty string and stop
                // generation.
                string sBJFLTZM = GetQuoteTypeCode(sBJFLID);
                if (sBJFLTZM.Equals(""))
                {
                    sError = "销售报价业务配置已经配置报价单号生成规则，报价分类特征码不允许为空！";
                    return;
                }
                keyValues.Add("BJFL", sBJFLTZM);
            }
            if (sBMYSList.Contains("SYDWID"))
            {
                // Only an exactly empty string is rejected. Whitespace passes, and a null value
                // throws on Equals.
                if (sSYDWID.Equals(""))
                {
                    sError = "销售报价业务配置已经配置报价单号生成规则，销售单位不允许为空！";
                    return;
                }

                keyValues.Add("SYDW", sSYDWID);
            }


            // The number is produced by NewDH from the field name, today's date without time and
            // the collected keys. An empty dictionary is passed when no elements are required.
            sBJDID = CMISproDataBase.NewDH("XLXSBJD_BJDID", System.DateTime.Now.Date, keyValues);
        }

        /// <summary>
        /// 获取报价分类特征代码
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <returns></returns>
        public static string GetQuoteTypeCode(string sBJFLID)
        {
            // Returns the trimmed first column of the first matching row, or an empty string when
            // no row matches.
            string sBJFLTZM = string.Empty;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_BJFLTZM  from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sBJFLTZM = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sBJFLTZM;
        }

        /// <summary>
        /// 构造报价单查找说明文字【型号 单灯控制点数 规格编号】
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static string BuildProductGroupKey(string sXLXHID, string sXLGGID, string sDYDJID)
        {
            // Inputs are trimmed, and an empty result is returned unless both model and spec are
            // present. For example, ("A1","B2","") gives "A1 B2", ("A1","B2","C3") gives "A1-C3
            // B2", and a DYDJ of "--" is treated like a blank one. A null argument throws on Trim.
            string sBJCPXX = "";
            sXLXHID = sXLXHID.Trim();
            sXLGGID = sXLGGID.Trim();
            sDYDJID = sDYDJID.Trim();
            if (sDYDJID.Equals(""))
            {
                if (!sXLXHID.Equals("") && !sXLGGID.Equals(""))
                {
                    sBJCPXX = sXLXHID + " " + sXLGGID;
                }
            }
            else
            {
                if (!sXLXHID.Equals("") && !sXLGGID.Equals(""))
                {
                    if (!sDYDJID.Equals("--"))
                    {
                        sBJCPXX = sXLXHID + "-" + sDYDJID + " " + sXLGGID;
                    }
                    else
                    {
                        sBJCPXX = sXLXHID + " " + sXLGGID;
                    }
                }
            }
            return sBJCPXX;
        }

        /// <summary>
        /// 判断是否为价格包明细
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static bool IsPriceGroupItem(string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Finds a price group with MXBH 'JGF' that is in force on sBJRQ and takes the first
            // row if several are returned. If no group is in force, the answer is false.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGF' and XLXSJGB_YXQS<=:pBJRQ and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>=:pBJRQ)");
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sJGBID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();

                SQL.Clear();
                // The spec is matched through XLXSBJXLGGTHB, comparing the given value against
                // XLXSBJXLGGTHB_XLGGIDCH rather than the price row's own spec.
                SQL.Add("select 1 from XLXSJGBMX left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID = :pXLXHID and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID and XLXSJGBMX_XLBZID = :pXLBZID and XLXSJGBMX_DYDJID = :pDYDJID");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pXLXHID").Value = sXLXHID;
                // An asterisk in the spec becomes '×' so that typed specs such as "3*95" match
                // stored "3×95". A blank DYDJ is sent as a single space.
                SQL.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                SQL.ParamByName("pXLBZID").Value = sXLBZID;
                SQL.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                if (dberp.OpenDataSet(SQL).Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 判断报价产品是否是非规产品
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static bool IsOutsourcedProduct(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Does an exact four-column match on XLWGCP with no date filter and no '*'
            // replacement, unlike the price-group lookups.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select 1 from XLWGCP where XLWGCP_XLXHID=:pXLXHID and XLWGCP_XLGGID=:pXLGGID and  XLWGCP_XLBZID =:pXLBZID and  XLWGCP_DYDJID=:pDYDJID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            if (dberp.OpenDataSet(SQL).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 关联价格包的产品获取成交价
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="dJGFJJ"></param>
        /// <param name="dJGFBJ"></param>
        /// <param name="sJGFJLDW"></param>
        public static void GetPriceGroupRates(string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, bool bHSBZ, string sBJU018, ref double dJGFJJ, ref double dJGFBJ, ref string sJGFJLDW)
        {
            // Uses the same in-force price-group lookup and the same spec and DYDJ matching as
            // IsPriceGroupItem. When no group or no detail row matches, all three ref outputs keep
            // the values the caller passed in.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLPub = new SqlBuilder(dberp);
            SQLPub.Clear();
            SQLPub.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGF' and XLXSJGB_YXQS<=:pBJRQ and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>=:pBJRQ)");
            SQLPub.ParamByName("pBJRQ").Value = sBJRQ;
            DataSet ds = dberp.OpenDataSet(SQLPub);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sJGBID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();

                SQLPub.Clear();
                SQLPub.Add("select XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJM,XLXSJGBMX_WSJJM,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJM,XLXSJGBMX_WSBJM,XLXSJGBMX_JLDW from XLXSJGBMX ");
                SQLPub.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
                SQLPub.Add(" where XLXSJGBMX_JGBID = :pJGBID ");
                SQLPub.Add(" and XLXSJGBMX_XLXHID = :pXLXHID ");
                SQLPub.Add(" and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                SQLPub.Add(" and XLXSJGBMX_XLBZID = :pXLBZID ");
                SQLPub.Add(" and XLXSJGBMX_DYDJID = :pDYDJID ");
                SQLPub.ParamByName("pJGBID").Value = sJGBID;
                SQLPub.ParamByName("pXLXHID").Value = sXLXHID;
                SQLPub.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                SQLPub.ParamByName("pXLBZID").Value = sXLBZID;
                SQLPub.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                ds = dberp.OpenDataSet(SQLPub);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    double dHSJJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim());
                    double dWSJJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim());
                    double dHSJJM = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim());
                    double dWSJJM = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim());
                    double dHSBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim());
                    double dWSBJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim());
                    double dHSBJM = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim());
                    double dWSBJM = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim());
                    sJGFJLDW = ds.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();

                    // When sBJU018 is "Y" and the upper-cased unit is in CastUnitList, the
                    // M-suffixed prices are used and the reported unit becomes "M". Otherwise the
                    // plain prices and the stored unit are kept. In both cases bHSBZ chooses the
                    // HS columns when true and the WS columns when false.
                    if (sBJU018.Equals("Y") && CastUnitList.Contains(sJGFJLDW.ToUpper()))
                    {
                        if (bHSBZ)
                        {
                            dJGFJJ = dHSJJM;
                            dJGFBJ = dHSBJM;
                        }
                        else
                        {
                            dJGFJJ = dWSJJM;
                            dJGFBJ = dWSBJM;
                        }
                        sJGFJLDW = "M";
                    }
                    else
                    {
                        if (bHSBZ)
                        {
                            dJGFJJ = dHSJJ;
                            dJGFBJ = dHSBJ;
                        }
                        else
                        {
                            dJGFJJ = dWSJJ;
                            dJGFBJ = dWSBJ;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 获取价格包ID
        /// </summary>
        /// <param name="sBJRQ"></param>
        /// <returns></returns>
        public static string GetJGFID(string sBJRQ)
        {
            // Runs the same in-force 'JGF' price-group query and returns the first id, or an empty
            // string when none is in force.
            string sJGFID = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGF' and XLXSJGB_YXQS<=:pBJRQ and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>=:pBJRQ)");
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sJGFID = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
            }
            return sJGFID;
        }
        /// <summary>
        /// 获取工具栏按钮长度
        /// </summary>
        /// <param name="sText"></param>
        /// <returns></returns>
        public static int GetBtnLength(ref string sText, bool bDropDown = false)
        {
            // The starting widths are 70 for a drop-down button and 58 for a plain one. These are
            // also the results when the text is under 6 bytes, except for the 4-byte case handled
            // below.
            int iLength = 0;
            if (bDropDown)
            {
                iLength = 70;
            }
            else
            {
                iLength = 58;
            }
            List<string> lstSplit = new List<string>();
            // The width rule works on the byte count from Encoding.Default, so the same text can
            // measure differently under different code pages.
            Byte[] bts = System.Text.Encoding.Default.GetBytes(sText);//进行Encoding转换，防止汉字为？
            int iFontCount = 0;
            for (int i = 0; i < sText.Length; i++)
            {
                string str = sText.ToCharArray()[i].ToString().Trim();
                lstSplit.Add(str);
                // iFontCount counts characters that are not a single CJK ideograph. A space trims
                // to "" and therefore also counts.
                if (!IsChinese(str))
                {
                    iFontCount++;
                }
            }
            if (bDropDown)
            {
                if (iFontCount == 0)
                {
                    // Short text made only of ideographs, at 4 bytes or less, is rewritten. The
                    // drop-down form keeps the first two characters, while the plain form puts a
                    // space between them. With a two-bytes-per-character code page, a
                    // two-character label gives 4 bytes and width 58.
                    if (bts.Length <= 4)
                    {
                        iLength = 58;
                        if (lstSplit.Count >= 2)
                        {
                            sText = lstSplit[0] + lstSplit[1];
                        }
                    }
                    else if (bts.Length >= 6)
                    {
                        // From 6 bytes up, each extra byte adds 6. For example, 10 bytes in a
                        // drop-down gives (10-6)*6+70 = 94.
                        iLength = ((bts.Length - 6) * 6) + 70;
                    }
                    else
                    {
                        iLength = 70;
                    }
                }
                else
                {
                    if (bts.Length >= 6)
                    {
                        iLength = ((bts.Length - 6) * 6) + 70;
                    }
                    else
                    {
                        iLength = 70;
                    }
                }
            }
            else
            {
                if (iFontCount == 0)
                {
                    if (bts.Length <= 4)
                    {
                        iLength = 58;
                        if (lstSplit.Count >= 2)
                        {
                            sText = lstSplit[0] + " " + lstSplit[1];
                        }
                    }
                    else if (bts.Length >= 6)
                    {
                        // Same growth for plain buttons. For example, five ideographs at two bytes
                        // each give 10 bytes and (10-6)*6+58 = 82.
                        iLength = ((bts.Length - 6) * 6) + 58;
                    }
                    else
                    {
                        iLength = 58;
                    }
                }
                else
                {
                    if (bts.Length >= 6)
                    {
                        iLength = ((bts.Length - 6) * 6) + 58;
                    }
                    else
                    {
                        iLength = 58;
                    }
                }
            }
            return iLength;
        }
        public static bool IsChinese(string str)
        {
            // The pattern is anchored, so only a string of exactly one character in U+4E00–U+9FA5
            // matches. Empty or longer strings return false.
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"^[\u4e00-\u9fa5]$");
            if (rex.IsMatch(str))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 销售员信息中的销售员列表
        /// </summary>
        /// <param name="sGH"></param>
        /// <returns></returns>
        public static bool IsSalesperson(string sGH)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // True when any XSY row has this GH and its stop flag is not 'Y', with a null flag
            // counted as 'N'.
            SQL.Add("select XSY_TXY from XSY where XSY_GH =:pGH and isnull(XSY_TYBZ,'N') <> 'Y' ");
            SQL.ParamByName("pGH").Value = sGH;
            return dberp.OpenDataSet(SQL).Tables[0].Rows.Count > 0;

        }
        /// <summary>
        /// 经销上信息中的销售结算员列表
        /// </summary>
        /// <param name="sGH"></param>
        /// <returns></returns>
        public static bool IsDealer(string sGH)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Same test against JXSXX: any row with this GH whose stop flag is not 'Y', with null
            // read as 'N'.
            SQL.Add(" select JXSXX_KHID from JXSXX where JXSXX_GH=:pGH and isnull(JXSXX_TYBZ,'N') <> 'Y' ");
            SQL.ParamByName("pGH").Value = sGH;
            return dberp.OpenDataSet(SQL).Tables[0].Rows.Count > 0;
        }
        public static bool CheckJGBTJServ()
        {
            // Reports whether module 100860077 is active, as answered by DSActiveModule.
            return DSActiveModule.IsActiveModule(100860077);
        }
    }
}
