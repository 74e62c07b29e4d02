/*
 * Looks up product defaults for cable sales quotes and reads quote data for list export, all
 * through parameterised queries on the "DBERP" database. GetXLBZID_DYDJID fills a caller-supplied
 * dictionary with "XLBZID*DYDJID" pairs. It takes a configured default row if there is one, and
 * otherwise reads the material list and the price table detail in an order set by a flag. The YSID
 * and unit helpers return a single trimmed value, or a fallback when nothing matches. The export
 * helpers build dictionaries keyed by two-digit column numbers ("01".."80"), so that material-list
 * quantities, cost-sheet column mappings and per-quote price overrides can be joined by key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Caching;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_WORKFLOW.Model;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 获取报价单点击载入价格配置默认值   XLXSBJXXINFO.aspx点击设置价格配置获取默认值
        /// <summary>
        /// 获取报价单点击载入价格配置默认值 XLXSBJXXINFO.aspx点击设置价格配置获取默认值
        /// </summary>
        public static void GetXLBZID_DYDJID(string sXLXHID,string sXLGGID,Dictionary<string,string> dicXLXX,string sBJCPFZJS,string sJGBIDS,
			string sJGFID,string sBJDID,bool bWBBJD)
        {
            // Appends sJGFID to the price-table ID list. For example, sJGBIDS "A,B" with sJGFID
            // "C" gives "A,B,C", and an empty sJGBIDS gives just "C".
            if (!sJGFID.Equals(""))
            {
                if (!sJGBIDS.Equals(""))
                {
                    sJGBIDS = sJGBIDS  + "," +sJGFID ;

                }
                else
                {
                    sJGBIDS = sJGFID ;
                }
            }
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            // With a spec given, a row for that exact spec or a row with a blank (' ') spec both
            // qualify. The descending order puts the spec-specific row ahead of the blank-spec
            // row, so the specific default wins.
            if (!sXLGGID.Trim().Equals(""))
            {
                SQL_ERP.Add(" select top 1 XLXSBJCPMRBZDY_XLBZID,XLXSBJCPMRBZDY_DYDJID from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID=:pXLXHID ");
                SQL_ERP.Add(" and (XLXSBJCPMRBZDY_XLGGID = :pXLGGID or XLXSBJCPMRBZDY_XLGGID = ' ') order by XLXSBJCPMRBZDY_XLGGID desc ");
                // The spec parameter has '×' turned into '*' before matching this table.
                // GetBJCPValue_XLXSCLQDorXLXSJGBMX converts in the opposite direction for its
                // tables.
                SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID.Replace("×", "*");
            }
            else
                SQL_ERP.Add("  select top 1 XLXSBJCPMRBZDY_XLBZID,XLXSBJCPMRBZDY_DYDJID from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID=:pXLXHID order by XLXSBJCPMRBZDY_XLGGID ");
            SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
            // Only the first default row is used, and it is stored under key "0" as a single
            // entry.
            if (ds_ERP.Tables[0].Rows.Count > 0)//如果设置了默认的，那么选择默认的
            {
                dicXLXX.Add("0", ds_ERP.Tables[0].Rows[0]["XLXSBJCPMRBZDY_XLBZID"].ToString().Trim() + "*" + ds_ERP.Tables[0].Rows[0]["XLXSBJCPMRBZDY_DYDJID"].ToString().Trim());
            }
            else//如果没有设置默认的，那么就从材料清单里面读
            {
                // Without both model and spec no lookup is attempted, so dicXLXX is left
                // unchanged. A model-only call therefore yields a result only when a default row
                // exists.
                if (sXLXHID.Trim().Equals("") || sXLGGID.Trim().Equals("")) return;
                // When sBJCPFZJS is "1", the material list (XLXSCLQD) is read first and the price
                // table detail (XLXSJGBMX) is the fallback. Any other value reverses that order.
                if (sBJCPFZJS.Equals("1"))
                {
                    SQL_ERP.Clear();
                    SQL_ERP.Add(" select XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                    // Rows whose XLBZ_DZSC is 'Y' all take the largest XLBZ_PX among such rows, so
                    // they sort together at that position.
                    SQL_ERP.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                    SQL_ERP.Add("   from XLXSCLQD  ");
                    SQL_ERP.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                    SQL_ERP.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                    SQL_ERP.Add("   where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID =:pXLGGID and XLXSCLQD_WPID = 'ZZZZ'  ");
                    // When bWBBJD is true, only XLBZIDs shorter than 10 characters are kept.
                    if (bWBBJD)
                        SQL_ERP.Add("   and len(XLXSCLQD_XLBZID) <10 ");
                    else
                    {
                        // When a quote ID is given, longer XLBZIDs are also kept, but only if that
                        // quote's XLXSBJYLZD detail references them. Without a quote ID the rule
                        // is the same as for bWBBJD.
                        if (!sBJDID.Equals(""))
                        {
                            SQL_ERP.Add("  and (len(XLXSCLQD_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                            SQL_ERP.Add("  where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLXSCLQD_XLBZID))");
                            SQL_ERP.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                        {
                            SQL_ERP.Add("   and len(XLXSCLQD_XLBZID) <10 ");
                        }
                    }
                    SQL_ERP.Add("   ORDER BY  XLBZ_PX,XLXSCLQD_XLBZID,XLDYDJB_XH ");
                    SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                    SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID;

                    ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                    // The price table is read only when the material list returned no rows, and
                    // its result replaces ds_ERP.
                    if (!(ds_ERP.Tables[0].Rows.Count > 0))
                    {
                        SQL_ERP.Clear();
                        SQL_ERP.Add(" select XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                        SQL_ERP.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                        SQL_ERP.Add("   from XLXSJGBMX  ");
                        SQL_ERP.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                        SQL_ERP.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSJGBMX_DYDJID  ");
                        SQL_ERP.Add("   where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID =:pXLGGID  ");
                        if (bWBBJD)
                            SQL_ERP.Add("   and len(XLXSJGBMX_XLBZID) <10 ");
                        else
                        {
                            if (!sBJDID.Equals(""))
                            {
                                SQL_ERP.Add("  and (len(XLXSJGBMX_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                                SQL_ERP.Add("  where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLXSJGBMX_XLBZID))");
                                SQL_ERP.ParamByName("pBJDID").Value = sBJDID;
                            }
                            else
                            {
                                SQL_ERP.Add("   and len(XLXSJGBMX_XLBZID) <10 ");
                            }
                        }
                        // Unlike the material-list query, this fallback is also limited to the
                        // merged price-table IDs in sJGBIDS.
                        SQL_ERP.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                        SQL_ERP.Add("   ORDER BY  XLBZ_PX,XLXSJGBMX_XLBZID,XLDYDJB_XH ");
                        SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID;

                        ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                    }
                }
                else
                {
                    SQL_ERP.Clear();
                    SQL_ERP.Add(" select XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
                    SQL_ERP.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                    SQL_ERP.Add("   from XLXSJGBMX  ");
                    SQL_ERP.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
                    SQL_ERP.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSJGBMX_DYDJID  ");
                    SQL_ERP.Add("   where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID =:pXLGGID  ");
                    if (bWBBJD)
                        SQL_ERP.Add("   and len(XLXSJGBMX_XLBZID) <10 ");
                    else
                    {
                        if (!sBJDID.Equals(""))
                        {
                            SQL_ERP.Add("  and (len(XLXSJGBMX_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                            SQL_ERP.Add("  where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLXSJGBMX_XLBZID))");
                            SQL_ERP.ParamByName("pBJDID").Value = sBJDID;
                        }
                        else
                            SQL_ERP.Add("   and len(XLXSJGBMX_XLBZID) <10 ");
                    }
                    // The price-table query is filtered by the merged sJGBIDS list.
                    SQL_ERP.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                    SQL_ERP.Add("   ORDER BY  XLBZ_PX,XLXSJGBMX_XLBZID,XLDYDJB_XH ");
                    SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                    SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID;
                    ds_ERP = dbERP.OpenDataSet(SQL_ERP);

                    // When the price table yields nothing, the material list is tried. That query
                    // has no price-table filter.
                    if (!(ds_ERP.Tables[0].Rows.Count > 0))
                    {
                        SQL_ERP.Clear();
                        SQL_ERP.Add(" select XLXSCLQD_XLBZID,XLXSCLQD_DYDJID, ");
                        SQL_ERP.Add("       case when XLBZ_DZSC='Y' then (select isnull(MAX(XLBZ_PX),0) from XLBZ where XLBZ_DZSC = 'Y' ) else XLBZ_PX end as XLBZ_PX ");
                        SQL_ERP.Add("   from XLXSCLQD  ");
                        SQL_ERP.Add("       LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSCLQD_XLBZID  ");
                        SQL_ERP.Add("       LEFT JOIN XLDYDJB ON XLDYDJB_DYDJID = XLXSCLQD_DYDJID  ");
                        SQL_ERP.Add("   where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID =:pXLGGID and XLXSCLQD_WPID = 'ZZZZ'  ");
                        if (bWBBJD)
                            SQL_ERP.Add("   and len(XLXSCLQD_XLBZID) <10 ");
                        else
                        {
                            if (!sBJDID.Equals(""))
                            {
                                SQL_ERP.Add("  and (len(XLXSCLQD_XLBZID) <10 or exists(select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH ");
                                SQL_ERP.Add("  where XLXSBJYLZD_BJDID =:pBJDID and XLXSBJYLZDMX_XLBZID = XLXSCLQD_XLBZID))");
                                SQL_ERP.ParamByName("pBJDID").Value = sBJDID;
                            }
                            else
                                SQL_ERP.Add("   and len(XLXSCLQD_XLBZID) <10 ");
                        }
                        SQL_ERP.Add("   ORDER BY  XLBZ_PX,XLXSCLQD_XLBZID,XLDYDJB_XH ");
                        SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID;

                        ds_ERP = dbERP.OpenDataSet(SQL_ERP);

                    }
                }

                // Whichever query ran last supplies the rows, numbered in query order. Zero rows
                // leaves the dictionary unchanged. For example, three rows give keys "0", "1" and
                // "2", each holding column 0 and column 1 joined by '*'.
                for (int i = 0; i < ds_ERP.Tables[0].Rows.Count; i++)
                {
                    dicXLXX.Add(i.ToString().Trim(), ds_ERP.Tables[0].Rows[i][0].ToString().Trim() + "*" + ds_ERP.Tables[0].Rows[i][1].ToString().Trim());
                }
            }
        }



        /// <summary>
        /// 从清单里面获取报价材料的值
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <returns></returns>
        private List<string> GetBJCPValue_XLXSCLQDorXLXSJGBMX(string sXLXHID,string sXLGGID,string sValue,string sJGBID,string sLY)
        {
            List<string> lBJCPDYDJID = new List<string>();
            

            lBJCPDYDJID.Clear();
            
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();

            DataSet ds_ERP = new DataSet();
            
            // Checks "XLXSCLQD" before "XLXSJGBMX". If sLY names neither table, ds_ERP stays a
            // DataSet with no tables, and the guard below returns an empty list.
            if (sLY.Contains("XLXSCLQD"))
            {
                SQL_ERP.Clear();
                // The "_DYDJID" test comes first. An sLY containing both markers is therefore
                // treated as a DYDJID filter.
                if (sLY.Contains("XLXSCLQD_DYDJID"))
                {
                    SQL_ERP.Add("       SELECT  XLXSCLQD_XLBZID FROM XLXSCLQD");
                }else
                    if (sLY.Contains("XLXSCLQD_XLBZID"))
                    {
                        SQL_ERP.Add("       SELECT  XLXSCLQD_DYDJID FROM XLXSCLQD");
                    }
                    else
                    {
                        SQL_ERP.Add("       SELECT  XLXSCLQD_DYDJID FROM XLXSCLQD");
                    }

                SQL_ERP.Add("       left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID");
                SQL_ERP.Add("           WHERE 1=1 and XLXSCLQD_XLXHID=:pXLXHID and XLXSBJXLGGTHB_XLGGIDCH  = :pXLGGID and XLXSCLQD_WPID = 'ZZZZ' ");
                if (sLY.Contains("XLXSCLQD_DYDJID"))
                {
                    SQL_ERP.Add("     and  XLXSCLQD_DYDJID=:pDYDJID ");
                    // An empty DYDJID is sent as a single space so that it matches blank stored
                    // values. An empty XLBZID is sent as it is.
                    SQL_ERP.ParamByName("pDYDJID").Value = sValue.Equals("") ? " " : sValue;
                }else
                    if (sLY.Contains("XLXSCLQD_XLBZID"))
                    {
                        SQL_ERP.Add("     and  XLXSCLQD_XLBZID=:pXLBZID ");
                        SQL_ERP.ParamByName("pXLBZID").Value = sValue;
                    }
                    else
                    {
                        // When neither marker is present, this condition makes the query return no
                        // rows.
                        SQL_ERP.Add("    and  1<> 1 ");
                    }
                SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                // '*' in the spec is turned into '×' before matching the XLGGIDCH column.
                SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                
            }
            else if (sLY.Contains("XLXSJGBMX"))
            {
                SQL_ERP.Clear();
                if (sLY.Contains("XLXSJGBMX_DYDJID"))
                {
                    SQL_ERP.Add("       SELECT  XLXSJGBMX_XLBZID FROM XLXSJGBMX ");
                }
                else
                    if (sLY.Contains("XLXSJGBMX_XLBZID"))
                    {
                        SQL_ERP.Add("       SELECT  XLXSJGBMX_DYDJID FROM XLXSJGBMX ");
                    }
                    else
                    {
                        SQL_ERP.Add("       SELECT  XLXSJGBMX_DYDJID FROM XLXSJGBMX ");
                    }
                SQL_ERP.Add("       LEFT JOIN XLXSBJXLGGTHB XLXSBJXLGGTHB_MX3 on XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                SQL_ERP.Add("       WHERE 1=1 and XLXSJGBMX_XLXHID=:pXLXHID and XLXSBJXLGGTHB_MX3.XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
               
                // The price-table branch is also limited to the price-table IDs in sJGBID. The
                // material-list branch has no such filter.
                SQL_ERP.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                if (sLY.Contains("XLXSJGBMX_DYDJID"))
                {
                    SQL_ERP.Add("     and  XLXSJGBMX_DYDJID=:pDYDJID ");
                    SQL_ERP.ParamByName("pDYDJID").Value = sValue.Equals("") ? " " : sValue;
                }else
                    if (sLY.Contains("XLXSJGBMX_XLBZID"))
                    {
                        SQL_ERP.Add("      and  XLXSJGBMX_XLBZID=:pXLBZID ");
                        SQL_ERP.ParamByName("pXLBZID").Value = sValue;
                    }
                    else
                    {
                        SQL_ERP.Add("    and  1<> 1 ");
                    }
                SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                SQL_ERP.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
                ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                
            }

            // Duplicates are dropped, and the first-seen order of the rows is kept.
            if (ds_ERP != null && ds_ERP.Tables.Count > 0 && ds_ERP.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds_ERP.Tables[0].Rows.Count; i++)
                {
                    if (!lBJCPDYDJID.Contains(ds_ERP.Tables[0].Rows[i][0].ToString().Trim()))
                    {
                        lBJCPDYDJID.Add(ds_ERP.Tables[0].Rows[i][0].ToString().Trim());
                    }
                }

            }


            return lBJCPDYDJID;
        }


        /// <summary>
        /// 根据名称获取XLYSID
        /// </summary>
        /// <param name="sYSMC"></param>
        /// <returns></returns>
        public static string  GetYSID(string sYSMC)
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add(" select XLYSB_XLYSID from XLYSB where XLYSB_XLYSMC=:pMC  order by XLYSB_XLYSID ");
            SQL_ERP.ParamByName("pMC").Value = sYSMC.Trim();
            DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
            if (ds_ERP.Tables[0].Rows.Count > 0)
            {
                return ds_ERP.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        /// <summary>
        /// 获取默认的XLYSID
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <returns></returns>
        public static string GetDefaultYSID(string sXLXHID, string sXLGGID,string sXLYSID)
        {
            if (string.IsNullOrEmpty(sXLYSID))
                sXLYSID = "BK";
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);

            if (!sXLXHID.Equals(""))
            {
                // The XXJGID for the spec comes from XLBZDUtils. The indexer below throws if the
                // returned dictionary has no "XXJGID" key.
                Dictionary<string, string> dicOther = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
                SQL_ERP.Add("select XLXSBJCPYS_XLYSID,");
                // Ranking: 1 when the row's XLJBXHID is set and its XXJGID matches this spec's, 2
                // when XLJBXHID is set and XXJGID is blank, 3 when both are blank, and 9999
                // otherwise. Only rows whose CPYT matches the model qualify, and their XLJBXHID
                // must be blank or equal to the model's.
                SQL_ERP.Add(" case  WHEN XLXSBJCPYS_XLJBXHID<>' ' and XLXSBJCPYS_XXJGID<>' ' and XLXSBJCPYS_XXJGID=:pXXJGID then 1");
                SQL_ERP.Add("       WHEN XLXSBJCPYS_XLJBXHID<>' ' and XLXSBJCPYS_XXJGID=' ' then 2");
                SQL_ERP.Add("       WHEN XLXSBJCPYS_XLJBXHID=' ' and XLXSBJCPYS_XXJGID=' ' then 3");
                SQL_ERP.Add("  else 9999 END AS PX,");
                SQL_ERP.Add("  XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_XXJGID");
                SQL_ERP.Add(" from XLXSBJCPYS");
                SQL_ERP.Add(" where 1=1");
                SQL_ERP.Add("   and exists(select 1 from XLXHB where XLXHB_XLXHID=:pXLXHID and XLXHB_CPYT=XLXSBJCPYS_CPYT)");
                SQL_ERP.Add("   and (XLXSBJCPYS_XLJBXHID =' '");
                SQL_ERP.Add("        or exists(select 1 from XLXHB where XLXHB_XLXHID=:pXLXHID and XLXHB_XLJBXHID=XLXSBJCPYS_XLJBXHID)) ");
                SQL_ERP.Add(" order by PX,XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_XXJGID ");
                SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                SQL_ERP.ParamByName("pXXJGID").Value = dicOther["XXJGID"];
                DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                // Rows are sorted by rank, so if the first row has rank 9999, every row has it,
                // and the starting value is kept. For example, rows ranked 2 and 9999 give the
                // rank-2 row's XLYSID.
                if (ds_ERP.Tables[0].Rows.Count > 0)
                {
                    if (!ds_ERP.Tables[0].Rows[0]["PX"].ToString().Trim().Equals("9999"))
                    {
                        sXLYSID = ds_ERP.Tables[0].Rows[0]["XLXSBJCPYS_XLYSID"].ToString().Trim();
                    }
                }
            }
            return sXLYSID;
        }

        /// <summary>
        /// 兼容性处理
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <returns></returns>
        public static string GetDefaultYSID(string sXLXHID, string sXLGGID)
        {
            return GetDefaultYSID(sXLXHID, sXLGGID, "");
        }

        /// <summary>
        /// 获取默认计量单位
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <returns></returns>
        public static string GetMRJLDWByJBXH(string sXLXHID)
        {

            if (sXLXHID.Equals(""))
                return "";
            else
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL_ERP = new SqlBuilder(dbERP);

                SQL_ERP.Clear();
                SQL_ERP.Add(@"select XLXSBJCPJLDW_JLDW 
                        from XLXSBJCPJLDW
                        where exists (select 1 from XLXHB where XLXHB_XLXHID=:pXLXHID  and XLXSBJCPJLDW_XLJBXHID=XLXHB_XLJBXHID)");
                SQL_ERP.ParamByName("pXLXHID").Value = sXLXHID;
                DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
                if (!(ds_ERP.Tables[0].Rows.Count > 0)) return "";
                else return ds_ERP.Tables[0].Rows[0][0].ToString().Trim();
            }
        }

        #endregion

        #region 导出清单处理

        /// <summary>
        /// 获取报价单细类明细，需要按照成本表类型分组处理
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private DataSet GetCZBIDTable(string sBJDID)
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add(@"select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XSSX
                      from XLXSBJDMX 
                      left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID  and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID 
                                            and  XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and  XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID
                      where XLXSBJDMX_BJDID=:pBJDID
                      order by XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID ");
            SQL_ERP.ParamByName("pBJDID").Value = sBJDID;

            return dbERP.OpenDataSet(SQL_ERP);
        }


        /// <summary>
        /// 获取成本表栏目表里面成本材料对应栏目
        /// </summary>
        /// <param name="sCZBID"></param>
        /// <param name="sCZBBBID"></param>
        /// <returns></returns>
        private Dictionary<string,string> GetCZBLMTable(string sCZBID,string sCZBBBID)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add(@"  select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLXSBJCL_BJCLMC
                        from XLJGCZBLM
                        left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID
                        where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and  XLJGCZBLM_ZDLMLX='4' ");
            SQL_ERP.ParamByName("pJGCZBID").Value = sCZBID;
            SQL_ERP.ParamByName("pJGCZBBBID").Value = sCZBBBID;
            DataSet ds = dbERP.OpenDataSet(SQL_ERP);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Strips '第' and '列' from the column label. For example, "第05列" becomes "05",
                // which is the same two-digit form GetCLQDTable uses as its keys. If two rows give
                // the same number, the first one is kept.
                string sCLQDL = ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第","").Replace("列","");
                string sBJCLID = ds.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim();
                string sBJHQ = ds.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim();
                string sBJCLMC = ds.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim();
                if (!dic.ContainsKey(sCLQDL))
                    dic.Add(sCLQDL, sBJCLID + "|" + sBJHQ + "|" + sBJCLMC);
            }
           
            return dic;
        }

        /// <summary>
        /// 获取材料清单明细
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <returns></returns>
        private Dictionary<string, Dictionary<string, XLCLQDLEntity>> GetCLQDTable(string sBJDID)
        {
            Dictionary<string, Dictionary<string, XLCLQDLEntity>> dic = new Dictionary<string, Dictionary<string, XLCLQDLEntity>>();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add("select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XSSX ");
            // Builds the select list for the column groups. For example, i = 7 adds XLXSCLQD_SL07,
            // XLXSCLQD_SHL07, XLXSCLQD_CLJGBL07 and XLXSCLQDWL_WLID07.
            for (int i = 1; i <= 80; i++)
            {
                SQL_ERP.Add(string.Format(",XLXSCLQD_SL{0},XLXSCLQD_SHL{0},XLXSCLQD_CLJGBL{0},XLXSCLQDWL_WLID{0} ", i.ToString().PadLeft(2,'0')));
            }
            SQL_ERP.Add(@"  from XLXSBJDMX
                    left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID  and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and  XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and  XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID
                    left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH
                    where XLXSBJDMX_BJDID=:pBJDID 
                    order by XLXSBJDMX_XSSX  ");
            SQL_ERP.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dbERP.OpenDataSet(SQL_ERP);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Dictionary<string, XLCLQDLEntity> dicCLQDL = new Dictionary<string, XLCLQDLEntity>();
                string sXLXHID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                string sXLGGID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                string sXLBZID = ds.Tables[0].Rows[i]["XLXSBJDMX_XLBZID"].ToString().Trim();
                string sDYDJID = ds.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                string sXSSX = ds.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();
                string sKey = sXLXHID + "|" + sXLGGID + "|" + sXLBZID + "|" + sDYDJID + "|" + sXSSX;
                // Only the first row for each key is used, and later rows with the same key are
                // skipped.
                if(!dic.ContainsKey(sKey))
                {
                    for (int j = 1; j <= 80; j++)
                    {
                        string sCLQDL =  j.ToString().PadLeft(2,'0');
                        // Values that StrToFloat cannot read fall back to 0.
                        double dSL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSCLQD_SL" + sCLQDL].ToString().Trim(), 0);
                        double dSHL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSCLQD_SHL" + sCLQDL].ToString().Trim(), 0);
                        double dJGBL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSCLQD_CLJGBL" + sCLQDL].ToString().Trim(),0);
                        string sWLID = ds.Tables[0].Rows[i]["XLXSCLQDWL_WLID" + sCLQDL].ToString().Trim();
                        // Only columns with a positive quantity are kept. A line with no positive
                        // quantity is left out of the result altogether, so callers must expect
                        // missing keys.
                        if(dSL >0)
                        {
                            XLCLQDLEntity entity = new XLCLQDLEntity();
                            entity.CLQDL = sCLQDL;
                            entity.CLSL = dSL;
                            entity.SHL = dSHL;
                            entity.CLJGBL = dJGBL;
                            entity.WLID = sWLID;
                            dicCLQDL.Add(sCLQDL,entity);
                        }
                    }
                    if(dicCLQDL.Count >0)
                        dic.Add(sKey, dicCLQDL);
                }
            }
            return dic;
        }




        /// <summary>
        /// 获取后台汇总单材料成本核算配置
        /// </summary>
        /// <returns></returns>
        private Dictionary<string ,double> GetCLHQDic()
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add(@"select XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG
                     from XLXSBJDCLHQ 
                    where XLXSBJDCLHQ_BJDID=:pBJDID");
            SQL_ERP.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
            for (int z = 0; z < ds_ERP.Tables[0].Rows.Count; z++)
            {
                string sBJCLID = ds_ERP.Tables[0].Rows[z]["XLXSBJDCLHQ_BJCLID"].ToString().Trim();
                double dHSJG = CMISproConvert.StrToFloat(ds_ERP.Tables[0].Rows[z]["XLXSBJDCLHQ_HSJG"].ToString().Trim(), 0.0);
                if (!dic.ContainsKey(sBJCLID)) dic.Add(sBJCLID, dHSJG);
            }
            return dic;
        }

        /// <summary>
        /// 获取物料汇编单价
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, double> GetWLHQDic()
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL_ERP = new SqlBuilder(dbERP);
            SQL_ERP.Clear();
            SQL_ERP.Add(@"select XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_HSJG
                     from XLXSBJDWLHQ 
                    where XLXSBJDWLHQ_BJDID=:pBJDID");
            SQL_ERP.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet ds_ERP = dbERP.OpenDataSet(SQL_ERP);
            for (int z = 0; z < ds_ERP.Tables[0].Rows.Count; z++)
            {
                string sWLID = ds_ERP.Tables[0].Rows[z]["XLXSBJDWLHQ_WLID"].ToString().Trim();
                double dHSJG = CMISproConvert.StrToFloat(ds_ERP.Tables[0].Rows[z]["XLXSBJDWLHQ_HSJG"].ToString().Trim(), 0.0);
                if (!dic.ContainsKey(sWLID)) dic.Add(sWLID, dHSJG);
            }
            return dic;
        }
        #endregion
    }
}
