/*
 * Serves a price detail page whose rows are in XLXSJGBMX, keyed by a price table ID (JGBID). The
 * two page handlers first resolve that ID from the text box, the query entity or the page
 * parameter, and refuse with a message if it is still blank. One handler then calls OpenBB, and
 * the other opens an Excel import dialog. The static routines work on the database: one probes
 * whether mapping-table expansion would collide with original rows, one deletes and rebuilds the
 * derived rows and then checks them, and one finds duplicates that equivalent-core expansion would
 * create. ExpandModelPoints clears the caller's SqlBuilder before each statement and returns its
 * failure messages through ref strings.
 */
using System;
using System.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BraraRia.N_MISPRO.Utility;
using static BraraRia.CableSalesQuote.Mac;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        //动态导入
        private void ImportCopyContent()
        {
            // The text box value wins, and the fallback lookup below runs only when it is blank
            // after trimming.
            string jgbid = txtJGBID.Value.Trim();

            // When blank, the query entity is built from the current conditions and its JGBID is
            // read. A non-empty JGBID page parameter then overrides that value.
            if (jgbid.Equals(""))
            {
                //构造查询实体
                InitEntityByCondition();
                //查询单据主体
                string jgbid1 = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                // 获取跳转页面传递的参数
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("JGBID")))
                {
                    // The page parameter takes priority over the entity's value, even when the
                    // entity already has one.
                    jgbid1 = this.PageParam.GetRTrimString("JGBID");
                }
                jgbid = jgbid1;
            }
            // If the ID is still blank after both fallbacks, the user is asked to query a price
            // table first and nothing is opened.
            if (jgbid.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else
                OpenBB();
        }


        //动态导入
        private void DR_Excel()
        {
            // This uses the same three-step ID resolution as ImportCopyContent. Keep the two in
            // step if the lookup changes.
            string jgbid = txtJGBID.Value.Trim();

            if (jgbid.Equals(""))
            {
                //构造查询实体
                InitEntityByCondition();
                //查询单据主体
                string jgbid1 = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                // 获取跳转页面传递的参数
                if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("JGBID")))
                {
                    jgbid1 = this.PageParam.GetRTrimString("JGBID");
                }
                jgbid = jgbid1;
            }
            // A blank ID stops here with the same message, so the import dialog never opens
            // without a target price table.
            if (jgbid.Equals(""))
            {
                ShowMessage("请先查询价格表！");
            }
            else
            {
                //设置跳转
                BraraRia.N_MISPRO.TPageParams Params = new BraraRia.N_MISPRO.TPageParams();

                // The dialog page receives the current header values: price source, quote source,
                // validity start and end, option BJU003 and the default XLBZID.
                Params.UrlPath = "XLJGB_DRInfo.aspx";  //模态窗口URL
                Params.Title = "导入Excel文件";    // 弹出窗口标题
                Params.AddString("JJLY", PriceSource.Value.Trim());
                Params.AddString("BJLY", txtBJLY.Value.Trim());
                Params.AddString("YXQS", ValidFrom.Value.Trim());
                Params.AddString("YXQZ", ValidTo.Value.Trim());
                Params.AddString("BJU003", GetOption("BJU003"));
                Params.AddString("sDefaultXLBZID", XLBJDUtils.GetDefaultXLBZID());

                // The resolved ID and the table name tell the dialog which price table it works
                // on.
                Params.AddString("XLXSJGBMX_JGBID", jgbid);
                Params.AddString("XLXSJGBMX_JGBMC", txtJGBMC.Value.Trim());
                // The dialog also receives the client-side ID of the refresh button.
                Params.AddString("btnRefreshCID", btnRefresh.ClientID);
                OpenDialog(Params);
            }
        }

        #region 按型号加点对照表扩充价格明细
        /// <summary>
        /// Returns at most one row, and only when mapping-table expansion would produce a
        /// model/spec/standard/voltage combination that already exists as an original row (SYXH =
        /// 0) in the same price table. An empty result means no conflict was found.
        /// </summary>
        public static DataSet QueryModelPointConflicts(string sJGBID)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();

            SQL.Add("   select top 1 XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,a.XLXSJGBMX_XLGGID,a.XLXSJGBMX_XLBZID,a.XLXSJGBMX_DYDJID ");
            SQL.Add("       from XLXSJGBXHDZB ");
            // Alias a is the source row, whose model is the mapping's JGBXLXHID. Alias b is an
            // existing row for the mapping's target model BJDXLXHID. The pJGBID parameter appears
            // in both joins and is assigned once by name.
            SQL.Add("      left join XLXSJGBMX a on a.XLXSJGBMX_JGBID=:pJGBID and a.XLXSJGBMX_XLXHID=XLXSJGBXHDZB_JGBXLXHID ");
            SQL.Add("      left join XLXSJGBMX b on b.XLXSJGBMX_JGBID=:pJGBID and b.XLXSJGBMX_XLXHID=XLXSJGBXHDZB_BJDXLXHID ");
            SQL.Add("      left join XLXHB on XLXHB_XLXHID=a.XLXSJGBMX_XLXHID ");
            SQL.Add("      left join XLXSBJXLGGTHB XLXSBJXLGGTHB_A on XLXSBJXLGGTHB_A.XLXSBJXLGGTHB_XLGGID = a.XLXSJGBMX_XLGGID ");
            SQL.Add("      left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_A.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            SQL.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
            // A conflict needs b to share a's spec and standard, and b's voltage must equal the
            // voltage the expansion would give.
            SQL.Add("          where a.XLXSJGBMX_XLGGID=b.XLXSJGBMX_XLGGID ");
            SQL.Add("                  and a.XLXSJGBMX_XLBZID=b.XLXSJGBMX_XLBZID ");
            // The mapping's DZHDYDJID replaces the voltage when it is not blank. Otherwise the
            // source row's voltage is kept.
            SQL.Add("                  and b.XLXSJGBMX_DYDJID=(case when (XLXSJGBXHDZB_DZHDYDJID <>' ') then XLXSJGBXHDZB_DZHDYDJID else a.XLXSJGBMX_DYDJID  end )");
            SQL.Add("     and      (  ");
            // A mapping applies when its DYDJID equals the source voltage, or when it is blank and
            // the source voltage is not. Every other case yields -999 and is excluded. These are
            // the same filters the insert in ExpandModelPoints uses.
            SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(a.XLXSJGBMX_DYDJID,' ') then 1  ");
            SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(a.XLXSJGBMX_DYDJID,' ') <> ' ' then 2    ");
            SQL.Add("                  else -999 end   ");
            SQL.Add("           ) <> -999 ");
            // The spec's DTJM1 value must be at least ZXJMXX. An upper bound ZXJMSX of 0 means no
            // upper limit. For example, with ZXJMXX=10 and ZXJMSX=0, any DTJM1 of 10 or more
            // qualifies.
            SQL.Add("    and XLXSJGBXHDZB_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((XLXSJGBXHDZB_ZXJMSX<>0 and XLXSJGBXHDZB_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or XLXSJGBXHDZB_ZXJMSX=0)");
            SQL.Add(" and ( ");
            // A blank XXJGID on the mapping matches any structure. Otherwise it must equal the
            // spec's XXJGID.
            SQL.Add(" XLXSJGBXHDZB_XXJGID=isnull(XLGGB_XXJGID,' ') or XLXSJGBXHDZB_XXJGID=' ' ");
            SQL.Add(" )");
            // Only original rows count as conflicts. Rows already derived (SYXH > 0) are ignored
            // because the expansion deletes them first.
            SQL.Add("                  and b.XLXSJGBMX_SYXH = 0  ");

            SQL.ParamByName("pJGBID").Value = sJGBID;
            return DBERP.OpenDataSet(SQL);
        }

        /// <summary>
        /// Rebuilds the derived rows of one price table from XLXSJGBXHDZB. It deletes the old
        /// derived rows, inserts new priced rows, syncs spec history, and then checks for
        /// duplicates. If none are found, it runs equivalent-core expansion when that table has
        /// data and updates the detail sort order. Failures are reported through sXHJDKCMessage or
        /// sDXKCMessage, not exceptions.
        /// </summary>
        public static void ExpandModelPoints(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sJSBLFS, string sBJU002, string sWHR, string sWHRID, ref string sDXKCMessage, ref string sXHJDKCMessage, string sXLJGU007)
        {
            int xh = 1;
            // RoundN is the number of price decimal places. It defaults to 5 when sBJU002 is empty
            // and is clamped to 0..8, so "12" becomes 8 and "-1" becomes 0.
            int RoundN = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (RoundN < 0)
                RoundN = 0;
            else if (RoundN > 8)
                RoundN = 8;

            //生成序号
            MacLog.TraceFormat("{0}", "DoXHJDDZKC-删除记录-Begin");
            SQL.Clear();
            // Rows with SYXH > 0 are the ones this routine inserts, because it stores the source
            // row's XH in SYXH. Deleting them first lets a rerun rebuild from the original rows
            // only.
            SQL.Add(" delete from XLXSJGBMX where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_SYXH>0");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQL);
            MacLog.TraceFormat("{0}", "DoXHJDDZKC-删除记录-End");

            //选取原有结果集中最大序号
            SQL.Clear();
            // max() returns one row even for an empty table, with a null value. In that case xh
            // stays 1, so new numbering starts at 2. Otherwise it continues after the current
            // maximum, e.g. max 40 gives 41, 42, and so on.
            SQL.Add("select max(XLXSJGBMX_XH) as maxXH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                //最大序号为null时，设置从1开始；不为null时设置为查询序号。
                if (dsTemp.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                {
                    xh = 1;
                }
                else
                {
                    xh = CMISproConvert.StrToInt(dsTemp.Tables[0].Rows[0][0].ToString().Trim());
                }

            }

            //sql语句
            SQL.Clear();
            // Column mapping: the source row's quoted prices (WSBJ, HSBJ, WSBJM, HSBJM) go into
            // the WSJJ/HSJJ/WSJJM/HSJJM columns. The computed prices fill the four BJ columns, and
            // SYXH receives the source XH.
            SQL.Add(" insert into XLXSJGBMX  ");
            SQL.Add("   ( ");
            SQL.Add("       XLXSJGBMX_JGBID,  ");
            SQL.Add("       XLXSJGBMX_XH,  ");
            SQL.Add("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,  ");
            SQL.Add("       XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,  ");
            SQL.Add("       XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,   ");
            SQL.Add("       XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM,  ");
            SQL.Add("       XLXSJGBMX_BZ, XLXSJGBMX_SYXH,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_JLDW, ");
            SQL.Add("       XLXSJGBMX_WHRID,XLXSJGBMX_WHR,XLXSJGBMX_WHSJ  ");
            SQL.Add("    )  ");
            // New XH values are maxXH plus a row_number ordered by target model, spec, standard,
            // the voltage level's XH and voltage ID. The numbering is therefore stable for the
            // same data.
            SQL.Add("  select XLXSJGBMX_JGBID,:maxXH + row_number()over(order by XLXSJGBMX_JGBID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLDYDJB_XH,DYDJID)as XH,");
            SQL.Add("         XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,");
            SQL.Add("         DYDJID,");
            SQL.Add("         XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM,WSBJ,HSBJ,WSBJM,HSBJM,BZ,XLXSJGBMX_XH,YSJDZ,CLCBYSJDZ,XLXSJGBMX_JLDW,:pWHRID,:pWHR,:pWHSJ");
            SQL.Add("   from ( ");
            SQL.Add("  select DISTINCT XLXSJGBMX_JGBID,XLDYDJB_XH,");
            SQL.Add("         XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,");
            // The new row's voltage is the mapping's DZHDYDJID when it is not blank, otherwise the
            // source voltage. A null source voltage becomes ' '.
            SQL.Add("         (case when (XLXSJGBXHDZB_DZHDYDJID <>' ') then XLXSJGBXHDZB_DZHDYDJID else isnull(XLXSJGBMX_DYDJID,' ') end ) as DYDJID,");
            SQL.Add("         XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM,");
            // sJSBLFS selects the price rounding: C1 and C2 round up to RoundN decimals, C3 rounds
            // up to a multiple of 10, and any other value uses ROUNDFIX with RoundN places. In
            // every branch the factor is YZZ, and the 0 arm is already removed by the WHERE
            // filter.
            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
            {
                SQL.Add("           CEILING(RoundFix((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                // The value is scaled by 10^RoundN, CEILING is applied, and the result is divided
                // back. With RoundN=2, a scaled product of 10500.105 becomes 10501, giving a price
                // of 105.01.
                SQL.Add(string.Format("           )*XLXSJGBMX_WSBJ*{0},8))/{0} ",Math.Pow(10,RoundN)));
                SQL.Add("           as WSBJ,  ");
                SQL.Add("           CEILING(RoundFix((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add(string.Format("           )*XLXSJGBMX_HSBJ*{0},8))/{0} ",Math.Pow(10,RoundN)));
                SQL.Add("           as HSBJ,  ");
                SQL.Add("       RoundFix((");
                SQL.Add("       case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       else 0 end  ) ");
                // The M price columns go through RoundFix with a fixed 6 places in all three
                // modes, independent of RoundN.
                SQL.Add("       * XLXSJGBMX_WSBJM ,6) as WSBJM,");
                SQL.Add("       RoundFix((");
                SQL.Add("       case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       else 0 end  ) ");
                SQL.Add("       * XLXSJGBMX_HSBJM ,6) as HSBJM,");
            }
            else if (sJSBLFS.Equals("C3"))
            {
                SQL.Add("           CEILING(RoundFix((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                // The product is reduced with RoundFix at RoundN places, divided by 10, raised
                // with CEILING and multiplied by 10. For example, 129.15 becomes 12.915, then 13,
                // then 130.
                SQL.Add("           )*XLXSJGBMX_WSBJ," + RoundN.ToString().Trim() + ")/10)*10 ");
                SQL.Add("           as WSBJ,  ");
                SQL.Add("           CEILING(RoundFix((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add("           )*XLXSJGBMX_HSBJ," + RoundN.ToString().Trim() + ")/10)*10 ");
                SQL.Add("           as HSBJ,  ");
                SQL.Add("       RoundFix((");
                SQL.Add("       case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       else 0 end  ) ");
                SQL.Add("       * XLXSJGBMX_WSBJM ,6) as WSBJM,");
                SQL.Add("       RoundFix((");
                SQL.Add("       case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("       else 0 end  ) ");
                SQL.Add("       * XLXSJGBMX_HSBJM ,6) as HSBJM,");

            }
            else
            {
                // Default mode: the factor times the source price is passed to ROUNDFIX with
                // RoundN places, with no ceiling step.
                SQL.Add("           ROUNDFIX((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add("           )*XLXSJGBMX_WSBJ, " + RoundN + ") ");
                SQL.Add("           as WSBJ,  ");
                SQL.Add("           ROUNDFIX((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add("           )*XLXSJGBMX_HSBJ, " + RoundN + ") ");
                SQL.Add("           as HSBJ,  ");
                SQL.Add("           ROUNDFIX((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add("           )*XLXSJGBMX_WSBJM,6) "); 
                SQL.Add("           as WSBJM,  ");
                SQL.Add("           ROUNDFIX((  ");
                SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then XLXSJGBXHDZB_YZZ  ");
                SQL.Add("                  else 0 end   ");
                SQL.Add("           )*XLXSJGBMX_HSBJM, 6) ");
                SQL.Add("           as HSBJM,  ");
            }



            // The note records the factor YZZ as text. The final '加点：0' arm cannot be reached
            // because the WHERE filter already drops that case.
            SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then '按型号加点对照表扩充，加点：'||rtrim(convert(char,XLXSJGBXHDZB_YZZ))  ");
            SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(XLXSJGBMX_DYDJID,' ') <> ' ' then '按型号加点对照表扩充，加点：'||rtrim(convert(char,XLXSJGBXHDZB_YZZ))  ");
            SQL.Add("                  else '按型号加点对照表扩充，加点：0' end  as BZ, ");
            // YSJDZ keeps the factor that was applied, and CLCBYSJDZ is copied from the mapping
            // row.
            SQL.Add("            XLXSJGBMX_XH,XLXSJGBXHDZB_YZZ as YSJDZ,XLXSJGBXHDZB_CLCBYSJDZ as CLCBYSJDZ,XLXSJGBMX_JLDW ");
            SQL.Add(" from XLXSJGBMX");
            SQL.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
            SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_MX on XLXSBJXLGGTHB_MX.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
            SQL.Add(" left join XLGGB on  XLGGB_XLGGID = XLXSBJXLGGTHB_MX.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
            // This is a left join, but a source row without a mapping gets a null DYDJID. That
            // falls into the -999 case, so such rows produce no output.
            SQL.Add(" left join XLXSJGBXHDZB on XLXSJGBXHDZB_JGBXLXHID=XLXSJGBMX_XLXHID");
            // XLDYDJB is joined on the effective voltage only to supply XLDYDJB_XH for the
            // numbering order.
            SQL.Add(" left join XLDYDJB on XLDYDJB_DYDJID=(case when (XLXSJGBXHDZB_DZHDYDJID <>' ') then XLXSJGBXHDZB_DZHDYDJID else isnull(XLXSJGBMX_DYDJID,' ') end )");
            SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID");
            SQL.Add("     and      (  ");
            // The same applicability rule as the price CASE: only cases 1 and 2 pass, so the
            // factor is always the mapping's YZZ.
            SQL.Add("                  case  WHEN  XLXSJGBXHDZB_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') then 1  ");
            SQL.Add("                  when XLXSJGBXHDZB_DYDJID= ' ' and  isnull(XLXSJGBMX_DYDJID,' ')<> ' ' then 2    ");
            SQL.Add("                  else -999 end   ");
            SQL.Add("           ) <> -999 ");
            // The section range rule matches QueryModelPointConflicts, with ZXJMSX = 0 meaning no
            // upper bound.
            SQL.Add("   and XLXSJGBXHDZB_ZXJMXX<= isnull(XLDTJMZHB_DTJM1,0) and ((XLXSJGBXHDZB_ZXJMSX<>0 and XLXSJGBXHDZB_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or XLXSJGBXHDZB_ZXJMSX=0)");
            SQL.Add("   and (XLXSJGBXHDZB_XXJGID=isnull(XLGGB_XXJGID,' ') or XLXSJGBXHDZB_XXJGID=' ')");
            // DISTINCT in derived table KCJGB collapses identical rows that the spec-replacement
            // joins can multiply before numbering.
            SQL.Add(" ) KCJGB WHERE 1=1 ");

            SQL.ParamByName("maxXH").Value = xh;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHR").Value = sWHR;
            // The maintenance time comes from the application server's clock, not the database's.
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            MacLog.TraceFormat("{0}", "DoXHJDDZKC-新增记录-Begin");
            dberp.ExecSQL(SQL);
            MacLog.TraceFormat("{0}", "DoXHJDDZKC-新增记录-End");

            #region 按加点对照扩充结果，跟新线规标准对照表
            // Spec history is synced after the insert and before the duplicate check, so it sees
            // the newly derived rows.
            XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, CMISproSessionManager.GetCurrentSession(), sJGBID);
            #endregion


            #region 结果重复判定
            SQL.Clear();
            // The check covers every row of the price table, original and derived together. Any
            // model/spec/standard/voltage key that appears more than once counts.
            SQL.Add("select top 1 XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID \r\n                      from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID\r\n                      group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID\r\n                      having (count(1)>1)");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dsTemp = dberp.OpenDataSet(SQL);

            string XLXHID, XLGGID, XLBZID, DYDJID;

            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                XLXHID = dsTemp.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
                XLGGID = dsTemp.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
                XLBZID = dsTemp.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
                DYDJID = dsTemp.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();

                // The message names only the first duplicate key found. Then all derived rows are
                // deleted again, leaving the original rows as they were before the call, and the
                // sort-order update is skipped.
                sXHJDKCMessage = string.Format("扩充后将产生重复产品{0}、{1}、{2}、{3}!", XLXHID, XLGGID, XLBZID, DYDJID);
                SQL.Clear();
                SQL.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID  and XLXSJGBMX_SYXH>0 ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);
            }
            else
            {

                //判断是否存在等芯扩充表
                if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSJGBDXKCB_XLXHID from XLXSJGBDXKCB where 1=1 "))
                {
                    MacLog.TraceFormat("{0}", "DoXHJDDZKC-CheckDXKC-Begin");
                    DataSet ChkDs = CheckDXKC(sJGBID, sXLJGU007);
                    MacLog.TraceFormat("{0}", "DoXHJDDZKC-CheckDXKC-End");
                    // On a predicted duplicate, the method returns early. The model-point rows
                    // inserted above stay in place, and the sort-order update below is not run.
                    if (ChkDs.Tables[0].Rows.Count > 0)
                    {
                        sDXKCMessage = string.Format("按等芯扩充后将会产生重复产品，比如：{0}、{1}、{2}、{3}，操作终止！",
                        ChkDs.Tables[0].Rows[0]["NewXLXHID"].ToString().Trim(),
                        ChkDs.Tables[0].Rows[0]["NewXLGGID"].ToString().Trim(),
                        ChkDs.Tables[0].Rows[0]["NewXLBZID"].ToString().Trim(),
                        ChkDs.Tables[0].Rows[0]["NewDYDJID"].ToString().Trim());
                        return;
                    }
                    else
                    {
                        MacLog.TraceFormat("{0}", "DoXHJDDZKC-等芯扩充-Begin");
                        // This runs only after CheckDXKC found no duplicates. It receives the same
                        // shared SqlBuilder, rounding option and separator mode.
                        ExpandByEquivalentCore(dberp, SQL, sJGBID, sWHR, sWHRID, sJSBLFS, sBJU002, sXLJGU007);
                        MacLog.TraceFormat("{0}", "DoXHJDDZKC-等芯扩充-End");
                    }
                }

                // 更新明细表中的'顺延号'
                JGBMLInfo.UpdateDetailSortOrderByMode(dberp, sJGBID, "");
            }
            #endregion
        }

        /// <summary>
        /// 按型号加点扩充。
        /// </summary>
        public static void ExpandModelPointsWithMessage(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sJSBLFS, string sBJU002, string sWHR, string sWHRID, ref string sMessage, string sXLJGU007)
        {

            // Wraps ExpandModelPoints and turns its two ref messages into one. sMessage is left
            // unchanged when both are empty.
            string DXKCMessage = "";
            string XHJDKCMessage = "";
            ExpandModelPoints(dberp, SQL, sJGBID, sJSBLFS, sBJU002, sWHR, sWHRID, ref DXKCMessage, ref XHJDKCMessage, sXLJGU007);
            // A model-point duplicate takes precedence. The equivalent-core message is reported
            // only when no model-point message was set.
            if (!string.IsNullOrEmpty(XHJDKCMessage))
                sMessage = "但按型号加点对照表扩充失败！原因如下：\r\n" + XHJDKCMessage;
            else
            {
                if (!string.IsNullOrEmpty(DXKCMessage))
                    sMessage = "但按等芯扩充表扩充失败！原因如下：\r\n" + DXKCMessage;
            }
        }
        #endregion

        #region 按等芯表扩充
        /// <summary>
        /// Predicts whether equivalent-core expansion would create duplicates. Each detail row's
        /// spec is rewritten with the replacement structure, and rows are grouped by model, new
        /// spec, standard and voltage. It returns the first group with more than one row, or no
        /// rows when there is no clash.
        /// </summary>
        public static DataSet CheckDXKC(string sJGBID, string sXLJGU007)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);

            SQL.Add(" select top 1 XLXSJGBMX_XLXHID as NewXLXHID, ");
            // When no replacement structure (KCHXXJGID) is found for the row, the spec is kept
            // unchanged.
            SQL.Add(" case when isnull(XLXSJGBDXKCB_KCHXXJGID,' ') = ' ' then XLXSJGBMX_XLGGID else ");
            // Mode A uses '×' as the separator after the structure; mode B, or any other value,
            // uses '*'. The separator is part of the match, so only a leading structure followed
            // by it is replaced.
            if (sXLJGU007.Equals("A"))
                SQL.Add(" replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID) || '×',rtrim(XLXSJGBDXKCB_KCHXXJGID) || '×') end as NewXLGGID , ");
            else
                SQL.Add(" replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID) || '*',rtrim(XLXSJGBDXKCB_KCHXXJGID) || '*') end as NewXLGGID , ");
            // XLXSJGBDXKCB is matched on both the row's model and the spec's structure XXJGID.
            // Rows with no match therefore keep their original spec in the grouping.
            SQL.Add("  XLXSJGBMX_XLBZID as NewXLBZID,XLXSJGBMX_DYDJID as NewDYDJID \r\n                        from XLXSJGBMX\r\n                        left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID\r\n                        left join XLXSBJXLGGTHB XLXSBJXLGGTHB_DXKC on XLXSBJXLGGTHB_DXKC.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID\r\n                        left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_DXKC.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')\r\n                        left join XLXSJGBDXKCB on XLXSJGBMX_XLXHID = XLXSJGBDXKCB_XLXHID and XLGGB_XXJGID = XLXSJGBDXKCB_XXJGID \r\n                        left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID\r\n                        where XLXSJGBMX_JGBID = :pJGBID\r\n                        group by XLXSJGBMX_XLXHID,  case when isnull(XLXSJGBDXKCB_KCHXXJGID,' ') = ' ' then XLXSJGBMX_XLGGID else  ");
            // The GROUP BY must repeat exactly the NewXLGGID expression built above, including the
            // same separator choice. Otherwise the query groups by a different value than it
            // selects.
            if (sXLJGU007.Equals("A"))
                SQL.Add("  replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID)|| '×',rtrim(XLXSJGBDXKCB_KCHXXJGID)|| '×') end, ");
            else
                SQL.Add("  replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID)|| '*',rtrim(XLXSJGBDXKCB_KCHXXJGID)|| '*') end, ");
            // HAVING count > 1 keeps only keys that at least two rows would share after rewriting.
            SQL.Add("   XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID\r\n                        having (count(1)>1) ");

            // pJGBID limits the check to one price table. The XLXSJGBDXKCB rows themselves are not
            // filtered by price table.
            SQL.ParamByName("pJGBID").Value = sJGBID;
            return DBERP.OpenDataSet(SQL);
        }
        #endregion


    }
}
