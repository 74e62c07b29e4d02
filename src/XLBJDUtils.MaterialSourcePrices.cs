/*
 * Works out material cost differences for quote lines and seeds a quote's own material and item
 * price rows. GetCLCB_JGE is a gate for quotes that do not have an ID yet. It returns a zeroed
 * result when the pricing method's catalog list leaves out the model's catalog, and otherwise
 * hands off to the overload without sBJFLID. GetCLCBC_JGBID3 builds SQL at run time that sums
 * weight times price difference over every material column of one price-list line.
 * InsertXLXSBJDCLHQ_WLHQ merges current material prices into the quote and then calls
 * InsertXLXSBJDWLHQbyBJDCLHQ. That call must come second, because it derives item prices from the
 * rows the first merge wrote. The last two methods share one caller-supplied database and
 * SqlBuilder, which each query clears before reuse.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
	public partial class XLBJDUtils
	{
		/// <summary>
		/// 判断某物料件法分类中 可供销型号是否在品目某分类中 既品目类中对应的型号组含有该可供销型号则禁售(2012年10月19日)
		/// </summary>
		/// <param name="sBJRQ">报价日期</param>
		/// <param name="sXLXHID">销售型号ID</param>
		/// <param name="sXLGGID">销售规格ID</param>
		/// <param name="sXLBZID">选项标准ID</param>
		/// <param name="sDYDJID">电源等级ID</param>
		/// <param name="sTBJCLID">铁壳物料ID</param>
		/// <param name="sLBJCLID">铝壳物料ID</param>
		/// <param name="sTJ">铁壳折算价格</param>
		/// <param name="sLJ">铝壳折算价格</param>
		/// <param name="bHSBZ">是否含税标志：True含税报价、False不含税报价</param>
		/// <param name="bExistBJDHQ">是否存在报价单行而调整行数据（物料件法物料行发生增减）</param>
		/// <param name="sBJDID">报价单ID</param>
		/// <param name="sBJFLID">物料件法ID</param>
		public static Dictionary<string, Double> GetCLCB_JGE(string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, bool bHSBZ, bool bExistBJDHQ, string sBJDID, string sBJFLID)
		{
			// Only a quote whose ID is the empty string goes through the catalog check. A null
			// sBJDID throws here, because Equals is called on it.
			if (sBJDID.Equals(""))
			{
				TDatabase DBERP=TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL=new SqlBuilder(DBERP);

                SQL.Clear();
                SQL.Add("select XLXSBJXHML_CPMLID ");
                SQL.Add("                         from XLXSBJXHML");
                // A row matches on the model with either this exact voltage or a blank (' ')
                // voltage. Sorting DYDJID descending puts a specific voltage ahead of the blank
                // row, as long as its ID sorts above a single space.
                SQL.Add("                         where (XLXSBJXHML_XLXHID=:pXLXHID and XLXSBJXHML_DYDJID=:pDYDJID) or (XLXSBJXHML_XLXHID=:pXLXHID and XLXSBJXHML_DYDJID=' ') ");
                SQL.Add("                         order by XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID desc");
                SQL.ParamByName("pXLXHID").Value = sXLXHID;
                SQL.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet adatasetCPML = DBERP.OpenDataSet(SQL);
                // With no catalog row, or with a blank catalog ID, nothing is banned and control
                // falls through to the normal calculation.
                if (adatasetCPML.Tables[0].Rows.Count > 0)
                { 
                    string sCPMLID = adatasetCPML.Tables[0].Rows[0]["XLXSBJXHML_CPMLID"].ToString().Trim();

                    if (!string.IsNullOrEmpty(sCPMLID))
                    { 
                        SQL.Clear();
                        SQL.Add("select  XLXSCPML_CPMLIDS ");
                        SQL.Add("                                from XLXSBJFL ");
                        SQL.Add("                                left join XLXSCPML on XLXSCPML_CPMLID=XLXSBJFL_CPMLID");
                        // The stored list is wrapped in commas so that every entry is matched
                        // whole. For example, list "A,B" becomes ",A,B,", which matches pattern
                        // "%,B,%". For ID B, "not like" is then false and no row comes back.
                        SQL.Add("                                where XLXSBJFL_BJFLID=:pBJFLID  and isnull(XLXSCPML_CPMLIDS,' ')<>' ' and ','||rtrim(ltrim(XLXSCPML_CPMLIDS))||',' not like :pCPMLID ");
                        SQL.ParamByName("pBJFLID").Value = sBJFLID;
                        SQL.ParamByName("pCPMLID").Value = "%," + sCPMLID + ",%";
                        DataSet adataset = DBERP.OpenDataSet(SQL);
                        // A row comes back only when the pricing method has a non-blank catalog
                        // list that lacks this catalog. The model then counts as banned, and both
                        // entries are returned as 0 without any price calculation.
                        if (adataset.Tables[0].Rows.Count > 0)
                        {
                            Dictionary<string, Double> dicCLCB_JGE = new Dictionary<string, Double>();
                            dicCLCB_JGE.Add("CLCB", 0);
                            dicCLCB_JGE.Add("JgIsZero", 0);

                            return dicCLCB_JGE;
                        }
                    }
                }              
			}
							                    		
		    // The same arguments, without sBJFLID, go to the overload that does the actual cost
		    // calculation.
		    return GetCLCB_JGE(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sTBJCLID, sLBJCLID, sTJ, sLJ, bHSBZ, bExistBJDHQ, sBJDID);
		}
		
		/// <summary>
		/// 物料件法物料行中，计算指定件法不同价格元素物料的价格
		/// 
		/// 在最后加了一个0.0，确保即使找不到对应的物料列，也不会返回一个NULL
		/// </summary>
		/// <param name="sJGBID3">价格表ID3</param>
		/// <param name="sJGBID1">价格表ID1</param>
		/// <param name="sJGBXH1">价格表型号ID1</param>
		public static Double GetCLCBC_JGBID3(string sJGBID3, string sJGBID1, string sJGBXH1, string sBJDID, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, bool bHSBZ, bool bExistBJDHQ, string sJSBLFS, int iXSWS)
		{
			// This stays 0 when the price-list line is not found, so callers never get a null.
			Double fCLCBC=0;
			
			TDatabase DBERP=TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL=new SqlBuilder(DBERP);
			
			SQL.Clear();
            // The first query reads the three keys of price-list line (sJGBID1, sJGBXH1). Only the
            // first row is used.
            SQL.Add("select XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ from XLXSJGBCLQD ");
            SQL.Add(" where XLXSJGBCLQD_JGBID=:pJGBID1");
            SQL.Add("   and XLXSJGBCLQD_XH=:pJGBXH1");
            SQL.Add(" order by XLXSJGBCLQD_XH");
            SQL.ParamByName("pJGBID1").Value=sJGBID1;
            SQL.ParamByName("pJGBXH1").Value=sJGBXH1;
            DataSet adatasetJGBCLQD = DBERP.OpenDataSet(SQL);
            if (adatasetJGBCLQD.Tables[0].Rows.Count > 0)
            {
            	//获取时间戳
                string sJGCZBID=adatasetJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID=adatasetJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JGCZBBBID"].ToString().Trim();
                string sJJFPSJ=adatasetJGBCLQD.Tables[0].Rows[0]["XLXSJGBCLQD_JJFPSJ"].ToString().Trim();
                string sCLQDL="";


                SQL.Clear();
                // This lists the material columns (CLQDL) configured for exactly that key set,
                // sorted by column label. Each row adds one term to the sum and one pivot column
                // below.
                SQL.Add("select XLXSJGBYLLM_CLQDL,XLXSJGBYLLM_BJCLID,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ from XLXSJGBYLLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYLLM_BJCLID");
                SQL.Add(" where XLXSJGBYLLM_JGBID=:pJGBID1");
                SQL.Add("   and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                SQL.Add("   and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                SQL.Add("   and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add(" order by XLXSJGBYLLM_CLQDL");
                SQL.ParamByName("pJGBID1").Value=sJGBID1;
                SQL.ParamByName("pJJFPSJ").Value=sJJFPSJ;
                SQL.ParamByName("pJGCZBID").Value=sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value=sJGCZBBBID;
                DataSet adataset = DBERP.OpenDataSet(SQL);
                
                    // The outer SELECT sums ZLn*CLJGn over the listed columns. CLJGn comes from
                    // the pivot subquery that is joined further down.
                    SQL.Clear();
                    SQL.Add("select XLXSJGBCLQD_XH,");
                    SQL.Add(" (");
                    // In mode C1, each term is rounded up to iXSWS decimals before summing. For
                    // example, with iXSWS=2 and ZL1*CLJG1=3.14159: 314.159 is rounded to 8 places,
                    // CEILING gives 315, and dividing by 100 gives 3.15.
                    if (sJSBLFS.Equals("C1"))
                    { 
                        for (int ii = 0; ii < adataset.Tables[0].Rows.Count; ii++)
                        {
                            sCLQDL = adataset.Tables[0].Rows[ii]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                            // Stripping 第 and 列 from the label yields the column suffix. For
                            // example, label 第3列 gives XLXSJGBCLQD_ZL3 and CLJG3, so the label
                            // must map to an existing ZL column.
                            SQL.Add(string.Format("CEILING(RoundFix(XLXSJGBCLQD_ZL{0}*CLJG{0}*{1},8))/{1}+", sCLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                        }                    
                    }
                    else
                    {
                        for (int ii=0;ii<adataset.Tables[0].Rows.Count;ii++)
                        {
                            sCLQDL = adataset.Tables[0].Rows[ii]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                            SQL.Add(string.Format("XLXSJGBCLQD_ZL{0}*CLJG{0}+", sCLQDL.Replace("第", "").Replace("列", "")));
        			    }
				    }
					// The final 0.0 absorbs the trailing '+' of the last term. With no material
					// columns, the whole expression is just (0.0).
					SQL.Add("0.0) as CLCBC ");
				    SQL.Add("from XLXSJGBCLQD ");
				    SQL.Add("left join (");
				    SQL.Add("  select XLXSJGBYLLM_JGBID as JGBID, XLXSJGBYLLM_JJFPSJ as JJFPSJ, XLXSJGBYLLM_JGCZBID as JGCZBID, XLXSJGBYLLM_JGCZBBBID as JGCZBBBID,");
				    for (int ii=0;ii<adataset.Tables[0].Rows.Count;ii++)
				    { 					
					    sCLQDL = adataset.Tables[0].Rows[ii]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
					    // This pivots the material rows into one CLJGn column per label. Only rows
					    // of that label contribute, and a null price counts as 0.
					    SQL.Add(string.Format(" sum(case when XLXSJGBYLLM_CLQDL='{0}' then isnull(CLJG,0.0) else 0.0 end) as CLJG{1},", sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
				    }
				    // This literal closes the select list after the trailing comma of the last
				    // CLJG column.
				    SQL.Add("   ' ' as MJBZ ");
				    SQL.Add("  from XLXSJGBYLLM ");
				    // When the quote already has its own saved material prices, those take
				    // precedence over price table 3.
				    if (bExistBJDHQ)
				    { 
                    SQL.Add("  left join (");
                    SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                    // bHSBZ chooses between the tax-inclusive (HSJG) and tax-exclusive (WSJG)
                    // price columns throughout.
                    if (bHSBZ)
					    SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG) else (XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG) end as CLJG ");
                    else
					    SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG) else (XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG) end as CLJG ");
                    // j1 and j3 pair the same material in price tables 1 and 3. CLJG is the
                    // table-3 price, or the quote's saved price if one exists, minus the table-1
                    // base price.
                    SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                    SQL.Add("              left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID3");
                    SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLXSJGBYLLM_BJCLID");
                    SQL.ParamByName("pBJDID").Value=sBJDID;
 				    }
                    else
				    { 
                    // Without saved quote prices, the iron-shell and aluminium-shell prices passed
                    // in as sTJ and sLJ replace the table-3 price for those materials and for
                    // materials derived from them.
                    SQL.Add("      left join ");
                    SQL.Add("      (");
                    SQL.Add("        select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                    if (bHSBZ)
				    { 
                    // The WHEN branches are checked in order: direct iron, direct aluminium,
                    // derived from iron, derived from aluminium, then table 3. For example, with
                    // sTJ=50, JGBL1=0.2, HSJGF=3 and a base of 10, a material derived from iron
                    // gives 50*0.2+3-10=3.
                    SQL.Add("case when isnull(j3.XLXSCLHQ_BJCLID,' ')<>' ' and j3.XLXSCLHQ_BJCLID=:pTBJCLID then :pTJ-j1.XLXSCLHQ_HSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_BJCLID,' ')<>' ' and j3.XLXSCLHQ_BJCLID=:pLBJCLID then :pLJ-j1.XLXSCLHQ_HSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_JGYBJCLID1,' ')<>' ' and j3.XLXSCLHQ_JGYBJCLID1=:pTBJCLID then :pTJ*j3.XLXSCLHQ_JGBL1+j3.XLXSCLHQ_HSJGF-j1.XLXSCLHQ_HSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_JGYBJCLID1,' ')<>' ' and j3.XLXSCLHQ_JGYBJCLID1=:pLBJCLID then :pLJ*j3.XLXSCLHQ_JGBL1+j3.XLXSCLHQ_HSJGF-j1.XLXSCLHQ_HSJG");
				    SQL.Add("                   else j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG end as CLJG ");
				    }
                    else
				    { 
                    SQL.Add("case when isnull(j3.XLXSCLHQ_BJCLID,' ')<>' ' and j3.XLXSCLHQ_BJCLID=:pTBJCLID then :pTJ-j1.XLXSCLHQ_WSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_BJCLID,' ')<>' ' and j3.XLXSCLHQ_BJCLID=:pLBJCLID then :pLJ-j1.XLXSCLHQ_WSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_JGYBJCLID1,' ')<>' ' and j3.XLXSCLHQ_JGYBJCLID1=:pTBJCLID then :pTJ*j3.XLXSCLHQ_JGBL1+j3.XLXSCLHQ_WSJGF-j1.XLXSCLHQ_WSJG");
                    SQL.Add("     when isnull(j3.XLXSCLHQ_JGYBJCLID1,' ')<>' ' and j3.XLXSCLHQ_JGYBJCLID1=:pLBJCLID then :pLJ*j3.XLXSCLHQ_JGBL1+j3.XLXSCLHQ_WSJGF-j1.XLXSCLHQ_WSJG");
                    SQL.Add("                   else j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG end as CLJG ");
				    }
                    SQL.Add("         from XLXSCLHQ j1,XLXSCLHQ j3");
                    SQL.Add("         left join XLXSBJCL on XLXSBJCL_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("         where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID3");
                    SQL.Add("           and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                    SQL.Add("       ) jj on XLXSCLHQ_BJCLID=XLXSJGBYLLM_BJCLID");
                    // These parameters are bound only in this branch, because only this SQL text
                    // refers to them. The material IDs are trimmed, and the prices are converted
                    // from strings.
                    SQL.ParamByName("pTBJCLID").Value=sTBJCLID.Trim();
                    SQL.ParamByName("pLBJCLID").Value=sLBJCLID.Trim();
                    SQL.ParamByName("pTJ").Value=CMISproConvert.StrToFloat(sTJ);
                    SQL.ParamByName("pLJ").Value=CMISproConvert.StrToFloat(sLJ);
               		}
                    // The pivot is grouped per price-list key so it yields one row, which is then
                    // joined back to the line on all four keys.
                    SQL.Add("  where XLXSJGBYLLM_JGBID=:pJGBID1");
                    SQL.Add("    and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                    SQL.Add("    and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                    SQL.Add("    and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add("  group by XLXSJGBYLLM_JGBID,XLXSJGBYLLM_JJFPSJ,XLXSJGBYLLM_JGCZBID,XLXSJGBYLLM_JGCZBBBID");
                    SQL.Add(") JGCZBCLHQ on JGBID=XLXSJGBCLQD_JGBID and JJFPSJ=XLXSJGBCLQD_JJFPSJ and JGCZBID=XLXSJGBCLQD_JGCZBID and JGCZBBBID=XLXSJGBCLQD_JGCZBBBID ");
                    // This is the same line as the first query, so the result is normally one row
                    // whose CLCBC is the cost difference.
                    SQL.Add("where XLXSJGBCLQD_JGBID=:pJGBID1 and XLXSJGBCLQD_XH=:pJGBXH1");
                    SQL.ParamByName("pJGBID1").Value=sJGBID1;
                    SQL.ParamByName("pJGBXH1").Value=sJGBXH1;
                    SQL.ParamByName("pJGBID3").Value=sJGBID3;
                    SQL.ParamByName("pJJFPSJ").Value=sJJFPSJ;
                    SQL.ParamByName("pJGCZBID").Value=sJGCZBID;
                    SQL.ParamByName("pJGCZBBBID").Value=sJGCZBBBID;
                    DataSet adatasetCLHQ = DBERP.OpenDataSet(SQL);
                    if (adatasetCLHQ.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row's CLCBC is converted. With no rows the result stays
                        // 0.
                        fCLCBC=CMISproConvert.StrToFloat(adatasetCLHQ.Tables[0].Rows[0]["CLCBC"].ToString());
                    }

            }

			return fCLCBC; 

		}	
		
		/// <summary>
		/// 功能 产品报价单配置单时往配置单物料来源表
		/// </summary>
		public static void InsertXLXSBJDCLHQ_WLHQ(TDatabase dberp, SqlBuilder SQL, string sBJDHQLY, string sBJDID, string sBJRQ, bool bHSBZ, string sTBJCLID, string sLBJCLID, Double fTJ, Double fLJ, string sWHR, string sWHRID)
		{
		    // Only source value "2" does anything. Any other value writes neither material nor
		    // item rows.
		    if (sBJDHQLY.Equals("2")) //2－逐项维护 
		    {
		    	// The class's BJCLPriceDecimal value is spliced into each RoundFix call as the
		    	// number of decimals for both stored prices.
		    	string sDecimal = BJCLPriceDecimal.ToString().Trim();
		    	
            	SQL.Clear();
                SQL.Add(" merge into XLXSBJDCLHQ tag ");
                SQL.Add(" using (   ");
                // Here fTJ and fLJ are tax-inclusive, so the tax-exclusive price is derived by
                // dividing out the material's VAT rate. For example, 113 with ZZSL=13 gives
                // 113/1.13=100, and the inclusive price is stored as given.
                if (bHSBZ) //含税报价
				{
		        SQL.Add("        select :pBJDID as BJDID, BJCLID,");
		        SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}/(1+ZZSL/100.0)",fTJ));
		        SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}/(1+ZZSL/100.0)",fLJ));
		        // A material derived from iron or aluminium takes the shell price times its ratio
		        // JGBL1, plus its fixed surcharge. The price used is tax-exclusive for CLJG and
		        // inclusive for HSJG.
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
		        SQL.Add("                   else XLXSCLHQ_WSJG end," + sDecimal + ") as CLJG,");
		        SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
		        SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}",fLJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
		        SQL.Add("                   else XLXSCLHQ_HSJG end," + sDecimal + ") as HSJG, ");
		        SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
		        SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
		        SQL.Add("         from XLXSCLHQ,");
		        SQL.Add("              (");
		        // For each material that is not flagged TYBZ='Y' in price table 'ZZZZZZZZ', this
		        // finds the latest start date (YXQS) that is on or before the quote date, with an
		        // end date that is null or not earlier.
		        SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
		        SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
		        SQL.Add("                 from XLXSCLHQ");
		        SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
		        SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
		        SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) ");
		        SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
		        SQL.Add("               ) a");
		        // Joining back on that maximum start date keeps the one price row in force on the
		        // quote date.
		        SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
		        SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
		        SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
				}
                else
				{
		        // Here fTJ and fLJ are tax-exclusive, so the inclusive price multiplies by
		        // (1+ZZSL/100). For example, 100 with ZZSL=13 gives 113.
		        SQL.Add("        select :pBJDID as BJDID, BJCLID,");
		        SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
		        SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}",fLJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
		        SQL.Add("                   else XLXSCLHQ_WSJG end," + sDecimal + ") as CLJG, ");
		        SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}*(1+ZZSL/100.0)", fTJ));
		        SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}*(1+ZZSL/100.0)",fLJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
		        SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
		        SQL.Add("                   else XLXSCLHQ_HSJG end," + sDecimal + ") as HSJG, ");
		        SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
		        SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
		        SQL.Add("         from XLXSCLHQ,");
		        SQL.Add("              (");
		        SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
		        SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
		        SQL.Add("                 from XLXSCLHQ");
		        SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
		        SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
		        SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) ");
		        SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
		        SQL.Add("               ) a");
		        SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
		        SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
		        SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS"); 
				} 
		        SQL.Add(" ) sor ");
		        // The merge only inserts when the quote has no row for the material yet. Existing
		        // quote prices are left as they are, so repeated calls never overwrite them.
		        SQL.Add(" on ( tag.XLXSBJDCLHQ_BJDID = :pBJDID and tag.XLXSBJDCLHQ_BJCLID = sor.BJCLID ) ");
		        SQL.Add(" when not matched then ");
		        SQL.Add(" insert (XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
		        SQL.Add(" XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1,XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
		        SQL.Add(" values (sor.BJDID,sor.BJCLID,sor.CLJG,sor.HSJG,sor.XLXSCLHQ_WSJGF,sor.XLXSCLHQ_HSJGF,");
		        SQL.Add(" sor.XLXSCLHQ_JGYBJCLID1,sor.XLXSCLHQ_WSJG1,sor.XLXSCLHQ_HSJG1,sor.XLXSCLHQ_JGBL1,");
		        SQL.Add(" :pWHR,:pWHRID,:pWHSJ) ");
		        SQL.ParamByName("pBJRQ").Value=sBJRQ;
		        SQL.ParamByName("pBJDID").Value=sBJDID;
		        SQL.ParamByName("pTBJCLID").Value=sTBJCLID;
		        SQL.ParamByName("pLBJCLID").Value=sLBJCLID;
		        SQL.ParamByName("pWHR").Value=sWHR;
		        SQL.ParamByName("pWHRID").Value=sWHRID;
		        // The maintenance timestamp is the server's local current time.
		        SQL.ParamByName("pWHSJ").Value=DateTime.Now;
		        dberp.ExecSQL(SQL);
		        
		        // This must run after the merge above, because item prices are derived from the
		        // quote material rows just written.
		        InsertXLXSBJDWLHQbyBJDCLHQ(dberp, SQL, sBJDID, sBJRQ, sWHR, sWHRID);
            }
		}		
		
		/// <summary>
		/// 功能 保存报价单物料行价格后插入物料来源表
		/// 参数1 报价单ID
		/// 参数2 报价日期
		/// 参数3 维护人
		/// 参数4 维护人ID
		/// </summary>
		public static void InsertXLXSBJDWLHQbyBJDCLHQ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJRQ, string sWHR, string sWHRID)
		{
			//清缓存
            SQL.Clear();
            // This merges item (WLID) price rows for the quote. Like the material merge, it only
            // inserts items that are missing, so prices already stored for the quote stay.
            SQL.Add("merge into XLXSBJDWLHQ ");
            SQL.Add("using ");
            SQL.Add("( ");
		    SQL.Add("select :pBJDID as BJDID,XLXSBJCLWL_WLID as WLID, ");
		    // If the item's source material has a quote price, the item price is that price times
		    // JGBL1 plus the item's surcharge. Otherwise the item's own current list price is
		    // used. For example, 100*0.5+2=52. A missing item price row yields 0 plus the
		    // quote-based part.
		    SQL.Add("case when XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_WSJG,0) else isnull(XLXSBJDCLHQ_WSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_WSJGF,0) end as WSJG, ");
		    SQL.Add("case when XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_HSJG,0) else isnull(XLXSBJDCLHQ_HSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_HSJGF,0) end as HSJG, ");
		    SQL.Add("isnull(XLXSWLHQ_WSJGF,0) as WSJGF,isnull(XLXSWLHQ_HSJGF,0) as HSJGF, ");
		    SQL.Add("isnull(XLXSBJDCLHQ_WSJG,0) as WSJG1,isnull(XLXSBJDCLHQ_HSJG,0) as HSJG1,isnull(XLXSWLHQ_JGBL1,0) as JGBL1,isnull(XLXSWLHQ_JGYBJCLID1,' ') as JGYBJCLID1 ");
		    SQL.Add("from XLXSBJCLWL ");
		    SQL.Add("left join ");
		    SQL.Add(" (select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
		    SQL.Add("         XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1,XLXSWLHQ_JGBL1 ");
		    SQL.Add("   from XLXSWLHQ,");
		    SQL.Add("   (");
		    // This picks each item's latest price in force on the quote date, among rows with a
		    // blank (' ') price-table ID.
		    SQL.Add("    select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS");
		    SQL.Add("     from XLXSWLHQ");
		    SQL.Add("    where XLXSWLHQ_JGBID=' '");
		    SQL.Add("      and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null)");
		    SQL.Add("     group by XLXSWLHQ_WLID");
		    SQL.Add("   ) a ");
		    SQL.Add("  where XLXSWLHQ_JGBID=' ' ");
		    SQL.Add("  and XLXSWLHQ_WLID=WLID ");
		    SQL.Add("  and XLXSWLHQ_YXQS=maxYXQS ");
		    SQL.Add(" ) c on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
		    SQL.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
		    // The quote price is looked up by the material's JGYBJCLID, the material it derives
		    // from, and not by its own BJCLID.
		    SQL.Add("left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
		    // Only items whose material has BJHQ='2' and a non-blank JGYBJCLID get rows.
		    SQL.Add("where XLXSBJCL_BJHQ = '2' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' ");
		    
		    // Matching is on quote ID plus item ID. Items already present are skipped.
		    SQL.Add(") B on (XLXSBJDWLHQ_BJDID=B.BJDID and XLXSBJDWLHQ_WLID=B.WLID) ");
            SQL.Add("when not matched then ");
            SQL.Add("insert (XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJGF,");
            SQL.Add("XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_JGBL1,");
            SQL.Add("XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHSJ) ");
            SQL.Add("values (B.BJDID,B.WLID,B.WSJG,B.HSJG,B.WSJGF,B.HSJGF,");
            SQL.Add("B.JGYBJCLID1,B.WSJG1,B.HSJG1,B.JGBL1,");
            SQL.Add(":pWHR,:pWHRID,:pWHSJ) ");
		    SQL.ParamByName("pBJRQ").Value=sBJRQ;
		    SQL.ParamByName("pBJDID").Value=sBJDID;
		    SQL.ParamByName("pWHR").Value=sWHR;
		    SQL.ParamByName("pWHRID").Value=sWHRID;
		    SQL.ParamByName("pWHSJ").Value=DateTime.Now;
		    dberp.ExecSQL(SQL);	
		}				
	}
}
