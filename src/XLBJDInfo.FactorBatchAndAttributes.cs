/*
 * Batch-updates one factor column of the quote's XLXSBJDYZZ0 rows inside a single transaction,
 * clears XLXSBJDMX_JMBGS when the factor is the one named by sJMBGSYZID, and then either
 * recalculates the quote or refreshes its coefficients and header. The same partial class builds
 * and maintains a four-column grid of extra attribute controls from configuration rows, fills the
 * cbxJGBID combo, and writes exception log rows. It also provides small lookups that return the
 * first matching ID or an empty string. The two SQL helpers quote literals and filter identifiers
 * for the statements that are built as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS.XZGL;
using Thinksea;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.BaseClass;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.VisualBasic; 
using iTextSharp.text;
using iTextSharp.text.pdf;
using BraraRia.N_MODEL;
using Newtonsoft.Json; 
using BraraRia.N_PUBLIC.DataProtect;
    
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 批量调价
        /// </summary>
        public static void PLTJ_BJDYZ(string sBJDXHList, int VnewID, string sBJDID, string sYZID, double fYZZ, bool bTLCP
            , string sTLcpList, string sTcpList, double fTcpYZZ, string sLcpList, double fLcpYZZ, bool bYBJ, bool bWG, bool bFWG, string sJMBGSYZID
            , string sWHRID, string sWHR
            , string sBJU002, string sBJU003, ref string sErrorMsg)
        {
            // Every statement in this method, including the recalculation calls that receive
            // Database and SQL, runs on this one "DBERP" connection, so they all share the
            // transaction begun below.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            try
            {
                // The transaction starts before the first update, so the factor updates, the JMBGS
                // clearing and the recalculation commit together, or the catch block rolls them
                // back together.
                Database.BeginTrans();
                string strSql = "";
                // bTLCP selects split mode, which runs two updates with separate values for the
                // sTcpList and sLcpList product groups. Otherwise one update writes fYZZ to every
                // selected row regardless of product.
                if (bTLCP)
                {
                    // The target column is XLXSBJDYZZ0_YZZ plus sYZID with "BJ" removed and then
                    // filtered by SqlIdentifier, so "BJ05" becomes XLXSBJDYZZ0_YZZ05. The product
                    // used for the XLXHB lookup is XLXSBJDGYJD_CKXLXHID when that is non-blank,
                    // and XLXSBJDMX_XLXHID otherwise.
                    strSql = string.Format(@"update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID='{2}' 
                                                   and exists(select 1 from XLXSBJDMX 
                                                   left join XLXSBJDGYJD on XLXSBJDGYJD_BJDID = XLXSBJDMX_BJDID and XLXSBJDGYJD_BJDXH = XLXSBJDMX_XH
                                                   left join XLXHB on XLXHB_XLXHID=UPPER(case when isnull(XLXSBJDGYJD_CKXLXHID,' ') = ' ' then  XLXSBJDMX_XLXHID 
                                                   else XLXSBJDGYJD_CKXLXHID end) 
                                                   where XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH=XLXSBJDYZZ0_XH
                                                   and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTcpList), SqlIdentifier(sYZID.Replace("BJ", "")), fTcpYZZ, SqlLiteral(sBJDID));
                    // These filters are appended inside the exists subquery, before it is closed,
                    // so they test the matching XLXSBJDMX row. The three flags are independent and
                    // each one adds its own AND condition.
                    if (bYBJ) strSql += " and XLXSBJDMX_JGBBJ<>0 ";
                    if (bWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ";
                    if (bFWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ";
                    // This closes the exists subquery. Conditions appended after it apply to the
                    // outer XLXSBJDYZZ0 row.
                    strSql += " ) ";
                    // An empty sBJDXHList leaves every row of the quote eligible. A null list
                    // throws here, and the catch block turns that into an error message and a
                    // rollback.
                    if (!sBJDXHList.Equals("")) strSql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ0_XH", sBJDXHList);

                    // A positive VnewID further limits the update to the row numbers stored in
                    // V_BJDXH under that ID. Zero or a negative value adds no such limit.
                    if (VnewID > 0)
                    {
                        strSql += " and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim()
                            + " and V_BJDXH_BJDID = XLXSBJDYZZ0_BJDID and V_BJDXH_BJDXH = XLXSBJDYZZ0_XH) ";
                    }
                    // The first split-mode update writes fTcpYZZ to the rows whose product matches
                    // sTcpList.
                    Database.ExecSQL(strSql);
                    // This statement is identical apart from sLcpList and fLcpYZZ. Because it runs
                    // second, a row whose product matches both lists ends up holding fLcpYZZ.
                    strSql = string.Format(@"update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID='{2}' 
                                                   and exists(select 1 from XLXSBJDMX 
                                                   left join XLXSBJDGYJD on XLXSBJDGYJD_BJDID = XLXSBJDMX_BJDID and XLXSBJDGYJD_BJDXH = XLXSBJDMX_XH
                                                   left join XLXHB on XLXHB_XLXHID=UPPER(case when isnull(XLXSBJDGYJD_CKXLXHID,' ') = ' ' then  XLXSBJDMX_XLXHID 
                                                   else XLXSBJDGYJD_CKXLXHID end) 
                                                   where XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH=XLXSBJDYZZ0_XH
                                                   and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sLcpList), SqlIdentifier(sYZID.Replace("BJ", "")), fLcpYZZ, SqlLiteral(sBJDID));
                    if (bYBJ) strSql += " and XLXSBJDMX_JGBBJ<>0 ";
                    if (bWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ";
                    if (bFWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ";
                    strSql += " ) ";
                    if (!sBJDXHList.Equals("")) strSql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ0_XH", sBJDXHList);
                    if (VnewID > 0)
                    {
                        strSql += " and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim()
                            + " and V_BJDXH_BJDID = XLXSBJDYZZ0_BJDID and V_BJDXH_BJDXH = XLXSBJDYZZ0_XH) ";
                    }
                    Database.ExecSQL(strSql);

                    // The comparison is exact and case-sensitive, with no trimming. In split mode
                    // the product filter here uses sTLcpList and looks the product up only through
                    // XLXSBJDMX_XLXHID, without the XLXSBJDGYJD override.
                    if (sJMBGSYZID.Equals(sYZID))
                    {
                        strSql = string.Format(@"update XLXSBJDMX set XLXSBJDMX_JMBGS=null where XLXSBJDMX_BJDID='{0}' 
                                                   and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID)
                                                   and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList), SqlLiteral(sBJDID));
                        // This exists subquery is closed before the flag filters are added, so
                        // here those filters apply directly to the XLXSBJDMX row being cleared.
                        strSql += " ) ";
                        if (bYBJ) strSql += " and XLXSBJDMX_JGBBJ<>0 ";
                        if (bWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ";
                        if (bFWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ";
                        if (!sBJDXHList.Equals("")) strSql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList);
                        if (VnewID > 0)
                        {
                            strSql += " and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim()
                                + " and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ";
                        }
                        Database.ExecSQL(strSql);
                    }
                }
                else
                {
                    // In non-split mode there is no product filter. The exists subquery only
                    // requires that a matching detail row passes the flag filters.
                    strSql = string.Format(@"update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}={1} where XLXSBJDYZZ0_BJDID='{2}' and exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH=XLXSBJDYZZ0_XH ", SqlIdentifier(sYZID.Replace("BJ", "")), fYZZ, SqlLiteral(sBJDID));
                    if (bYBJ) strSql += " and XLXSBJDMX_JGBBJ<>0 ";
                    if (bWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ";
                    if (bFWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ";
                    strSql += " ) ";
                    if (!sBJDXHList.Equals("")) strSql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ0_XH", sBJDXHList);
                    if (VnewID > 0)
                    {
                        strSql += " and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim()
                            + " and V_BJDXH_BJDID = XLXSBJDYZZ0_BJDID and V_BJDXH_BJDXH = XLXSBJDYZZ0_XH) ";
                    }
                    // One statement covers all eligible rows, each receiving the single value
                    // fYZZ.
                    Database.ExecSQL(strSql);

                    if (sJMBGSYZID.Equals(sYZID))
                    {
                        // JMBGS is cleared on every detail row of the quote that passes the flag,
                        // row-number and VnewID filters.
                        strSql = string.Format(@"update XLXSBJDMX set XLXSBJDMX_JMBGS=null where XLXSBJDMX_BJDID='{0}'", SqlLiteral(sBJDID));
                        if (bYBJ) strSql += " and XLXSBJDMX_JGBBJ<>0 ";
                        if (bWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ";
                        if (bFWG) strSql += " and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N' ";
                        if (!sBJDXHList.Equals("")) strSql += " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList);
                        if (VnewID > 0)
                        {
                            strSql += " and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim()
                                + " and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ";
                        }
                        Database.ExecSQL(strSql);
                    }
                }

                //检查指标如果变化 需要重算
                if (!CMISproDataBase.ExistsRecord("DBERP", String.Format(@"select 1 FROM XLXSTZYZ WHERE XLXSTZYZ_MXBH='BJD' AND  XLXSTZYZ_YZID='{0}' and isnull(XLXSTZYZ_BCYTJ,'N')='Y'", SqlLiteral(sYZID.Trim()))))
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(Database, SQL,
                        sBJDID, 1, sBJDXHList, bYBJ, bWG, bFWG, sTLcpList, DateTime.MinValue, sBJU002, sBJU003,
                        sWHRID, sWHR, ref sErrorMsg);
                else
                {
                    // This branch runs when XLXSTZYZ has a 'BJD' row for this sYZID with BCYTJ set
                    // to 'Y'. Otherwise CalcAfterBJDYZZChange recalculates the quote with the same
                    // filters and may put text into sErrorMsg.
                    SQL.Clear();
                    // The quote header supplies BJFLID. If the header row is missing, no
                    // coefficients are updated and the method goes on to commit.
                    SQL.Add("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID=:pBJDID ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    System.Data.DataSet Data = Database.OpenDataSet(SQL);
                    if (Data.Tables[0].Rows.Count > 0)
                    {
                        // On the Oracle driver, the factor updates are committed at this point and
                        // a new transaction is opened. A later failure therefore rolls back only
                        // the coefficient and header work that follows.
                        if (Database.DriverName == "ORACLE")
                        {
                            if (Database.InTransaction)
                            {
                                Database.CommitTrans();
                                Database.BeginTrans();
                            }
                        }
                        // Only the first header row is used, and GetBJFLXX returns the category
                        // settings that decide which coefficient updates apply.
                        string sBJFLID = Data.Tables[0].Rows[0][0].ToString().Trim();
                        ComponentCategoryInfo stru = XLBJDUtils.GetBJFLXX(sBJFLID);
                        bool bIsUpdated = false;
                        // This is a substring test of the trimmed sYZID against the
                        // XLXSBJFL_ZDXJGS text, not a test against list entries.
                        if (stru.XLXSBJFL_ZDXJGS.Contains(sYZID.Trim()))
                        {
                            // The ZDXJGS update has to run before the JSJGS check, because it sets
                            // bIsUpdated, and that flag forces JSJGS to be updated as well.
                            XLBJDUtils.UpdateZDXJGS(Database, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, 1, bYBJ, false, bWG, bFWG, sTLcpList, DateTime.MinValue);
                            bIsUpdated = true;
                        }
                        if (stru.XLXSBJFL_JSJGS.Contains(sYZID.Trim()) || bIsUpdated)
                        {
                            XLBJDUtils.UpdateJSJGS(Database, SQL, sBJDID, sBJFLID, sBJU002, "", 1);
                            bIsUpdated = true; //修改指定价系数时 需要修改基数价

                        }
                        // The header is updated once, and only if at least one coefficient update
                        // ran.
                        if (bIsUpdated)
                            XLBJDUtils.UpdateXLXSBJD(Database, SQL, sBJDID, stru.XLXSBJFL_BJJCLLX, stru.XLXSBJFL_LJJCLLX, stru.XLXSBJFL_ZDXJJCLLX,
                                stru.XLXSBJFL_JYF, "", "", stru.XLXSBJFL_YFWLID, stru.XLXSBJFL_BJHYF);
                    }
                }

                // A non-empty sErrorMsg, whether it came from the recalculation or was already set
                // by the caller, becomes an exception so that the catch block rolls back. After a
                // successful run sErrorMsg stays empty.
                if (!sErrorMsg.Equals(""))
                    throw new Exception(sErrorMsg);
                Database.CommitTrans();
            }
            catch (Exception e)
            {
                // The method does not rethrow. Callers detect failure only through a non-empty
                // sErrorMsg, which carries this prefix followed by the exception text.
                sErrorMsg = "批量调价出现错误，请联系系统管理员！" + e.Message;
                Database.RollbackTrans();
            }
        }

        private static string SqlLiteral(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example O'B becomes O''B. A null input returns null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        private static string SqlIdentifier(string sValue)
        {
            // Keeps only letters, digits and underscores, for example "A-1 b" becomes "A1b".
            // char.IsLetterOrDigit also accepts non-Latin letters.
            return sValue == null ? null : new string(sValue.Where(ch => char.IsLetterOrDigit(ch) || ch == '_').ToArray());
        }

        /// <summary>
        /// 根据代号或名称获得ID
        /// </summary>
        private string getYSID(string sXLYSIDFilter)
        {
            // The same filter value is matched against both the ID and the name. The method
            // returns the first row's trimmed ID, or "" when nothing matches. With no ORDER BY,
            // the row chosen among several matches is not fixed.
            string sValue = "";

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Add(" select XLYSB_XLYSID ");
            SQL.Add(" from XLYSB ");
            SQL.Add(" where 1=1 and ( XLYSB_XLYSID = :pXLYSID or XLYSB_XLYSMC = :pXLYSMC ) ");
            SQL.ParamByName("pXLYSID").Value = sXLYSIDFilter;
            SQL.ParamByName("pXLYSMC").Value = sXLYSIDFilter;

            System.Data.DataSet curDataSet = Database.OpenDataSet(SQL);

            if (curDataSet.Tables[0].Rows.Count > 0)
            {
                sValue = curDataSet.Tables[0].Rows[0]["XLYSB_XLYSID"].ToString().Trim();
            }

            return sValue;
        }

        /// <summary>
        /// 记录报价单异常日志
        /// </summary>
        private void InsBJCSYCRZ(string BJDID, double BJDXH, string sYCXX)
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            // Inserts one log row with a new ID from NewID, the current session's person ID, user
            // ID and name, and the current time. The insert runs outside any transaction opened in
            // this code.
            SQL.Add("insert into BJCSYCRZ(BJCSYCRZ_ID,BJCSYCRZ_BJDID,BJCSYCRZ_XH,BJCSYCRZ_CZRID,BJCSYCRZ_CZRGH,BJCSYCRZ_CZR,BJCSYCRZ_CZSJ,BJCSYCRZ_YCQK) ");
            SQL.Add(" values(:BJCSYCRZ_ID,:BJCSYCRZ_BJDID,:BJCSYCRZ_XH,:BJCSYCRZ_CZRID,:BJCSYCRZ_CZRGH,:BJCSYCRZ_CZR,:BJCSYCRZ_CZSJ,:BJCSYCRZ_YCQK) ");
            SQL.ParamByName("BJCSYCRZ_ID").Value = CMISproDataBase.NewID("DBERP", "BJCSYCRZ");
            SQL.ParamByName("BJCSYCRZ_BJDID").Value = BJDID;
            SQL.ParamByName("BJCSYCRZ_XH").Value = BJDXH;
            SQL.ParamByName("BJCSYCRZ_CZRID").Value = CurSession.RYID;
            SQL.ParamByName("BJCSYCRZ_CZRGH").Value = CurSession.UserId;
            SQL.ParamByName("BJCSYCRZ_CZR").Value = CurSession.UserName;
            SQL.ParamByName("BJCSYCRZ_CZSJ").Value = DateTime.Now;
            SQL.ParamByName("BJCSYCRZ_YCQK").Value = sYCXX;

            Database.ExecSQL(SQL);
        }

        private int getStringByte(string text)
        {
            // This counts bytes in GB2312, where ASCII characters take one byte and Chinese
            // characters take two, so "AB中" gives 4. A null text throws.
            Encoding unicode = Encoding.GetEncoding("GB2312");
            byte[] buffer = unicode.GetBytes(text);
            return buffer.Length;
        }

        /// <summary>
        /// 加载扩展属性
        /// </summary>
        private void LoadFJXX(bool bAddValues, string sControlState, string sBJDID, System.Web.UI.HtmlControls.HtmlGenericControl divFJXX, string sHidJSLMList)
        {
            // In states other than "A", an existing tableXLXSBJKZXX is kept and the method
            // returns, unless the state is "C". States "A" and "C" always rebuild the table.
            if (!sControlState.Equals("A"))
            {
                if (divFJXX.Controls.Count > 0)
                    if (divFJXX.Controls[0].ID != null)
                        if (divFJXX.Controls[0].ID.Equals("tableXLXSBJKZXX"))
                            if (!sControlState.Equals("C")) return;
            }
            
            // Earlier controls are removed so the rebuilt table is the only child, which is what
            // the guard above checks through Controls[0].
            divFJXX.Controls.Clear();

            Table table = new Table();
            table.ID = "tableXLXSBJKZXX";
            table.Attributes.Add("cellpadding", "0");
            table.Attributes.Add("align", "left");
            table.Attributes.Add("cellspacing", "0");
            table.Attributes.Add("width", "100%");

            TableRow row = new TableRow();

            // icol counts the fields placed in the current row, up to four. irow counts the visual
            // rows and later sets the div height.
            int icol = 0;

            System.Data.DataSet Data = entity.getXLXSBJKZXX(sBJDID);
            // Without a stored attribute record there are no values to load, so fields show their
            // defaults in state "A" and are blank otherwise.
            if (Data.Tables[0].Rows.Count==0)
                bAddValues = false;

            System.Data.DataSet KZXXCurData = XLBJDUtils.GetControlSettings();
            int irow = 1;
            bool bLastCell = true;

            for (int i = 0; i < KZXXCurData.Tables[0].Rows.Count; i++)
            {
                // This is a substring test against the whole sHidJSLMList string, so a field is
                // hidden whenever its DYZD code appears anywhere in that string.
                if (sHidJSLMList.Contains(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim()))
                    continue;
                

                // XSBZ holds a comma list of WPIDs. Wrapping both sides in commas makes only whole
                // entries match, so "0010,0020" becomes ",0010,0020,", which contains ",0010,". An
                // empty XSBZ shows the field for every WPID.
                string sXSBZ = KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                if (!sXSBZ.Equals(""))
                {
                    string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();    //无型号时，按杂件显示
                    sXSBZ = "," + sXSBZ + ",";
                    if (!sXSBZ.Contains("," + sWPID + ","))
                    {
                        continue;
                    }
                }

                // This works like the WPID filter, comparing the comma list in SYBJFLID with the
                // category currently selected in CategoryCombo.
                string sSYBJFLID = KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                if (!sSYBJFLID.Equals(""))
                {
                    string sBJFLID = CategoryCombo.SelectedValue.Trim();
                    sSYBJFLID = "," + sSYBJFLID + ",";
                    if (!sSYBJFLID.Contains("," + sBJFLID + ","))
                    {
                        continue;
                    }
                }
                
                // When four fields are already in the row, the row is added to the table and a
                // fresh one is started.
                if (icol == 4)
                {
                    if (row != null)
                        table.Rows.Add(row);
                    row = new TableRow();
                    bLastCell = true;
                    icol = 0;
                    irow++;
                }

                bool bIsBT = KZXXCurData.Tables[0].Rows[i]["BT"].ToString().Trim().Equals("Y");

                row.Height = 20;

                string sFieldName = "XLXSBJKZXX_" + KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                string sValue = "";

                // The default QSZ is used only when adding. A stored value, when one exists, then
                // replaces it.
                if (sControlState.Equals("A"))
                    sValue = KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_QSZ"].ToString().Trim();

                if (bAddValues)
                    sValue = Data.Tables[0].Rows[0][sFieldName].ToString().Trim();

                string sCaption = KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim();

                // Type "D" fields take a whole row, with a label and a text box spanning seven
                // columns and ROWS lines. If ROWS does not parse, 3 is the fallback passed to
                // StrToInt. Setting icol to 4 makes the next field start a new row.
                if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D"))
                {
                    #region 文本框
                    if (bLastCell)
                    {
                        // bLastCell is true at the start of a row or after another "D" field, so
                        // the field can go into the current row without any padding.
                        icol = 4;
                        int irowspan = CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim(), 3);

                        XLXSBJFJXX.createLabel(row, sFieldName, sCaption, irowspan);
                        XLXSBJFJXX.createTextBox(row, sFieldName, bIsBT, sValue, irowspan == 0 ? 1 : irowspan, 0, 7, this.PageWidth);

                        // The current row is already counted in irow, hence the decrement.
                        // Starting from irow 1, a field with ROWS 3 gives 1 + 3 - 1 = 3.
                        irow += (irowspan == 0) ? 1 : irowspan;
                        irow--;
                    }
                    else
                    {
                        // A partly filled row is padded with a filler cell covering (4 - icol) * 2
                        // columns, because each field uses a label cell and a control cell. For
                        // example, one field placed gives a filler of 6 columns.
                        if (icol != 4 && icol != 0)
                        {
                            XLXSBJFJXX.createTableCell(row, (4 - icol) * 2, irow);
                        }

                        if (row != null)
                            table.Rows.Add(row);


                        row = new TableRow();
                        row.Height = 20;
                        icol = 4;

                        int irowspan = CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim(), 3);

                        XLXSBJFJXX.createLabel(row, sFieldName, sCaption, irowspan);
                        XLXSBJFJXX.createTextBox(row, sFieldName, bIsBT, sValue, irowspan == 0 ? 1 : irowspan, 0, 7, this.PageWidth);

                        irow += (irowspan == 0) ? 1 : irowspan;
                    }
                    bLastCell = true;
                    #endregion
                }
                else
                {
                    #region 文本框
                    // Every other type takes one of the four slots. The control is chosen by SJLX:
                    // "A" is numeric with unit JLDW, "B" depends on SRFS (text, combo or checked
                    // list), and "C" is a date.
                    bLastCell = false;

                    XLXSBJFJXX.createLabel(row, sFieldName, sCaption, 0);

                    if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))
                    {
                        // A stored value that is not numeric is shown as 0, the fallback passed to
                        // StrToFloat.
                        XLXSBJFJXX.createNumTextBox(row, sFieldName, bIsBT,
                            CMISproConvert.StrToFloat(sValue, 0d),
                            KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_JLDW"].ToString().Trim());
                    }
                    else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B"))
                    {
                        if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                        {
                            XLXSBJFJXX.createTextBox(row, sFieldName, bIsBT, sValue,
                                CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_ROWS"].ToString().Trim()),
                                CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()),
                                1, 1000);
                        }
                        else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B"))
                        {
                            XLXSBJFJXX.createComboBox(row, sFieldName, bIsBT, sValue, KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJLB"].ToString().Trim(),
                                KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJSQL"].ToString().Trim(),
                                CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()));
                        }
                        else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))
                        {
                            XLXSBJFJXX.createCheckedDropDownList(row, sFieldName, bIsBT, sValue, KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJLB"].ToString().Trim(),
                                KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_MJSQL"].ToString().Trim(),
                                CMISproConvert.StrToInt(KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_WIDTH"].ToString().Trim()));
                        }
                    }
                    else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C"))
                    {
                        XLXSBJFJXX.createDateTimeTextBox(row, sFieldName, bIsBT, sValue);
                    }

                    // icol advances for each non-"D" field. A SJLX or SRFS value that matches no
                    // branch still uses up a slot that holds only its label.
                    icol++;
                    #endregion
                }
            }

            // The final row is padded up to eight cells unless it is exactly full.
            if (icol != 4)
            {
                XLXSBJFJXX.createTableCell(row, (4 - icol) * 2, irow);
            }

            table.Rows.Add(row);
            divFJXX.Controls.Add(table);

            // Each counted row adds 27px, so an irow of 3 gives a div height of 81px.
            int height = irow * 27;

            divFJXX.Style["height"] = height.ToString().Trim() + "px";
        }

        /// <summary>
        /// 设置扩展属性控件状态及赋值
        /// </summary>
        private void setFJXXControlState(System.Web.UI.HtmlControls.HtmlGenericControl divFJXX, bool bEnable, string sBJDID, bool bSetValue, string sControlState)
        {
            // The method does nothing while the attribute label is hidden.
            if (!divFJXXLabel.Visible) return;

            System.Data.DataSet Data = null;

            if (bSetValue)
            {
                Data = entity.getXLXSBJKZXX(sBJDID);
                // If no attribute record is stored, controls are only enabled or disabled and keep
                // their current values.
                if (Data.Tables[0].Rows.Count == 0)
                    bSetValue = false;
            }

            System.Data.DataSet KZXXCurData = XLBJDUtils.GetControlSettings();
            for (int i = 0; i < KZXXCurData.Tables[0].Rows.Count; i++)
            {
                bool bWPEnable = true;

                // WHBZ, unlike XSBZ in LoadFJXX, only decides whether a control is enabled. It
                // uses the same comma-wrapped whole-entry matching and treats an empty WPID as
                // "0010".
                string sXSBZ = KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_WHBZ"].ToString().Trim();
                string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();    //无型号时，按杂件显示

                if (!sXSBZ.Equals(""))
                {
                    sXSBZ = "," + sXSBZ + ",";
                    if (!sXSBZ.Contains("," + sWPID + ","))
                    {
                        bWPEnable = false;
                    }
                }

                string sFieldName = "XLXSBJKZXX_" + KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();

                if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))
                {
                    // Controls are found by a prefix ("txt", "cbx" or "dat") plus the field name.
                    // A null result is skipped, but a control of another type makes the direct
                    // cast throw.
                    gtNumTextBox txtCurText = (gtNumTextBox)base.CurMaster.ContentFormControl.FindControl("txt" + sFieldName);
                    if (txtCurText != null)
                    {
                        // A control is enabled only when bEnable is true and the WPID check
                        // allowed it.
                        txtCurText.Enabled = (!bEnable) ? false : bWPEnable;
                        // A stored value that is not numeric is loaded as 0.
                        if (bSetValue) txtCurText.Value = CMISproConvert.StrToFloat(Data.Tables[0].Rows[0][sFieldName].ToString().Trim(), 0d);
                    }
                }
                else
                {
                    if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B"))
                    {
                        if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))
                        {
                            gtTextBox txtCurText = (gtTextBox)base.CurMaster.ContentFormControl.FindControl("txt" + sFieldName);
                            if (txtCurText != null)
                            {
                                txtCurText.Enabled = (!bEnable) ? false : bWPEnable;
                                if (bSetValue) txtCurText.Text = Data.Tables[0].Rows[0][sFieldName].ToString().Trim();
                            }
                        }
                        else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B"))
                        {
                            gtComboBox cbxCurComBox = (gtComboBox)base.CurMaster.ContentFormControl.FindControl("cbx" + sFieldName);
                            if (cbxCurComBox != null)
                            {
                                cbxCurComBox.Enabled = (!bEnable) ? false : bWPEnable;
                                if (bSetValue) cbxCurComBox.SelectedValue = Data.Tables[0].Rows[0][sFieldName].ToString().Trim();
                            }
                        }
                        else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))
                        {
                            gtCheckedDropDownList cbxCurComBox = (gtCheckedDropDownList)base.CurMaster.ContentFormControl.FindControl("cbx" + sFieldName);
                            if (cbxCurComBox != null)
                            {
                                cbxCurComBox.Enabled = (!bEnable) ? false : bWPEnable;
                                if (bSetValue) cbxCurComBox.SelectedValue = Data.Tables[0].Rows[0][sFieldName].ToString().Trim();
                            }
                        }
                    }
                    else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C"))
                    {
                        gtDateTimeTextBox daTextBox = (gtDateTimeTextBox)base.CurMaster.ContentFormControl.FindControl("dat" + sFieldName);
                        if (daTextBox != null)
                        {
                            daTextBox.Enabled = (!bEnable) ? false : bWPEnable;
                            // Stored dates go through ConvertDate before they are shown.
                            if (bSetValue) daTextBox.Text = CMISproConvert.ConvertDate(Data.Tables[0].Rows[0][sFieldName].ToString().Trim());
                        }
                    }
                    else if (KZXXCurData.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D"))
                    {
                        gtTextBox txtCurText = (gtTextBox)base.CurMaster.ContentFormControl.FindControl("txt" + sFieldName);
                        if (txtCurText != null)
                        {
                            txtCurText.Enabled = (!bEnable) ? false : bWPEnable;
                            if (bSetValue) txtCurText.Text = Data.Tables[0].Rows[0][sFieldName].ToString().Trim();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 设置机构编
        /// </summary>
        private void SetcbxJGBID()
        {
            // The allowed JGB keys are read as option text. An empty option allows every key, and
            // otherwise a key is kept when it occurs anywhere in that text.
            string sJGB = base.GetOption(100860018, "BJU053");

            Dictionary<string, string> di = new Dictionary<string, string>();
            // The candidates depend on the selected category, the quote date text and the selected
            // sales area, so this method has to be called again when any of them changes.
            di = XLBJDUtils.GetJGBIDByXSQYID("", CategoryCombo.SelectedValue.Trim(), datQuotationDate.Text.Trim(),cbxXSQYID.SelectedValue.Trim());
            cbxJGBID.ClearItems();
            foreach (KeyValuePair<string, string> kvp in di)
            {
                if (sJGB.Contains(kvp.Key) || sJGB.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(kvp.Value, kvp.Key));
            }

            // In add mode the first entry is selected and the change handler is called directly
            // with null arguments, so anything that depends on the selection is refreshed.
            if (base.ControlState == TControlState.Add && cbxJGBID.Items.Count > 0)
            {
                cbxJGBID.SelectedIndex = 0;
                cbxJGBID_SelectedIndexChanged(null, null); 
            }
        }

        /// <summary>
        /// Looks up the unit for an employee number. If the employee is found but the unit is
        /// blank, it falls back to the GS row with the smallest GS_SYDWID. If the employee is not
        /// found, it returns "".
        /// </summary>
        private static string GetSWDWID(string sUserGH)
        {
            String sValue = "";

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            SQL.Add("select RSRYJBXX_SYDWID   ");
            SQL.Add("   from RSRYJBXX  ");
            SQL.Add("   where 1=1  ");
            SQL.Add("   and RSRYJBXX_GH = :pGH   ");
            SQL.ParamByName("pGH").Value = sUserGH;

            System.Data.DataSet Data = Database.OpenDataSet(SQL);

            if (Data.Tables[0].Rows.Count > 0)
            {
                sValue = Data.Tables[0].Rows[0][0].ToString().Trim();
                if (sValue.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add(" select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID ");
                    Data = Database.OpenDataSet(SQL);

                    if (Data.Tables[0].Rows.Count > 0)
                    {
                        sValue = Data.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
            }

            return sValue;
        }
        
        /// <summary>
        /// The single parameter is compared with both KH_MC and KH_YWMC. The first match's ID is
        /// returned, or "" when nothing matches.
        /// </summary>
        private string GetKHID(string sMC)
        {
            string sValue = "";

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();

            SQL.Add("select kh_khid   ");
            SQL.Add("   from kh  ");
            SQL.Add("   where 1=1 and (KH_MC = :pMC or KH_YWMC=:pMC) ");
            SQL.ParamByName("pMC").Value = sMC;

            System.Data.DataSet Data = Database.OpenDataSet(SQL);

            if (Data.Tables[0].Rows.Count > 0)
            {
                sValue = Data.Tables[0].Rows[0][0].ToString().Trim();
            }

            return sValue;
        }

        /// <summary>
        /// 公用参数 控制编码
        /// </summary>
        private string GetGYKHSQL(string sKHID)
        {
            // Returns a SQL fragment for the caller to append. An empty or null customer ID yields
            // "".
            string sValue = "";
            if (string.IsNullOrEmpty(sKHID)) return sValue;

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();

            SQL.Add(" select  distinct XLGYKMXXX_GYKH ");
            SQL.Add("   from BZGYCS   ");
            SQL.Add("   left join XLGYKMXXX on XLGYKMXXX_GYCSID=BZGYCS_GYCSID  ");
            // A parameter row applies when its comma-wrapped CSZ list contains the customer ID, or
            // when CSZ is blank. For example, CSZ "K1,K2" with ID K2 gives ",K1,K2," like
            // "%,K2,%".
            SQL.Add("   where  BZGYCS_GYCSMC='客户代码' and ((','||ltrim(rtrim(XLGYKMXXX_CSZ))||',' like :pCSZ) OR isnull(XLGYKMXXX_CSZ,' ')=' ' )");
            SQL.ParamByName("pCSZ").Value = "%," + sKHID + ",%";
            System.Data.DataSet Data = Database.OpenDataSet(SQL);

            if (Data.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < Data.Tables[0].Rows.Count; i++)
                {
                    string sGYKH = Data.Tables[0].Rows[i][0].ToString().Trim();
                    // Each GYKH value adds a prefix match on names that start with that value
                    // followed by a slash, with any quotes doubled by SqlLiteral.
                    sValue += "or XLBZ_XLBZLXMC like '" + SqlLiteral(sGYKH) + "/%' ";
                }
                
            }
            // The result keeps rows whose XLBZ_DZSC is not 'Y' plus rows matching any prefix. GYKH
            // "AB" gives "and ( isnull(XLBZ_DZSC,'N')='N'or XLBZ_XLBZLXMC like 'AB/%'  )". If no
            // GYKH rows are found, the method returns "".
            if (!string.IsNullOrEmpty(sValue)) sValue = "and ( isnull(XLBZ_DZSC,'N')='N'" + sValue+" )";
            return sValue;
        }
        
    }
}
