/*
 * Loads saved named-query settings and fills pick lists for a quotation screen, all from the DBERP
 * database. The two named-query methods run the same union: the user's own or public queries, plus
 * queries granted to the user's roles. They read only the first row in MR, PX, NQXH order and
 * parse fixed flag substrings from NQCONDITION into an MNamedQuery, with fixed fallback values.
 * The list methods build SQL text, narrowed by GetOption strings and the session user, and pass it
 * to setCodeList, which turns each row's CodeID and CodeMC columns into a CodeInfo item.
 * GetXSYXXbyKH calls GetXSYBMLXFS for contact and department, and CheckXSHT combines
 * GetContractControlCode with CheckModuleNew.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BraraRia.N_MODEL.ModelBase.BOBase
    {
        #region 取默认查询语句

        /// <summary>
        /// 查询
        /// </summary>
        public MNamedQuery GetMNamedQuery(int NMDID, string sNQCLASSNAME)
        {
            // Every branch below sets NQNAME, JCHZFS, JCHZFSMC, XSJCMX and XSJCXJ, so callers
            // always get all five filled.
            MNamedQuery result = new MNamedQuery();

            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);


            TSQL.Clear();
            // MR is 1 for a default query and 2 otherwise. PX is 1 for a private query and 2 for a
            // public one. Sorting by MR, PX, NQXH puts defaults first, then the user's own before
            // public ones, then NQXH order. For example, a private default (MR 1, PX 1) comes
            // before a public default (MR 1, PX 2).
            TSQL.Add("select NQNAME,NQCONDITION,case when ISNULL(NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH  ");
            TSQL.Add("  from NAMEDQUERY ");
            TSQL.Add(" where (NQUSRID = :pUSERID or ISNULL(NQPUBLIC,'N') = 'Y' ) ");
            TSQL.Add("   and NQMDID = :pMDID ");
            TSQL.Add("   and NQCLASSNAME = :pClassName ");
            // The second branch adds queries granted through NAMEDQUERYMX to any role that
            // USERROLE links to pRYID. Because this is union all, the same query can appear twice,
            // but only the first row is read.
            TSQL.Add(" union all ");
            TSQL.Add(" select NAMEDQUERY.NQNAME,NQCONDITION,case when ISNULL(NAMEDQUERY.NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NAMEDQUERY.NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH ");
            TSQL.Add(" from NAMEDQUERY,NAMEDQUERYMX,USERROLE ");
            TSQL.Add(" where NAMEDQUERY.NQCLASSNAME = NAMEDQUERYMX.NQCLASSNAME and NAMEDQUERY.NQMDID = NAMEDQUERYMX.NQMDID and NAMEDQUERY.NQNAME =NAMEDQUERYMX.NQNAME  and URROLEID =  ROID ");
            TSQL.Add(" and URUSERID = :pRYID ");
            TSQL.Add(" and NAMEDQUERY.NQMDID = :pMDID ");
            TSQL.Add(" and NAMEDQUERY.NQCLASSNAME = :pClassName ");
            TSQL.Add(" order by MR,PX,NQXH ");
            // Two different session identifiers are bound: the trimmed UserId matches the owner
            // column, and RYID matches USERROLE's user column.
            TSQL.ParamByName("pUSERID").Value = tSession.UserId.Trim();
            TSQL.ParamByName("pMDID").Value = NMDID;
            TSQL.ParamByName("pClassName").Value = sNQCLASSNAME;
            TSQL.ParamByName("pRYID").Value = tSession.RYID;

            DataSet DS = DB.OpenDataSet(TSQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                // Rows are sorted by MR first, so if the top row has MR 2, no row in the set is a
                // default. In that case the fixed fallback values are used instead of any saved
                // query.
                if (DS.Tables[0].Rows[0]["MR"].ToString().Trim().Equals("1"))
                {
                    result.NQNAME = DS.Tables[0].Rows[0]["NQNAME"].ToString().Trim();
                    string sNQCONDITION = DS.Tables[0].Rows[0]["NQCONDITION"].ToString().Trim();

                    // Settings are found by substring search in the saved condition text. HZFS=1
                    // is checked before HZFS=2, and text with neither pattern falls back to "1"
                    // and "产品目录". For example, a condition containing "HZFS=2^产品用途" yields JCHZFS
                    // "2".
                    if (sNQCONDITION.Contains("HZFS=1^产品目录"))
                    {
                        result.JCHZFS = "1";
                        result.JCHZFSMC = "产品目录";
                    }
                    else if (sNQCONDITION.Contains("HZFS=2^产品用途"))
                    {
                        result.JCHZFS = "2";
                        result.JCHZFSMC = "产品用途";
                    }
                    else
                    {
                        result.JCHZFS = "1";
                        result.JCHZFSMC = "产品目录";
                    }


                    // Only an explicit "False^N" turns the flag off. A missing or unrecognised
                    // value gives "Y", so XSJCMX and XSJCXJ default to on.
                    if (sNQCONDITION.Contains("XSMX=False^N"))
                        result.XSJCMX = "N";
                    else if (sNQCONDITION.Contains("XSMX=True^Y"))
                        result.XSJCMX = "Y";
                    else
                        result.XSJCMX = "Y";

                    if (sNQCONDITION.Contains("XSXJ=False^N"))
                        result.XSJCXJ = "N";
                    else if (sNQCONDITION.Contains("XSXJ=True^Y"))
                        result.XSJCXJ = "Y";
                    else
                        result.XSJCXJ = "Y";
                }
                else
                {
                    // These fallback values match the no-row branch below and both branches of
                    // GetMNamedQueryByNQNAME; change them together.
                    result.NQNAME = "";
                    result.JCHZFS = "1";
                    result.JCHZFSMC = "产品目录";
                    result.XSJCMX = "Y";
                    result.XSJCXJ = "Y";
                }
            }
            else
            {
                result.NQNAME = "";
                result.JCHZFS = "1";
                result.JCHZFSMC = "产品目录";
                result.XSJCMX = "Y";
                result.XSJCXJ = "Y";
            }
            return result;
        }

        //查询
        public MNamedQuery GetMNamedQueryByNQNAME(int NMDID, string sNQCLASSNAME, string sNQNAME)
        {
            MNamedQuery result = new MNamedQuery();

            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);


            // The query is the same as in GetMNamedQuery, plus an NQNAME filter on both sides of
            // the union.
            TSQL.Clear();
            TSQL.Add("select NQNAME,NQCONDITION,case when ISNULL(NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH  ");
            TSQL.Add("  from NAMEDQUERY ");
            TSQL.Add(" where (NQUSRID = :pUSERID or ISNULL(NQPUBLIC,'N') = 'Y' ) ");
            TSQL.Add("   and NQMDID = :pMDID ");
            TSQL.Add("   and NQCLASSNAME = :pClassName ");
            TSQL.Add("   and NQNAME = :pNQNAME ");
            TSQL.Add(" union all ");
            TSQL.Add(" select NAMEDQUERY.NQNAME,NQCONDITION,case when ISNULL(NAMEDQUERY.NQPUBLIC,'N') = 'Y' then 2 else 1 end as PX,case when ISNULL(NAMEDQUERY.NQDEFAULT,'N') = 'Y' then 1 else 2 end as MR,NQXH ");
            TSQL.Add(" from NAMEDQUERY,NAMEDQUERYMX,USERROLE ");
            TSQL.Add(" where NAMEDQUERY.NQCLASSNAME = NAMEDQUERYMX.NQCLASSNAME and NAMEDQUERY.NQMDID = NAMEDQUERYMX.NQMDID and NAMEDQUERY.NQNAME =NAMEDQUERYMX.NQNAME  and URROLEID =  ROID ");
            TSQL.Add(" and URUSERID = :pRYID ");
            TSQL.Add(" and NAMEDQUERY.NQMDID = :pMDID ");
            TSQL.Add(" and NAMEDQUERY.NQCLASSNAME = :pClassName ");
            TSQL.Add(" and NAMEDQUERY.NQNAME = :pNQNAME ");
            TSQL.Add(" order by MR,PX,NQXH ");
            TSQL.ParamByName("pUSERID").Value = tSession.UserId.Trim();
            TSQL.ParamByName("pMDID").Value = NMDID;
            TSQL.ParamByName("pClassName").Value = sNQCLASSNAME;
            TSQL.ParamByName("pNQNAME").Value = sNQNAME;
            TSQL.ParamByName("pRYID").Value = tSession.RYID;

            DataSet DS = DB.OpenDataSet(TSQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                // Unlike GetMNamedQuery, the first row is applied even if it is not flagged as
                // default, because the caller has already named the query.
                result.NQNAME = DS.Tables[0].Rows[0]["NQNAME"].ToString().Trim();
                string sNQCONDITION = DS.Tables[0].Rows[0]["NQCONDITION"].ToString().Trim();

                if (sNQCONDITION.Contains("HZFS=1^产品目录"))
                {
                    result.JCHZFS = "1";
                    result.JCHZFSMC = "产品目录";
                }
                else if (sNQCONDITION.Contains("HZFS=2^产品用途"))
                {
                    result.JCHZFS = "2";
                    result.JCHZFSMC = "产品用途";
                }
                else
                {
                    result.JCHZFS = "1";
                    result.JCHZFSMC = "产品目录";
                }

                if (sNQCONDITION.Contains("XSMX=False^N"))
                    result.XSJCMX = "N";
                else if (sNQCONDITION.Contains("XSMX=True^Y"))
                    result.XSJCMX = "Y";
                else
                    result.XSJCMX = "Y";

                if (sNQCONDITION.Contains("XSXJ=False^N"))
                    result.XSJCXJ = "N";
                else if (sNQCONDITION.Contains("XSXJ=True^Y"))
                    result.XSJCXJ = "Y";
                else
                    result.XSJCXJ = "Y";
            }
            else
            {
                // If no owned, public or role-granted query has this name, the same fallbacks as
                // GetMNamedQuery are returned with an empty NQNAME.
                result.NQNAME = "";
                result.JCHZFS = "1";
                result.JCHZFSMC = "产品目录";
                result.XSJCMX = "Y";
                result.XSJCXJ = "Y";
            }
            return result;
        }
        #endregion

        #region 报价数据加载
        /// <summary>
        /// Converts str to a double, rounds it to lenth places with RoundX, and right-pads the
        /// fraction with zeros to lenth digits. For example, with lenth 2, "3.1" becomes 3.1, then
        /// splits into "3" and "1", and returns "3.10". A whole number like "3" has no fraction
        /// part, so ms stays empty and the result is "3.00".
        /// </summary>
        private string Mround(string str, int lenth)
        {
            double i = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(str);
            i = BraraRia.N_MISPRO.Utility.NumberUtils.RoundX(i, lenth);
            string result = i.ToString().Trim();
            int m = 1; string zhengshu = "", ms = "";
            // The first piece is the integer part. Any later piece overwrites ms, so only the last
            // piece after a dot is kept.
            foreach (string s in result.Split('.'))
            {
                if (m == 1) zhengshu = s;
                else ms = s;
                m++;
            }
            // PadRight only adds zeros and never shortens; RoundX above is what limits the number
            // of digits.
            ms = ms.PadRight(lenth, '0');
            result = zhengshu + "." + ms;
            return result;
        }

        /// <summary>
        /// 获取报价分类
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetBJFLList()
        {
            List<CodeInfo> result = new List<CodeInfo>();

            // Rows whose XLXSBJFL_TYBZ is 'Y' are left out, and so is any class that has at least
            // one XLXSBJFLKH row.
            string sSQL = "select rtrim(XLXSBJFL_BJFLID) as CodeID ,rtrim(XLXSBJFL_BJFLMC) as CodeMC from XLXSBJFL where 1=1 and isnull(XLXSBJFL_TYBZ,'N') <> 'Y'  ";
            sSQL += " and not exists(select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID=XLXSBJFL_BJFLID) ";
            // A non-empty BJU012 option restricts the ids through GetWhereEqual; an empty option
            // lists every remaining class.
            string XLXSBJFL = GetOption("BJU012");
            if (!XLXSBJFL.Equals(""))
            {
                sSQL += "and  " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", XLXSBJFL);
            }
            // Results are ordered by XLXSBJFL_XSXH first and by id only to break ties.
            sSQL += "order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ";
            setCodeList(sSQL, ref result);
            return result;
        }

        /// <summary>
        /// 获取销售单位
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetXSDWList()
        {
            List<CodeInfo> result = new List<CodeInfo>();

            // The list follows the same pattern as GetBJFLList: rows flagged 'Y' in GS_TYBZ are
            // dropped, and a non-empty KZZXU003 option restricts GS_SYDWID.
            string sSQL = "select rtrim(GS_SYDWID) as CodeID,rtrim(GS_GSMC) as CodeMC from GS where 1=1 and isnull(GS_TYBZ,'N')<>'Y' ";
            string GS = GetOption("KZZXU003");
            if (!GS.Equals(""))
            {
                sSQL += "and  " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("GS_SYDWID", GS);
            }
            sSQL += "order by GS_SYDWID  ";
            setCodeList(sSQL, ref result);
            return result;
        }

        /// <summary>
        /// 获取部门列表
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetBJGSBMList(string sSYDWID)
        {
            List<CodeInfo> CodeList = new List<CodeInfo>();

            // distinct removes repeated id/name pairs. Rows flagged 'Y' in BM_TYBZ are excluded,
            // and a non-empty HJU006 option restricts BM_BMID.
            string sSQL = "select distinct rtrim(BM_BMID) as CodeID, BM_MC as CodeMC from BM   ";
            sSQL += " where 1=1 and isnull(BM_TYBZ,'N')<>'Y' ";
            string QXBM = GetOption("HJU006");
            if (!QXBM.Equals(""))
            {
                sSQL += "and  " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("BM_BMID", QXBM);
            }
            // A null or empty sSYDWID lists departments of every unit. Otherwise the trimmed value
            // is matched with single quotes doubled.
            if (!string.IsNullOrEmpty(sSYDWID))
                sSQL += " and BM_SYDWID = '" + sSYDWID.Trim().Replace("'", "''") + "'";
            sSQL += " order by rtrim(BM_BMID) ";
            setCodeList(sSQL, ref CodeList);
            return CodeList;
        }

        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetKHList(string sKH, string sKHLY)
        {
            // HJU038 decides which customers the user may see. "ZJ" keeps rows whose owner equals
            // the session UserName, and "BM" keeps owners who are XSY rows in the user's RzBmId
            // department. Any other value adds no restriction. GetXSYXXbyKH applies the same rule.
            string xsywxgkhql = GetOption("HJU038").Trim();
            List<CodeInfo> result = new List<CodeInfo>();
            string sSQL = "";
            // sKHLY "KHXX" reads the KHXX table keyed by KHXX_CRMKHID. Any other value reads KH,
            // which also drops rows flagged 'Y' in KH_TYBZ.
            if (sKHLY.Equals("KHXX"))
            {
                sSQL = "select rtrim(KHXX_CRMKHID) as CodeID , KHXX_MC as CodeMC from KHXX   ";
                sSQL += " where 1=1 ";
                if (xsywxgkhql.Trim().Equals("ZJ"))
                {
                    sSQL += string.Format(" and KHXX_FZR='{0}'", tSession.UserName.Trim().Replace("'", "''"));
                }
                else if (xsywxgkhql.Trim().Equals("BM"))
                {
                    sSQL += string.Format(" and KHXX_FZR in (select XSY_TXY from XSY where XSY_BMID='{0}')", BraraRia.N_MISPRO.TableCache.UserUtils.GetUser(tSession.UserId).RzBmId);
                }
                // An empty sKH adds no name filter. Otherwise sKH is matched as a substring of the
                // name with like, with single quotes doubled.
                if (!sKH.Equals(""))
                {
                    sSQL += "and  KHXX_MC like '%" + sKH.Replace("'", "''") + "%' ";
                }
                sSQL += " order by KHXX_CRMKHID ";
            }
            else
            {
                sSQL = "select rtrim(KH_KHID) as CodeID , KH_MC as CodeMC from KH   ";
                sSQL += " where 1=1 and isnull(KH_TYBZ,'N') <> 'Y'  ";
                if (xsywxgkhql.Trim().Equals("ZJ"))
                {
                    sSQL += string.Format("  and KH_TXY='{0}'", tSession.UserName.Trim().Replace("'", "''"));
                }
                else if (xsywxgkhql.Trim().Equals("BM"))
                {
                    sSQL += string.Format("  and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", BraraRia.N_MISPRO.TableCache.UserUtils.GetUser(tSession.UserId).RzBmId);
                }
                if (!sKH.Equals(""))
                {
                    sSQL += "and  KH_MC like '%" + sKH.Replace("'", "''") + "%' ";
                }
                sSQL += " order by KH_KHID ";
            }

            setCodeList(sSQL, ref result);
            return result;
        }

        /// <summary>
        /// 获取项目列表
        /// </summary>
        /// <param name="sXM"></param>
        /// <param name="sXMLY"></param>
        /// <returns></returns>
        public List<CodeInfo> GetXMList(string sXM, string sXMLY)
        {
            List<CodeInfo> result = new List<CodeInfo>();
            string sSQL = "";
            // Only "YXXM" builds a query. Any other source has no project pick list, so the
            // list comes back empty.
            if (sXMLY.Equals("YXXM"))
            {
                sSQL = "select rtrim(YXXM_XMID) as CodeID , YXXM_MC as CodeMC from YXXM   ";
                sSQL += " where 1=1 ";
                // An empty sXM lists every YXXM row. Otherwise it is matched as a substring of
                // YXXM_MC.
                if (!sXM.Equals(""))
                {
                    sSQL += "and  YXXM_MC like '%" + sXM.Replace("'", "''") + "%' ";
                }
                sSQL += " order by YXXM_XMID ";
            }
            // The guard stops setCodeList from running an empty command when sXMLY is not "YXXM".
            if (!sSQL.Equals("")) setCodeList(sSQL, ref result);
            return result;
        }

        public List<CodeInfo> GetXMSZDSFList()
        {
            List<CodeInfo> result = new List<CodeInfo>();

            // Only XZQH rows whose XZQH_FID is '86' are listed, with XZQH_PROVINCE as the display
            // name.
            string strSelectCommand = "select rtrim(XZQH_XZQHID) as CodeID ,rtrim(XZQH_PROVINCE) as CodeMC from XZQH where 1=1 and XZQH_FID = '86'  ";
            strSelectCommand += "order by  rtrim(XZQH_XZQHID)";
            // A blank CodeInfo is added before setCodeList appends the rows, so the list always
            // starts with one empty entry.
            CodeInfo c = new CodeInfo();
            result.Add(c);
            setCodeList(strSelectCommand, ref result);

            return result;
        }

        public List<CodeInfo> GetXMSZDCSList(string sFID)
        {
            List<CodeInfo> result = new List<CodeInfo>();
            // A blank or whitespace sFID returns an empty list with no blank first entry.
            // Otherwise the list is a blank entry followed by the XZQH children of sFID.
            if (!sFID.Trim().Equals(""))
            {
                string strSelectCommand = "select rtrim(XZQH_XZQHID) as CodeID ,rtrim(XZQH_CITY) as CodeMC from XZQH where 1=1 and XZQH_FID = '" + sFID.Replace("'", "''") + "'  ";
                strSelectCommand += "order by  rtrim(XZQH_XZQHID)";
                CodeInfo c = new CodeInfo();
                result.Add(c);
                setCodeList(strSelectCommand, ref result);
            }
            return result;
        }

        /// <summary>
        /// 获取默认城市
        /// </summary>
        /// <param name="sFID"></param>
        /// <returns></returns>
        public CodeInfo GetMRXMSZCS(string sFID)
        {
            CodeInfo result = new CodeInfo();
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            TSQL.Add("select rtrim(XZQH_XZQHID) as CodeID ,rtrim(XZQH_CITY) as CodeMC from XZQH where 1=1 and XZQH_FID = :pFID   ");
            // A null sFID is bound as an empty string rather than passed as null.
            TSQL.ParamByName("pFID").Value = sFID ?? "";
            DataSet DS = DB.OpenDataSet(TSQL);
            if (DS.Tables[0].Rows.Count > 0)
            {
                // A city is returned only when sFID has exactly one child. Zero or several matches
                // leave the new CodeInfo unchanged, so no default is picked.
                if (DS.Tables[0].Rows.Count == 1)
                {
                    result.CodeID = DS.Tables[0].Rows[0]["CodeID"].ToString().Trim();
                    result.CodeMC = DS.Tables[0].Rows[0]["CodeMC"].ToString().Trim();
                }
            }
            return result;

        }

        /// <summary>
        /// 获取销售员
        /// </summary>
        /// <returns></returns>
        public List<CodeInfo> GetXSYList()
        {
            List<CodeInfo> CodeList = new List<CodeInfo>();

            // CodeID here is XSY_ZJM and CodeMC is XSY_TXY. Only rows not flagged 'Y' in XSY_TYBZ
            // are kept, and XSY_GH must equal the session UserId.
            string sSQL = "select XSY_ZJM as CodeID ,XSY_TXY as CodeMC from XSY left join BM on BM_BMID = XSY_BMID left join GS on GS_SYDWID = BM_SYDWID ";
            sSQL += " where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_GH ='" + tSession.UserId.Replace("'", "''") + "'";
            sSQL += " order by rtrim(BM_BMID) ";
            setCodeList(sSQL, ref CodeList);
            return CodeList;
        }

        /// <summary>
        /// 获取销售员部门信息
        /// </summary>
        /// <param name="sKH"></param>
        /// <param name="sOldKH"></param>
        /// <param name="sTXY"></param>
        /// <returns></returns>
        public XSYXX GetXSYXXbyKH(string sKH, string sOldKH, string sTXY)
        {
            XSYXX result = new XSYXX();
            // BGBZ becomes "Y" only when a matching customer row has a non-empty owner, so "N"
            // means the salesperson fields were not changed.
            result.BGBZ = "N";
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);

            string khjsly = "";
            // If the config has no CustomerSource, khjsly stays empty and the KH branch below is
            // used.
            BidFormConfig m = XLBJDUtils.GetQuotationConfig(100860061);
            if (!string.IsNullOrEmpty(m.CustomerSource))
                khjsly = m.CustomerSource;

            string xsywxgkhql = GetOption("HJU038").Trim();

            if (khjsly.Equals("KHXX"))
            {
                // The lookup runs only if sOldKH is empty, or if the old customer name belongs to
                // sTXY in KHXX. Otherwise the result keeps BGBZ "N" and leaves TXY, XSYZJM, LXFS
                // and XSYGSBM unset.
                if (BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format(
                    "select 1 from KHXX where KHXX_FZR = '{0}' and KHXX_MC = '{1}' ", (sTXY ?? "").Replace("'", "''"), (sOldKH ?? "").Replace("'", "''"))) || sOldKH.Equals(""))
                {
                    TSQL.Clear();
                    TSQL.Add(" select KHXX_FZR as KH_TXY,XSY_ZJM from KHXX ");
                    TSQL.Add(" left join XSY on XSY_TXY = KHXX_FZR ");
                    TSQL.Add(" where KHXX_MC = :pKHMC  ");
                    if (xsywxgkhql.Trim().Equals("ZJ"))
                    {
                        TSQL.Add(string.Format(" and KHXX_FZR='{0}'", tSession.UserName.Trim().Replace("'", "''")));
                    }
                    else if (xsywxgkhql.Trim().Equals("BM"))
                    {
                        TSQL.Add(string.Format(" and KHXX_FZR in (select XSY_TXY from XSY where XSY_BMID='{0}')", BraraRia.N_MISPRO.TableCache.UserUtils.GetUser(tSession.UserId).RzBmId));
                    }
                    // ISNULL(XSY_TYBZ,'N') sorts 'N' before 'Y', so owners with an active or
                    // missing XSY row come first, then lower KHXX_CRMKHID. Only the first row is
                    // used.
                    TSQL.Add(" order by ISNULL(XSY_TYBZ,'N'),KHXX_CRMKHID ");
                    TSQL.ParamByName("pKHMC").Value = sKH;
                    DataSet DS = DB.OpenDataSet(TSQL);

                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        // TXY and XSYZJM are copied even when empty. Contact details and BGBZ "Y"
                        // are set only for a non-empty owner.
                        string sTXYID = DS.Tables[0].Rows[0]["KH_TXY"].ToString().Trim();
                        string sZJM = DS.Tables[0].Rows[0]["XSY_ZJM"].ToString().Trim();
                        result.TXY = sTXYID;
                        result.XSYZJM = sZJM;
                        if (!sTXYID.Equals(""))
                        {
                            result.BGBZ = "Y";
                            // LXFS receives the phone number in CodeID, and XSYGSBM receives the
                            // "department id|department name" pair in CodeMC.
                            CodeInfo ResultXSYBMLXFS = GetXSYBMLXFS(sTXYID);
                            result.LXFS = ResultXSYBMLXFS.CodeID;
                            result.XSYGSBM = ResultXSYBMLXFS.CodeMC;
                        }
                    }
                }
            }
            else
            {
                // This is the KH counterpart of the check above, using KH_TXY and KH_MC.
                if (BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format(
"select 1 from KH where KH_TXY = '{0}' and KH_MC = '{1}' ", (sTXY ?? "").Replace("'", "''"), (sOldKH ?? "").Replace("'", "''"))) || sOldKH.Equals(""))
                {
                    TSQL.Clear();
                    TSQL.Add(" select KH_TXY,XSY_ZJM from KH ");
                    TSQL.Add(" left join XSY on XSY_TXY = KH_TXY ");
                    // Unlike the KHXX branch, customers flagged 'Y' in KH_TYBZ are excluded. Rows
                    // are ordered only by the salesperson flag, so order among equal rows is left
                    // to the database.
                    TSQL.Add(" where KH_MC=:pKHMC and isnull(KH_TYBZ,'N') <> 'Y' ");
                    if (xsywxgkhql.Trim().Equals("ZJ"))
                    {
                        TSQL.Add(string.Format("  and KH_TXY='{0}'", tSession.UserName.Trim().Replace("'", "''")));
                    }
                    else if (xsywxgkhql.Trim().Equals("BM"))
                    {
                        TSQL.Add(string.Format("  and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", BraraRia.N_MISPRO.TableCache.UserUtils.GetUser(tSession.UserId).RzBmId));
                    }
                    TSQL.Add(" order by ISNULL(XSY_TYBZ,'N')  ");
                    TSQL.ParamByName("pKHMC").Value = sKH;
                    DataSet DS = DB.OpenDataSet(TSQL);

                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        string sTXYID = DS.Tables[0].Rows[0]["KH_TXY"].ToString().Trim();
                        string sZJM = DS.Tables[0].Rows[0]["XSY_ZJM"].ToString().Trim();
                        result.TXY = sTXYID;
                        result.XSYZJM = sZJM;
                        if (!sTXYID.Equals(""))
                        {
                            result.BGBZ = "Y";
                            CodeInfo ResultXSYBMLXFS = GetXSYBMLXFS(sTXYID);
                            result.LXFS = ResultXSYBMLXFS.CodeID;
                            result.XSYGSBM = ResultXSYBMLXFS.CodeMC;
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// 获取销售员联系方式及部门
        /// </summary>
        /// <param name="sTXY"></param>
        /// <returns></returns>
        public CodeInfo GetXSYBMLXFS(string sTXY)
        {
            CodeInfo Result = new CodeInfo();

            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            // Only the first non-stopped XSY row for sTXY is read, in BM_SYDWID order. If there
            // are no rows, Result is returned unchanged.
            TSQL.Add(" select XSY_SJ,XSY_DH,XSY_BMID,BM_MC from XSY ");
            TSQL.Add(" left join BM on BM_BMID = XSY_BMID ");
            TSQL.Add(" where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_TXY = :pTXY");
            TSQL.Add(" order by BM_SYDWID ");
            TSQL.ParamByName("pTXY").Value = sTXY ?? "";
            DataSet DS = DB.OpenDataSet(TSQL);
            if (DS.Tables[0].Rows.Count > 0)
            {
                // CodeID takes XSY_SJ if it is not blank, otherwise XSY_DH, otherwise an empty
                // string.
                if (!string.IsNullOrEmpty(DS.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim()))
                    Result.CodeID = DS.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim();
                else if (!string.IsNullOrEmpty(DS.Tables[0].Rows[0]["XSY_DH"].ToString().Trim()))
                    Result.CodeID = DS.Tables[0].Rows[0]["XSY_DH"].ToString().Trim();
                else
                    Result.CodeID = "";
                // CodeMC joins the id and name with a bar. For example, XSY_BMID "010" with BM_MC
                // "Sales" gives "010|Sales", and a blank id gives "" even if a name exists.
                if (string.IsNullOrEmpty(DS.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim()))
                    Result.CodeMC = "";
                else
                    Result.CodeMC = DS.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim() + "|" + DS.Tables[0].Rows[0]["BM_MC"].ToString().Trim();
            }

            return Result;
        }

        /// <summary>
        /// Runs sSQL unchanged and adds one CodeInfo per row to the end of codeList, so any entry
        /// the caller added first stays in front. The SQL must alias its columns exactly CodeID and
        /// CodeMC.
        /// </summary>
        private void setCodeList(string sSQL, ref List<CodeInfo> codeList)
        {
            string fieldNameList = "CodeID, CodeMC ";
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            TSQL.Clear();
            TSQL.Add(sSQL);
            DataSet DS = DB.OpenDataSet(TSQL);

            for (int i = 0; i < DS.Tables[0].Rows.Count; ++i)
            {
                CodeInfo item = new CodeInfo();
                foreach (string fieldName in fieldNameList.Split(','))
                {
                    // Reflection sets the property with the same name as the column. A missing
                    // column makes the DataRow indexer throw, and a missing property makes
                    // GetProperty return null. A DBNull value becomes an empty string through
                    // ToString.
                    item.GetType().GetProperty(fieldName.Trim()).SetValue(item, DS.Tables[0].Rows[i][fieldName.Trim()].ToString().Trim(), null);
                }

                codeList.Add(item);
            }
            return;
        }

        private bool CheckModule(string sUMID)
        {
            // The check is true only when the module is active and the user's right on it has Open
            // set.
            int iUMID = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sUMID);
            BraraRia.N_MISPRO.TableCache.UserRight UR = BraraRia.N_MISPRO.TableCache.OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return BraraRia.N_MISPRO.TableCache.DSActiveModule.IsActiveModule(iUMID) && UR.Open;
        }


        private bool CheckModuleNew(string sUMID)
        {
            // Same as CheckModule, but it tests the Insert right instead of Open.
            int iUMID = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sUMID);
            BraraRia.N_MISPRO.TableCache.UserRight UR = BraraRia.N_MISPRO.TableCache.OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return BraraRia.N_MISPRO.TableCache.DSActiveModule.IsActiveModule(iUMID) && UR.Insert;
        }

        private bool CheckXSHT(string sBJDID)
        {
            bool result = false;
            // The control code picks the rule. "1" needs at least one TBBJFK row for this
            // quotation plus the Insert right from CheckModuleNew("101008001"). "2" always allows,
            // and any other code refuses.
            string sWSXQ = GetContractControlCode(sBJDID);
            if (sWSXQ.Equals("1"))
            {
                BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                BraraRia.N_MISPRO.Data.SqlBuilder TSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
                TSQL.Clear();
                // The query returns a row only when the quotation exists and has at least one
                // TBBJFK row; a missing quotation leaves the result false.
                TSQL.Add(" select BJD_BJDID from BJD where exists(select 1 from TBBJFK where TBBJFK_BJDID=BJD_BJDID) and BJD_BJDID = :pBJID");
                TSQL.ParamByName("pBJID").Value = sBJDID;

                DataSet DS = DB.OpenDataSet(TSQL);

                if (DS.Tables[0].Rows.Count > 0)
                {
                    if (CheckModuleNew("101008001"))
                    {
                        result = true;
                    }
                }


            }
            else if (sWSXQ.Equals("2"))
                result = true;
            else
                result = false;

            return result;
        }
        #endregion
    }
}
