/*
 * Computes per-factor surcharge values for a cable quote line from four rule tables, the 3, E, G
 * and F families, with each method returning a dictionary from factor ID to value. Each method
 * queries the rule rows that match the quote category, the product attributes and the quantity
 * band, ranks them from most to least specific, and keeps the first row it sees for each factor
 * ID. For JJ-type factors the value is divided by one plus the BJU055 session rate when the quote
 * is not cost included. A value is kept only when the unit from GetsJSDW is M, Km or a key of
 * GetLenJLDWTD; otherwise the factor is stored as 0. Finally, every factor that InitdicYZZ lists
 * for the family and that no row supplied is added with 0.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using System.Data;
using BraraRia.N_MISPRO.Model;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
    ///  报价单报价规则相关的元素值计算工具函数集
	/// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 获取报价要素值-增值(传入接口使用该方法)
        /// </summary>
        /// <param name="sBJFLID">报价分类ID</param>
        /// <param name="fBJSL">报价数量</param>
        /// <param name="sXLXHID">型号ID</param>
        /// <param name="sXLGGID">规格ID</param>
        /// <param name="sXLBZID">工艺ID</param>
        /// <param name="sDYDJID">定价等级ID</param>
        /// <param name="sBJDJLDW">报价单价量单位</param>
        /// <param name="sBJU003">接收参数单价量单位</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ3(string sBJFLID, double fBJSL, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003,string sBJDID)
        {
            // sJSDW is derived from both the quote's unit and the interface unit, and every add
            // below tests it against "M", "Km" and the keys of dicLenJDW to decide between the
            // rule value and 0.
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJDW = GetLenJLDWTD();
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();

            // 判断型号产品用途是否在2016版的产品用途里
            bool Flag1 = CMISproDataBase.ExistsRecord("DBERP", string.Format("select XLXHB_CPYT from XLXHB where XLXHB_XLXHID ='{0}' and XLXHB_CPYT in (select XLXSBJDYZZ3BSY1_CPYT from XLXSBJDYZZ3BSY1)", EscapeSqlLiteral(sXLXHID)));

            // 判断型号规格工艺定价等级是否在2016版的口径里
            bool Flag2 = CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ3BSY2  where  XLXSBJDYZZ3BSY2_XLXHID ='{0}' and XLXSBJDYZZ3BSY2_XLGGID='{1}'     and XLXSBJDYZZ3BSY2_XLBZID='{2}' and XLXSBJDYZZ3BSY2_DYDJID='{3}' ", EscapeSqlLiteral(sXLXHID), EscapeSqlLiteral(sXLGGID), EscapeSqlLiteral(sXLBZID), EscapeSqlLiteral(sDYDJID)));

            // 判断方案类别是否在2016新版本后继续沿用
            bool Flag3 = CMISproDataBase.ExistsRecord("DBERP", string.Format("select XLXHB_XLJBXHID from XLXHB where XLXHB_XLXHID ='{0}' and XLXHB_XLJBXHID in (select XLXSBJDYZZ3BSY3_XLJBXHID from XLXSBJDYZZ3BSY3 where 1=1)", EscapeSqlLiteral(sXLXHID)));


            // If any of the three checks finds a record, no rule rows are read and the result
            // holds only the zero entries added from InitdicYZZ at the end. The checks format
            // escaped values into the SQL text, while the main query below binds parameters
            // instead.
            if (!Flag1 && !Flag2 && !Flag3)
            {
                TDatabase xDB = TContextDatabases.GetDatabase("DBERP");

                SqlBuilder tsql = new SqlBuilder(xDB);
                tsql.Add("select XLXSBJDYZZ3_YZZ,XLXSBJDYZZ3_YZID,XLXSTZYZ_JJFS, ");

                // PX ranks a row by how specific it is: 1 when both product use and grade class
                // are set, 2 for product use only, 3 for grade class only and 4 for neither.
                // Ordering by PX first means the loop meets the most specific row for a factor
                // before any others.
                tsql.Add(" case  WHEN XLXSBJDYZZ3_CPYT<>' ' and XLXSBJDYZZ3_DYDJFL<>' ' then 1");
                tsql.Add("      WHEN XLXSBJDYZZ3_CPYT<>' ' and XLXSBJDYZZ3_DYDJFL=' ' then 2 ");
                tsql.Add("      WHEN XLXSBJDYZZ3_CPYT=' ' and XLXSBJDYZZ3_DYDJFL<>' ' then 3 ");
                tsql.Add("      WHEN XLXSBJDYZZ3_CPYT=' ' and XLXSBJDYZZ3_DYDJFL=' ' then 4 END AS PX,XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL ");


                tsql.Add(" from XLXSBJDYZZ3,XLXSTZYZ ");
                tsql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ3_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID and XLXSTZYZ_MXBH='BJD'");
                // Only factors linked to the quote category through XLXSBJFLYZ are returned.
                tsql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                // Quantity band: the lower bound is inclusive, the upper bound is exclusive, and
                // an upper bound of 0 means no limit. For example, a band of 100 to 500 matches
                // 100 and 499.9 but not 500, and a band of 100 to 0 matches any quantity from 100
                // up.
                tsql.Add("   and XLXSBJDYZZ3_BJSLXX<=:pBJSL and ((XLXSBJDYZZ3_BJSLSX<>0 and XLXSBJDYZZ3_BJSLSX>:pBJSL) or XLXSBJDYZZ3_BJSLSX=0)");
                // A single-space product use in the rule acts as a wildcard; otherwise it must
                // equal the product use that XLXHB gives for the model.
                tsql.Add("   and (XLXSBJDYZZ3_CPYT =' ' or XLXSBJDYZZ3_CPYT = (select XLXHB_CPYT from XLXHB where XLXHB_XLXHID = :pXLXHID))");

                // Grade class follows the same rule: a blank value matches any grade, otherwise it
                // must equal the class that XLDYDJB gives for the passed grade ID.
                tsql.Add("   and (XLXSBJDYZZ3_DYDJFL =' ' or XLXSBJDYZZ3_DYDJFL = (select XLDYDJB_DYDJFL from XLDYDJB where XLDYDJB_DYDJID = :pDYDJID)) ");

                tsql.Add(" order by  PX,XLXSBJDYZZ3_YZID");

                // sBJFLID is trimmed before binding, so a null category ID throws here; the other
                // IDs are bound exactly as passed.
                tsql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                tsql.ParamByName("pBJSL").Value = fBJSL;
                tsql.ParamByName("pXLXHID").Value = sXLXHID;
                tsql.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet xDataSet = xDB.OpenDataSet(tsql);

                CMISproSession xSession = CMISproSessionManager.GetCurrentSession();
                // BJU055 is read as a percentage, so "13" gives 0.13. An empty or missing option
                // gives 0, which sets bFSJFS and turns off the division below. A non-numeric
                // option makes double.Parse throw.
                double fXSS = string.IsNullOrEmpty(xSession.GetOption(100860000, "BJU055")) ? 0 : double.Parse(xSession.GetOption(100860000, "BJU055")) / 100;
                bool bFSJFS = fXSS == 0;

                // When IsCostIncluded reports true for the quote, JJ values are never divided by
                // the rate.
                bool bSFHS = IsCostIncluded(sBJDID);
                for (int i = 0; i < xDataSet.Tables[0].Rows.Count; i++)
                {
                    double fYZZ = CMISproConvert.StrToFloat(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZZ"].ToString());
                    // Only JJ-type factors are adjusted. They are first multiplied by the GetHSBL
                    // ratio for this unit pair and product, then divided by 1 + rate and rounded
                    // to 6 decimals. For example, 113 with ratio 1 and rate 0.13 becomes 100.
                    if (xDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        fYZZ = fYZZ * GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        if (!bSFHS && !bFSJFS)
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + fXSS), 6);
                    }
                    // The four PX branches do the same thing. Because rows arrive sorted by PX,
                    // the first row stored for a factor ID is the most specific one, and any later
                    // rows for that ID are ignored. A row whose PX is not 1 to 4 is skipped.
                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                    {
                        if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim()))
                        {
                            // When the unit is not length-type the factor is still stored, as 0,
                            // and this entry also keeps later, less specific rows for the same ID
                            // from being used.
                            if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), fYZZ);
                            else
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), 0);
                        }
                    }
                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                    {
                        if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim()))
                        {
                            if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), fYZZ);
                            else
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), 0);
                        }
                    }
                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                    {
                        if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim()))
                        {
                            if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), fYZZ);
                            else
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), 0);
                        }
                    }
                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                    {
                        if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim()))
                        {
                            if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), fYZZ);
                            else
                                dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZ3_YZID"].ToString().Trim(), 0);
                        }
                    }
                }
            }
            // Adds 0 for every family "3" factor that InitdicYZZ lists for the category and that
            // no row supplied, leaving existing values unchanged, so callers always get these keys
            // even when the query was skipped or returned nothing.
            Dictionary<string, double> dicYZZ_APP = InitdicYZZ(sBJFLID, "3");
            foreach (string sYZID in dicYZZ_APP.Keys)
            {
                if (!dicYZZ.ContainsKey(sYZID))
                {
                    dicYZZ.Add(sYZID, 0);
                }
            }
            return dicYZZ;
        }
        /// <summary>
        /// 获取报价单元素值-额外(传入接口使用该方法)
        /// </summary>
        /// <param name="sBJFLID">报价分类ID</param>
        /// <param name="sXLXHID">型号ID</param>
        /// <param name="sDYDJID">定价等级ID</param>
        /// <param name="fZXJM">最小尺寸</param>
        /// <param name="fBJSL">报价数量</param>
        /// <param name="sBJDJLDW">报价单价量单位</param>
        /// <param name="sBJU003">接口报价参数单价量单位</param>
        /// <param name="sXLGGID">规格ID</param>
        /// <param name="sXLBZID">标准ID</param>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZE(string sBJFLID, string sXLXHID, string sDYDJID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID,string sBJDID)
        {
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJDW = GetLenJLDWTD();
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();

            // 判断型号产品用途是否在2016版的产品用途里
            bool Flag1 = CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID ='{0}' and XLXHB_CPYT in (select XLXSBJDYZZEBSY1_CPYT from XLXSBJDYZZEBSY1)", EscapeSqlLiteral(sXLXHID)));

            // 判断型号的基本型号是否在2016版的口径里
            bool Flag2 = CMISproDataBase.ExistsRecord("DBERP", string.Format("select XLXHB_XLJBXHID from XLXHB where XLXHB_XLXHID ='{0}' and XLXHB_XLJBXHID in (select XLXSBJDYZZEBSY2_XLJBXHID from XLXSBJDYZZEBSY2 where 1=1)", EscapeSqlLiteral(sXLXHID)));


            // As in the 3 family, a hit in either check skips the rule query, and only the
            // zero-padded factors are returned.
            if (!Flag1 && !Flag2)
            {
                TDatabase xDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(xDB);
                tsql.Clear();
                tsql.Add("select XLXSBJDYZZE_YZZ,XLXSBJDYZZE_YZID,XLXSBJDYZZE_XLXHID,XLXSBJDYZZE_DYDJID,XLXSTZYZ_JJFS, ");

                // A row with a blank model but a set grade ranks after model rows and before fully
                // generic rows.
                tsql.Add("   case  WHEN XLXSBJDYZZE_XLXHID<>' ' and XLXSBJDYZZE_DYDJID<>' '  then 1 ");
                tsql.Add("   WHEN XLXSBJDYZZE_XLXHID<>' ' and XLXSBJDYZZE_DYDJID=' '  then 2 ");
                tsql.Add("   WHEN XLXSBJDYZZE_XLXHID=' ' and XLXSBJDYZZE_DYDJID<>' '  then 3 ");
                tsql.Add("   WHEN XLXSBJDYZZE_XLXHID=' ' and XLXSBJDYZZE_DYDJID=' '  then 4 ");
                tsql.Add("end as PX ");


                tsql.Add(" from XLXSBJDYZZE,XLXSTZYZ");
                tsql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZE_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZE_YZID and XLXSTZYZ_MXBH='BJD'");
                tsql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                // In this family the rule matches the model ID and grade ID directly rather than
                // attributes looked up from them; a blank value in either column matches anything.
                tsql.Add("   and (XLXSBJDYZZE_XLXHID=' ' or XLXSBJDYZZE_XLXHID=:pXLXHID)");
                tsql.Add("   and (XLXSBJDYZZE_DYDJID=' ' or XLXSBJDYZZE_DYDJID=:pDYDJID)");
                // The minimum-size band is inclusive at both ends, while the quantity band on the
                // next line excludes its upper bound; 0 means open in both. For example, a band of
                // 10 to 25 accepts fZXJM 25, but as a quantity band it does not accept 25.
                tsql.Add("   and XLXSBJDYZZE_ZXJMXX<=:pZXJM and ((XLXSBJDYZZE_ZXJMSX<>0 and XLXSBJDYZZE_ZXJMSX>=:pZXJM) or XLXSBJDYZZE_ZXJMSX=0)");
                tsql.Add("   and XLXSBJDYZZE_BJSLXX<=:pBJSL and ((XLXSBJDYZZE_BJSLSX<>0 and XLXSBJDYZZE_BJSLSX>:pBJSL) or XLXSBJDYZZE_BJSLSX=0)");
                tsql.Add(" order by PX,XLXSBJDYZZE_YZID");
                tsql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                tsql.ParamByName("pXLXHID").Value = sXLXHID;
                tsql.ParamByName("pDYDJID").Value = sDYDJID;
                tsql.ParamByName("pZXJM").Value = fZXJM;
                tsql.ParamByName("pBJSL").Value = fBJSL;
                DataSet xDataSet = xDB.OpenDataSet(tsql);
                CMISproSession xSession = CMISproSessionManager.GetCurrentSession();
                double fXSS = string.IsNullOrEmpty(xSession.GetOption(100860000, "BJU055")) ? 0 : double.Parse(xSession.GetOption(100860000, "BJU055")) / 100;
                bool bFSJFS = fXSS == 0;

                bool bSFHS = IsCostIncluded(sBJDID);
                for (int i = 0; i < xDataSet.Tables[0].Rows.Count; i++)
                {
                    double fYZZ = CMISproConvert.StrToFloat(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZE_YZZ"].ToString());
                    // JJ factors here only get the tax division; unlike the 3 family, no GetHSBL
                    // ratio is applied.
                    if (xDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        if (!bSFHS && !bFSJFS)
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + fXSS), 6);
                    }
                    // There is no PX test here; ordering by PX alone makes the first row for each
                    // factor ID the most specific one.
                    if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZE_YZID"].ToString().Trim()))
                    {
                        if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                            dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZE_YZID"].ToString().Trim(), fYZZ);
                        else
                            dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZE_YZID"].ToString().Trim(), 0);
                    }
                }
            }
            // Pads with 0 the family "E" factors of the category that have no value yet.
            Dictionary<string, double> dicYZZ_APP = InitdicYZZ(sBJFLID, "E");
            foreach (string sYZID in dicYZZ_APP.Keys)
            {
                if (!dicYZZ.ContainsKey(sYZID))
                {
                    dicYZZ.Add(sYZID, 0);
                }
            }

            return dicYZZ;
        }
        /// <summary>
        /// 获取接口要素值
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sXXJGID"></param>
        /// <param name="fZXJM"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZG(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003,string sBJDID)
        {
            // Unlike the 3 and E families, there is no presence check, so the rule query always
            // runs.
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJDW = GetLenJLDWTD();
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();

            // sDTCLID stays empty when the model ID is not found in XLXHB.
            string sDTCLID = "";

            // 根据型号ID获取导体材料ID
            TDatabase xDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(xDB);
            tsql.Clear();
            tsql.Add(" select XLXHB_DTCLID,XLXHB_CPYT,XLXHB_XLTXID from XLXHB WHERE XLXHB_XLXHID =:pXLXHID ");
            tsql.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet dsCPYT = xDB.OpenDataSet(tsql);
            // Only column 0 (XLXHB_DTCLID) of the first row is read; the other selected columns
            // are not used.
            if (dsCPYT.Tables[0].Rows.Count > 0)
            {
                sDTCLID = dsCPYT.Tables[0].Rows[0][0].ToString().Trim();
            }

            tsql.Clear();
            tsql.Add("select XLXSBJDYZZG_YZZ,XLXSBJDYZZG_YZID,XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID,XLXSBJDYZZG_DYDJID,XLXSTZYZ_JJFS, ");

            // Rows for a specific conductor material (PX 1) rank ahead of rows with a blank
            // material (PX 2), which apply to any material.
            tsql.Add("   case  WHEN XLXSBJDYZZG_DTCLID<>' '  then 1 ");
            tsql.Add("   WHEN XLXSBJDYZZG_DTCLID=' '  then 2 ");
            tsql.Add("end as PX ");

            tsql.Add(" from XLXSBJDYZZG,XLXSTZYZ");
            tsql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZG_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZG_YZID and XLXSTZYZ_MXBH='BJD'");
            tsql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            tsql.Add("   and (XLXSBJDYZZG_DTCLID=' ' or XLXSBJDYZZG_DTCLID=:pDTCLID)");
            // Grade ID and XXJGID have no blank wildcard here and must match exactly; only the
            // material may be blank.
            tsql.Add("   and (XLXSBJDYZZG_DYDJID=:pDYDJID) and XLXSBJDYZZG_XXJGID=:pXXJGID ");
            tsql.Add("   and XLXSBJDYZZG_ZXJMXX<=:pZXJM and ((XLXSBJDYZZG_ZXJMSX<>0 and XLXSBJDYZZG_ZXJMSX>=:pZXJM) or XLXSBJDYZZG_ZXJMSX=0)");
            tsql.Add("   and XLXSBJDYZZG_BJSLXX<=:pBJSL and ((XLXSBJDYZZG_BJSLSX<>0 and XLXSBJDYZZG_BJSLSX>:pBJSL) or XLXSBJDYZZG_BJSLSX=0)");
            tsql.Add(" order by PX,XLXSBJDYZZG_YZID");
            tsql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            // sXXJGID is trimmed, so a null value throws; sDYDJID is bound as passed.
            tsql.ParamByName("pXXJGID").Value = sXXJGID.Trim();
            tsql.ParamByName("pDTCLID").Value = sDTCLID;
            tsql.ParamByName("pDYDJID").Value = sDYDJID;
            tsql.ParamByName("pZXJM").Value = fZXJM;
            tsql.ParamByName("pBJSL").Value = fBJSL;
            DataSet xDataSet = xDB.OpenDataSet(tsql);
            CMISproSession xSession = CMISproSessionManager.GetCurrentSession();
            double fXSS = string.IsNullOrEmpty(xSession.GetOption(100860000, "BJU055")) ? 0 : double.Parse(xSession.GetOption(100860000, "BJU055")) / 100;
            bool bFSJFS = fXSS == 0;

            bool bSFHS = IsCostIncluded(sBJDID);
            for (int i = 0; i < xDataSet.Tables[0].Rows.Count; i++)
            {
                double fYZZ = CMISproConvert.StrToFloat(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZG_YZZ"].ToString());
                // As in the E family, JJ factors get only the tax division, under the same
                // cost-included and zero-rate conditions.
                if (xDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    if (!bSFHS && !bFSJFS)
                        fYZZ = NumberUtils.RoundX(fYZZ / (1 + fXSS), 6);
                }

                // The first row for each factor ID wins, which is the material-specific one when
                // both kinds exist.
                if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZG_YZID"].ToString().Trim()))
                {
                    if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                        dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZG_YZID"].ToString().Trim(), fYZZ);
                    else
                        dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZG_YZID"].ToString().Trim(), 0);
                }
            }
            // Pads with 0 the family "G" factors of the category that have no value yet.
            Dictionary<string, double> dicYZZ_APP = InitdicYZZ(sBJFLID, "G");
            foreach (string sYZID in dicYZZ_APP.Keys)
            {
                if (!dicYZZ.ContainsKey(sYZID))
                {
                    dicYZZ.Add(sYZID, 0);
                }
            }
            return dicYZZ;
        }

        /// <summary>
        /// 获取报价费用项项目要素值
        /// </summary>
        /// <param name="BJFLID">报价分类ID</param>
        /// <param name="DYDJID">定价等级ID</param>
        /// <param name="XXJGID">行业价格ID</param>
        /// <param name="BJSL">报价数量</param>
        /// <param name="BJDJLDW">接收参数【报价单价量单位】</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZF(string sBJFLID, string sDYDJID, string sXXJGID, double fBJSL, string sBJDJLDW, string sBJU003,string sBJDID)
        {
            // Passes a single space as the model ID, so the material used for matching is whatever
            // GetDTCLIDByXLXHID returns for a blank model.
            return GetBJDYZZF(sBJFLID, " ", sDYDJID, sXXJGID, fBJSL, sBJDJLDW, sBJU003, sBJDID);
        }

        /// <summary>
        /// 获取报价费用项项目要素值
        /// </summary>
        /// <param name="BJFLID">报价分类ID</param>
        /// <param name="XLXHID"></param>
        /// <param name="DYDJID">定价等级ID</param>
        /// <param name="XXJGID">行业价格ID</param>
        /// <param name="BJSL">报价数量</param>
        /// <param name="BJDJLDW">接收参数【报价单价量单位】</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZF(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fBJSL, string sBJDJLDW, string sBJU003,string sBJDID)
        {
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);

            // 根据型号ID获取导体材料ID
            string sDTCLID = GetDTCLIDByXLXHID(sXLXHID);

            // Length-type unit keys used by the unit test in each add below.
            Dictionary<string, double> dicLenJDW = GetLenJLDWTD();

            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();
            double fHSBL = 1;
            CMISproSession xSession = CMISproSessionManager.GetCurrentSession();
            // Same rate reading as in the other families: a percentage from BJU055, with empty
            // giving 0 and turning off the division.
            double fXSS = string.IsNullOrEmpty(xSession.GetOption(100860000, "BJU055")) ? 0 : double.Parse(xSession.GetOption(100860000, "BJU055")) / 100;
            bool bFSJFS = fXSS == 0;

            bool bSFHS =IsCostIncluded(sBJDID);

            // fHSBL is set from GetJLDWHSBL_SL for the unit pair before any row is read, and it
            // scales every per-unit value below.
            fHSBL = GetJLDWHSBL_SL(sJSDW,sBJU003);
            TDatabase xDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(xDB);
            // Guards the division by fBJSL below. A quantity of 0 skips the query, and the result
            // then holds only zero entries.
            if (fBJSL != 0)
            {
                tsql.Clear();
                tsql.Add("select XLXSBJDYZZF_YZZ,XLXSBJDYZZF_YZID,XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DYDJID,XLXSTZYZ_JJFS, ");

                // There is no ELSE, so a row with a blank grade gets a NULL PX. It reads back as
                // empty text, matches neither branch below and never contributes.
                tsql.Add("   case  WHEN XLXSBJDYZZF_XXJGID<>' ' and XLXSBJDYZZF_DYDJID<>' '  then 1 ");
                tsql.Add("   WHEN XLXSBJDYZZF_DYDJID<>' ' and XLXSBJDYZZF_XXJGID=' '  then 2 ");
                tsql.Add("end as PX ");

                tsql.Add(" from XLXSBJDYZZF,XLXSTZYZ");
                tsql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZF_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZF_YZID and XLXSTZYZ_MXBH='BJD'");
                tsql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                tsql.Add("   and (XLXSBJDYZZF_XXJGID=' ' or XLXSBJDYZZF_XXJGID=:pXXJGID)");
                tsql.Add("   and (XLXSBJDYZZF_DYDJID=' ' or XLXSBJDYZZF_DYDJID=:pDYDJID)");
                // The conductor material must match exactly; there is no blank wildcard for it.
                tsql.Add("   and XLXSBJDYZZF_DTCLID=:pDTCLID ");
                tsql.Add("   and XLXSBJDYZZF_BJSLXX<=:pBJSL and ((XLXSBJDYZZF_BJSLSX<>0 and XLXSBJDYZZF_BJSLSX>:pBJSL) or XLXSBJDYZZF_BJSLSX=0)");
                tsql.Add(" order by PX,XLXSBJDYZZF_YZID");
                tsql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                tsql.ParamByName("pXXJGID").Value = sXXJGID;
                tsql.ParamByName("pDYDJID").Value = sDYDJID;
                tsql.ParamByName("pDTCLID").Value = sDTCLID;
                tsql.ParamByName("pBJSL").Value = fBJSL;
                DataSet xDataSet = xDB.OpenDataSet(tsql);

                for (int i = 0; i < xDataSet.Tables[0].Rows.Count; i++)
                {
                    double fYZZ = CMISproConvert.StrToFloat(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZZ"].ToString());

                    // JJ values get the tax division before they are spread over the quantity.
                    if (xDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        if (!bSFHS && !bFSJFS)
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + fXSS), 6);
                    }

                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                    {
                        // The row's trimmed grade and XXJGID are checked again against the
                        // arguments in code, on top of the SQL filter.
                        if (xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_DYDJID"].ToString().Trim().Equals(sDYDJID) && xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_XXJGID"].ToString().Trim().Equals(sXXJGID))
                        {
                            if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim()))
                            {
                                // The fee is spread over the quantity and then scaled. For
                                // example, a fee of 500, quantity 1000 and fHSBL 1 give 0.5,
                                // rounded to 6 decimals.
                                if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                    dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSBL, 6));
                                else
                                    dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                    // PX 2 rows, which have a blank XXJGID, only need the grade to match. They
                    // supply a factor only when no PX 1 row already did.
                    if (xDataSet.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                    {
                        if (xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_DYDJID"].ToString().Trim().Equals(sDYDJID))
                        {
                            if (!dicYZZ.ContainsKey(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim()))
                            {
                                // 当传入单位为m、Km。转换系数1000或1000000
                                if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJDW.ContainsKey(sJSDW))
                                    dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSBL, 6));
                                else
                                    dicYZZ.Add(xDataSet.Tables[0].Rows[i]["XLXSBJDYZZF_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                }
            }

            // Pads with 0 the family "F" factors of the category that have no value yet, including
            // every such factor when the quantity was 0.
            Dictionary<string, double> dicYZZ_APP = InitdicYZZ(sBJFLID, "F");
            foreach (string sYZID in dicYZZ_APP.Keys)
            {
                if (!dicYZZ.ContainsKey(sYZID))
                {
                    dicYZZ.Add(sYZID, 0);
                }
            }
            return dicYZZ;
        }
    }
}
