/*
 * Recomputes per-material price changes between the old price list sJGBID1 and the new list
 * sJGBID, writes them into the old list's material rows, and, when no quote is given, rolls them
 * up into the new list's detail prices. UpdateJGBTJYS_3 first finds the distinct (JGCZBID,
 * JGCZBBBID, JJFPSJ) groups to touch. For each group it then builds a MERGE whose column set comes
 * from the XLXSJGBYLLM mapping rows, so the SQL text differs from group to group. Every statement
 * goes through the one shared SqlBuilder, which is cleared before each statement is built. The two
 * UpdateBjdDetailsByGs overloads only forward to UpdateQuoteDetailByFormula.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// 更新物料的各个列去价格(可能报价单重算),xh:序号
        /// </summary>
        public static void UpdateJGBTJYS_3(TDatabase dberp, SqlBuilder SQL, String sJGBID,int iXSWS, String sJSBLFS,
            String sWHRID, String sWHR, String sJGBID1,String sBJDID,int iMinXH)
        {
            string sBJFLID = "";
            string sBJRQ = "";
            string sQZTBLYJTB = ""; //前置铜标料预警铜标
            string sQZHLBLYJTB = ""; //前置黄铝标料预警铜标
            double dYLTJ = 0;
            double dYLLJ = 0;
            bool bYLZD = false;
            DataSet ds;
            if (!sBJDID.Trim().Equals(""))  //核价单丢到出需要再计算
            {
                SQL.Clear();
                SQL.Add("select XLXSBJD_BJFLID,XLXSBJD_BJRQ,XLXSBJD_TJ,XLXSBJD_LJ, ");
                SQL.Add("       XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID");
                SQL.Add("  from XLXSBJD");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                    sBJRQ = ds.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                    sQZTBLYJTB = ds.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim();
                    sQZHLBLYJTB = ds.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim();
                    dYLTJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString());
                    dYLLJ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString());
                }
            }  //end 核价单丢到出需要再计算

            // With a blank sBJDID the groups come from every detail row of the new list sJGBID,
            // joined by XH to the old list's material rows. Because the join is a left join, a
            // detail row with no material row yields a group of three empty strings, since DBNull
            // converts to "".
            if (sBJDID.Trim().Equals(""))  //核价单丢到出需要再计算
            {
                SQL.Clear();
                SQL.Add("select distinct XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                SQL.Add(" from XLXSJGBMX");
                SQL.Add(" left join XLXSJGBCLQD on XLXSJGBCLQD_JGBID=:pJGBID1 and XLXSJGBCLQD_XH=XLXSJGBMX_XH");
                SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID");
                SQL.Add(" order by XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                SQL.ParamByName("pJGBID1").Value = sJGBID1;
                SQL.ParamByName("pJGBID").Value = sJGBID;
            }
            else //核价单出来要用报价单的明细中的序号是否>=iMinXH
            {
                if (bYLZD) //如果是转电 需要处理原铝重算

                {
                   
                }
                else
                {
                    // For a quote, only its detail lines with XH at or above iMinXH count. Each
                    // line finds the old list's detail row with the same XLXHID, XLGGID, XLBZID
                    // and DYDJID, and through that row's XH the material row that supplies the
                    // group.
                    SQL.Clear();
                    SQL.Add("select distinct XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                    SQL.Add(" from XLXSBJDMX");
                    SQL.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID1 and XLXSJGBMX_XLXHID=XLXSBJDMX_XLXHID and XLXSJGBMX_XLGGID=XLXSBJDMX_XLGGID");
                    SQL.Add("                    and XLXSJGBMX_XLBZID=XLXSBJDMX_XLBZID and XLXSJGBMX_DYDJID=XLXSBJDMX_DYDJID");
                    SQL.Add(" left join XLXSJGBCLQD on XLXSJGBCLQD_JGBID=:pJGBID1 and XLXSJGBCLQD_XH=XLXSJGBMX_XH");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                    SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                    SQL.Add(" order by XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("piMinXH").Value = iMinXH;
                    SQL.ParamByName("pJGBID1").Value = sJGBID1;
                }
            }  //end 核价单丢到出需要再计算
           
            // ds1 is kept after the loop: only a non-empty result lets the roll-up merge into the
            // new list's detail rows run.
            DataSet ds1 = dberp.OpenDataSet(SQL);
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)//循环更新单价类型与单价分配时间明细的物料去价格 
            {
                String sJGCZBID = ds1.Tables[0].Rows[i]["XLXSJGBCLQD_JGCZBID"].ToString().Trim();
                String sJGCZBBBID = ds1.Tables[0].Rows[i]["XLXSJGBCLQD_JGCZBBBID"].ToString().Trim();
                String sJJFPSJ = ds1.Tables[0].Rows[i]["XLXSJGBCLQD_JJFPSJ"].ToString().Trim();

                #region ------------1，得到与计价价格表计价参照表相关的所有列，缓存成数组当中；并且生成更新的语句  ----------
                String sFirstCLQD = "";
                String sBJHQ = ""; //单价链接物料是否要取核价单的物料价格
                SQL.Clear();
                // Each row names one price column label CLQDL of the old list for this group.
                // Ordering by the label fixes the order in which the pivot columns and the price
                // terms are generated below.
                SQL.Add("select XLXSJGBYLLM_CLQDL,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ ");
                SQL.Add(" from XLXSJGBYLLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYLLM_BJCLID");
                SQL.Add(" where XLXSJGBYLLM_JGBID=:pJGBID1");
                SQL.Add("   and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                SQL.Add("   and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                SQL.Add("   and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add(" order by XLXSJGBYLLM_CLQDL");
                SQL.ParamByName("pJGBID1").Value = sJGBID1;
                SQL.ParamByName("pJJFPSJ").Value = sJJFPSJ;
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet ds2 = dberp.OpenDataSet(SQL);
                SQL.Clear();

                // The source of this MERGE pivots the mapped material prices into one row per
                // group. Each label gives two columns: CLJG{n} from the untaxed WSJG and HSJG{n}
                // from the taxed HSJG. Here n is the label with 第 and 列 removed, so a label 第3列
                // gives CLJG3 and HSJG3.
                SQL.Add(" merge into XLXSJGBCLQD a ");
                SQL.Add(" using  ");
                SQL.Add(" (");
                SQL.Add("  select XLXSJGBYLLM_JGBID as JGBID, XLXSJGBYLLM_JJFPSJ as JJFPSJ, XLXSJGBYLLM_JGCZBID as JGCZBID, XLXSJGBYLLM_JGCZBBBID as JGCZBBBID,");

                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    sFirstCLQD = ds2.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                    sBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    // The SUM over the CASE keeps only materials with this label, and isnull makes
                    // a material with no price change count as 0. Every generated item ends in a
                    // comma.
                    SQL.Add(string.Format(" sum(case when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end) as CLJG{1},",
                        sFirstCLQD, sFirstCLQD.Replace("第", "").Replace("列", "")));
                    SQL.Add(string.Format(" sum(case when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end) as HSJG{1},",
                        sFirstCLQD, sFirstCLQD.Replace("第", "").Replace("列", "")));
                }
                // The constant MJBZ column closes the trailing comma of the last generated column,
                // so the select list stays valid even when ds2 has no rows.
                SQL.Add("   ' ' as MJBZ ");
                SQL.Add("  from XLXSJGBYLLM ");
                SQL.Add("  left join (");
                if (sBJDID.Trim().Equals(""))  //核价单丢到出需要再计算
                {
                    // Without a quote, the change per material is the new list price (j3, sJGBID)
                    // minus the old list price (j1, sJGBID1), e.g. 52.30 against 50.00 gives 2.30.
                    // The comma join keeps only materials present in both lists.
                    SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                    SQL.Add("           j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG as XLXSCLHQ_HSJG,j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG as XLXSCLHQ_WSJG");
                    SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                    SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                    SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLXSJGBYLLM_BJCLID");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                }
                else  //核价单丢到出需要再计算
                {
                    // With a quote, a material that has its own XLXSBJDCLHQ row for that quote
                    // takes the quote's price minus the old list price. A material without such a
                    // row, or with a blank one, falls back to new minus old.
                    SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                    SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG) else (XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG) end as XLXSCLHQ_HSJG,");
                    SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG) else (XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG) end as XLXSCLHQ_WSJG ");
                    SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                    SQL.Add("              left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDIDD and XLXSBJDCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                    SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLXSJGBYLLM_BJCLID");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pBJDIDD").Value = sBJDID.Trim();
                }
                // These filters repeat those of the ds2 query, and the grouping gives one source
                // row per group. When ds2 is empty the source has no rows, so the MERGE changes
                // nothing.
                SQL.Add("  where XLXSJGBYLLM_JGBID=:pJGBID1");
                SQL.Add("    and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                SQL.Add("    and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                SQL.Add("    and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add("  group by XLXSJGBYLLM_JGBID,XLXSJGBYLLM_JJFPSJ,XLXSJGBYLLM_JGCZBID,XLXSJGBYLLM_JGCZBBBID");
                SQL.Add("   ) b ");
                SQL.Add(" on( ");
                // The ON clause ties the update to the old list's material rows (sJGBID1) of this
                // group, not to rows of the new list.
                SQL.Add("  a.XLXSJGBCLQD_JGBID=:pJGBID1 and a.XLXSJGBCLQD_JJFPSJ=:pJJFPSJ and a.XLXSJGBCLQD_JGCZBID=:pJGCZBID and a.XLXSJGBCLQD_JGCZBBBID=:pJGCZBBBID");
                SQL.Add(" and a.XLXSJGBCLQD_JGBID=b.JGBID and a.XLXSJGBCLQD_JJFPSJ=b.JJFPSJ and a.XLXSJGBCLQD_JGCZBID=b.JGCZBID and a.XLXSJGBCLQD_JGCZBBBID=b.JGCZBBBID ");
                #endregion

                #region ------------2，p把联接上面得到的列生产新的价格;  ----------

                SQL.Add(" ) ");
                // WSCLCBC becomes the sum, over the mapped columns, of the quantity column ZL{n}
                // times the untaxed change CLJG{n}. The closing 0 absorbs the last plus sign and
                // gives 0 when there are no terms.
                SQL.Add(" when matched then update set a.XLXSJGBCLQD_WSCLCBC= ");
                SQL.Add(" ( ");

                if (sJSBLFS.Equals("C1")) //分步取
                {
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sFirstCLQD = ds2.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                        sBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();

                        // In mode C1 each term is rounded up on its own to iXSWS decimals: scale
                        // by 10^iXSWS, apply RoundFix at 8 decimals, take CEILING and scale back.
                        // With iXSWS 2, ZL 1.5 and CLJG 1.111 give 1.6665, scaled 166.65, ceiling
                        // 167, result 1.67.
                        SQL.Add(string.Format("CEILING(RoundFix(XLXSJGBCLQD_ZL{0}*CLJG{0}*{1},8))/{1}+",
                            sFirstCLQD.Replace("第", "").Replace("列", ""),
                            Math.Pow(10.0, iXSWS)));
                    }
                }
                else
                {
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sFirstCLQD = ds2.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                        sBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();

                        // In any other mode the products are added unrounded, so the stored cost
                        // keeps full precision here.
                        SQL.Add(string.Format("XLXSJGBCLQD_ZL{0}*CLJG{0}+",
                            sFirstCLQD.Replace("第", "").Replace("列", "")));
                    }
                }           
                SQL.Add("0), ");

                // HSCLCBC is built the same way from the taxed changes HSJG{n}, with the same
                // per-term rounding in mode C1.
                SQL.Add(" a.XLXSJGBCLQD_HSCLCBC="); //税  分步取价
                SQL.Add(" ( ");
                if (sJSBLFS.Equals("C1")) //分步取
                {
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sFirstCLQD = ds2.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                        sBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();

                        SQL.Add(string.Format("CEILING(RoundFix(XLXSJGBCLQD_ZL{0}*HSJG{0}*{1},8))/{1}+",
                            sFirstCLQD.Replace("第", "").Replace("列", ""),
                            Math.Pow(10.0, iXSWS)));
                    }
                }
                else
                {
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sFirstCLQD = ds2.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                        sBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();

                        SQL.Add(string.Format("XLXSJGBCLQD_ZL{0}*HSJG{0}+",
                            sFirstCLQD.Replace("第", "").Replace("列", "")));
                    }
                }     
                SQL.Add("0) ");


                // The parameters are assigned once the whole text is built. pJGBID, and pBJDIDD
                // for a quote, were already set inside the subquery branches.
                SQL.ParamByName("pJGBID1").Value = sJGBID1;
                SQL.ParamByName("pJJFPSJ").Value = sJJFPSJ;
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                dberp.ExecSQL(SQL);
                #endregion
            } //end 循环更新单价类型与单价分配时间明细的物料去价格 

            // The roll-up into the new list's detail rows only runs when no quote id is given.
            if (sBJDID.Equals("")) //只有报价的时候，才可以计算汇总价格
            {
                // One server time stamps both the reset and the merge that follows.
                DateTime tDBServerTime = MISproUtils.GetServerTime();

                SQL.Clear();
                //更新汇总表的含税和无税的加价和折扣价格
                SQL.Add(" update XLXSJGBMX set XLXSJGBMX_WSJJ = 0, XLXSJGBMX_WSBJ = 0, XLXSJGBMX_HSJJ = 0, XLXSJGBMX_HSBJ = 0, XLXSJGBMX_WHR=:pWHR,XLXSJGBMX_WHRID=:pWHRID,XLXSJGBMX_WHSJ=:pWHSJ ");
                SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID ");
                SQL.Add("   and XLXSJGBMX_SYXH=0 ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = tDBServerTime;
                dberp.ExecSQL(SQL);
                if (ds1.Tables[0].Rows.Count > 0)//要分到各个物料名称上面
                {
                    //ORACLE的方式
                    
                    SQL.Clear();
                    // Copies the old list's material cost changes onto the new list's detail rows
                    // with the same XH, rounding them according to sJSBLFS.
                    SQL.Add(" merge into XLXSJGBMX a ");
                    SQL.Add(" using XLXSJGBCLQD b ");
                    SQL.Add(" on ( ");
                    SQL.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                    SQL.Add(" and XLXSJGBCLQD_JGBID=:pJGBID1 and XLXSJGBMX_XH=XLXSJGBCLQD_XH ");
                    SQL.Add("   and XLXSJGBMX_SYXH=0 ");
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");

                    // C1 and C2 round both JJ and BJ up to iXSWS decimals, e.g. 1.6665 with iXSWS
                    // 2 gives 1.67. isnull turns a missing cost into 0.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))  //分步取或者分明细取;  否则是四舍五入到小数几位
                    {
                        SQL.Add(string.Format("       XLXSJGBMX_WSJJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0)*{0},8))/{0},XLXSJGBMX_HSJJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0)*{0},8))/{0},",
                            Math.Pow(10.0, iXSWS)));
                        SQL.Add(string.Format("       XLXSJGBMX_WSBJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0)*{0},8))/{0},XLXSJGBMX_HSBJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0)*{0},8))/{0},",
                            Math.Pow(10.0, iXSWS)));
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        SQL.Add(string.Format("       XLXSJGBMX_WSJJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0)*{0},8))/{0},XLXSJGBMX_HSJJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0)*{0},8))/{0},",
                            Math.Pow(10.0, iXSWS)));
                        // C3 rounds BJ up to a multiple of 10: RoundFix to iXSWS decimals, divide
                        // by 10, CEILING, multiply by 10. So 1234.5 gives 123.45, then 124, then
                        // 1240.
                        SQL.Add(string.Format("       XLXSJGBMX_WSBJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0),{0})/10)*10,XLXSJGBMX_HSBJ=CEILING(RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0),{0})/10)*10,",
                            iXSWS.ToString().Trim()));
                    }
                    else
                    {
                        // Every other mode applies only RoundFix with iXSWS decimals to all four
                        // values, with no rounding up.
                        SQL.Add("       XLXSJGBMX_WSJJ=RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0),"+iXSWS+"),XLXSJGBMX_HSJJ=RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0),"+iXSWS+"),");
                        SQL.Add("       XLXSJGBMX_WSBJ=RoundFix(isnull(XLXSJGBCLQD_WSCLCBC,0),"+iXSWS+"),XLXSJGBMX_HSBJ=RoundFix(isnull(XLXSJGBCLQD_HSCLCBC,0),"+iXSWS+"),");
                    }
                    SQL.Add("       XLXSJGBMX_WHR=:pWHR, ");
                    SQL.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                    SQL.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");

                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pJGBID1").Value = sJGBID1;
                    SQL.ParamByName("pWHR").Value = sWHR;
                    SQL.ParamByName("pWHRID").Value = sWHRID;
                    SQL.ParamByName("pWHSJ").Value = tDBServerTime;
                    dberp.ExecSQL(SQL);
                }
               
                //循环目标报价，同名赋值 到目标报价物料价格中 
                SQL.Clear();
                // Matches each new-list row with SYXH=0 to the old-list row with the same XLXHID,
                // XLGGID, XLBZID and DYDJID. New rows with no such partner keep only the change
                // written above.
                SQL.Add(" merge into XLXSJGBMX tar ");
                SQL.Add(" using  ");
                SQL.Add(" (");
                SQL.Add("  select XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
                SQL.Add("  XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ, ");
                SQL.Add("  XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ from XLXSJGBMX ");
                SQL.Add("  where XLXSJGBMX_JGBID=:pOLDJGBID");
                SQL.Add("   ) sor ");
                SQL.Add(" on( ");
                SQL.Add("  tar.XLXSJGBMX_JGBID = :pNEWJGBID ");
                SQL.Add("  and sor.XLXSJGBMX_XLXHID = tar.XLXSJGBMX_XLXHID ");
                SQL.Add("  and sor.XLXSJGBMX_XLGGID = tar.XLXSJGBMX_XLGGID ");
                SQL.Add("  and sor.XLXSJGBMX_XLBZID = tar.XLXSJGBMX_XLBZID ");
                SQL.Add("  and sor.XLXSJGBMX_DYDJID = tar.XLXSJGBMX_DYDJID ");
                SQL.Add("  and tar.XLXSJGBMX_SYXH=0 ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set ");
                // Each set expression reads the values from before the merge, so JJ ends as the
                // newly computed change JJ plus the old list's JJ, and BJ likewise from BJ. For
                // example, a change of 1.67 plus an old 100.00 gives 101.67. This must run
                // after the merge above, which writes the change into tar's JJ and BJ.
                SQL.Add(" tar.XLXSJGBMX_HSJJ = tar.XLXSJGBMX_HSJJ + sor.XLXSJGBMX_HSJJ,    ");
                SQL.Add(" tar.XLXSJGBMX_WSJJ = tar.XLXSJGBMX_WSJJ + sor.XLXSJGBMX_WSJJ,    ");
                SQL.Add(" tar.XLXSJGBMX_HSBJ = tar.XLXSJGBMX_HSBJ + sor.XLXSJGBMX_HSBJ,    ");
                SQL.Add(" tar.XLXSJGBMX_WSBJ = tar.XLXSJGBMX_WSBJ + sor.XLXSJGBMX_WSBJ   ");
                // pOLDJGBID is sJGBID1 and pNEWJGBID is sJGBID, the same direction used for the
                // price differences.
                SQL.ParamByName("pOLDJGBID").Value = sJGBID1;
                SQL.ParamByName("pNEWJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// Forwards to the overload below, with bYLZD set to false.
        /// </summary>
        public static void UpdateBjdDetailsByGs(TDatabase dberp, SqlBuilder SQL, String sTZQCPBJGS, String sBJDID, String sBJFLID, 
            int tmpXSWS, String sJCLLX, String sLJJCLLX, String sBJLJJCLLX, String sCPBJMRXSWS, String sXHList,
            int minBJDXH, bool bYBJ, bool bWG, bool bFWG, String sTLcpList, DateTime tWHSJCondition)
        {
            UpdateBjdDetailsByGs(dberp, SQL, sTZQCPBJGS, sBJDID, sBJFLID, tmpXSWS, sJCLLX, sLJJCLLX, sBJLJJCLLX, sCPBJMRXSWS, 
                sXHList, minBJDXH, bYBJ, bWG, bFWG, sTLcpList, tWHSJCondition, false);
        }

        public static void UpdateBjdDetailsByGs(TDatabase dberp, SqlBuilder SQL, String sTZQCPBJGS, String sBJDID, String sBJFLID,
            int tmpXSWS, String sJCLLX, String sLJJCLLX, String sBJLJJCLLX, String sCPBJMRXSWS, String sXHList,
            int minBJDXH, bool bYBJ, bool bWG, bool bFWG, String sTLcpList, DateTime tWHSJCondition, bool bYLZD)
        {
            // Passes every argument through to UpdateQuoteDetailByFormula and adds a trailing 0.
            UpdateQuoteDetailByFormula(dberp, SQL, sTZQCPBJGS, sBJDID, sBJFLID, tmpXSWS, sJCLLX, sLJJCLLX, sBJLJJCLLX, sCPBJMRXSWS, 
                sXHList, minBJDXH, bYBJ, bWG, bFWG, sTLcpList, tWHSJCondition, bYLZD, 0);
 
        }
    }
}
