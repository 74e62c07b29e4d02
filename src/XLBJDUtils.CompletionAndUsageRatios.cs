/*
 * Keeps cable sales quote detail rows (XLXSBJDMX) and the tables tied to them in sync in the DBERP
 * database through parameterised SqlBuilder statements. UpdateQuoteCompletion expires matching
 * detail lines on the same customer's other active quotes and then marks the given quote's lines
 * active with completion data. InsertIntoBJDCLYLBL and DeleteBJDCLYLBL maintain BJDCLYLBL rows per
 * quote line, but only when the category's XLXSBJFL_TZYLBL flag is "Y". InsertFKMX rebuilds
 * XLXSBJDFKMX material rows inside one transaction, and the rest are small lookups, flag updates
 * and string helpers.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Control;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Compress;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Runs two stages in order: first it closes lines on the customer's other active quotes
        /// that share a model, spec, standard and voltage key with this quote, then it opens every
        /// line of this quote. The database and SqlBuilder are created before the config check, so
        /// they are obtained even when the feature is off.
        /// </summary>
        public static void UpdateQuoteCompletion(string sBJDID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);

            // The whole method does nothing unless the quotation config read for this key has
            // MeasureBidCompleteTime equal to "Y".
            if (GetQuotationConfig(100860000).MeasureBidCompleteTime.Equals("Y"))
            {
                try
                {
                    //客户、报价日期
                    string sKH = "";
                    // If the quote header row is missing, both stay empty, and the later queries
                    // run with an empty customer and an empty date string.
                    string sBJRQ = "";
                    
                    tsql.Clear();
                    tsql.Add(" select XLXSBJD_KH,XLXSBJD_BJRQ from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
                    tsql.ParamByName("pBJDID").Value = sBJDID;
                    DataSet ds = dberp.OpenDataSet(tsql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        sKH = ds.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
                        sBJRQ = ds.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                    }
                    
                    //查询报价单号
                    tsql.Clear();
                    // Lists the other quotes of the same customer that still have at least one
                    // XLXSBJDMX_ZXBZ = 'Y' line, with each one's own XLXSBJD_BJRQ. The current
                    // quote is excluded, so stage one never touches it.
                    tsql.Add(" select distinct XLXSBJDMX_BJDID,XLXSBJD_BJRQ from XLXSBJDMX ");
                    tsql.Add(" left join XLXSBJD on XLXSBJD_BJDID =  XLXSBJDMX_BJDID ");
                    tsql.Add(" where XLXSBJD_KH = :pKH and isnull(XLXSBJDMX_ZXBZ,'N') = 'Y' and XLXSBJDMX_BJDID <> :pBJDID ");
                    tsql.ParamByName("pKH").Value = sKH;
                    tsql.ParamByName("pBJDID").Value = sBJDID;
                    ds = dberp.OpenDataSet(tsql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        //更新失效日期
                        tsql.Clear();
                        // The MERGE text is built once and reused for every older quote; only the
                        // parameter values change per loop pass. It matches an old quote's active
                        // lines on the four ids found anywhere in the current quote, sets ZXBZ to
                        // 'N' and writes the end date into XLXSBJDMX_BJSXRQZ.
                        tsql.Add(" merge into XLXSBJDMX tag ");
                        tsql.Add(" using( ");
                        tsql.Add(" select distinct XLXSBJDMX_XLXHID as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,XLXSBJDMX_DYDJID as DYDJID from XLXSBJDMX ");
                        tsql.Add(" where XLXSBJDMX_BJDID = :pBJDID ) sor ");
                        tsql.Add(" on( XLXSBJDMX_BJDID = :pOldBJDID and isnull(XLXSBJDMX_ZXBZ,'N') = 'Y' ");
                        tsql.Add(" and XLXSBJDMX_XLXHID = XLXHID and XLXSBJDMX_XLGGID = XLGGID and XLXSBJDMX_XLBZID = XLBZID and XLXSBJDMX_DYDJID = DYDJID) ");
                        tsql.Add(" when matched then update set XLXSBJDMX_ZXBZ = 'N',XLXSBJDMX_BJSXRQZ = :pBJRQ ");
                        // Each pass rebinds all three parameters before executing, because the
                        // same SqlBuilder instance is executed again for each row.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            string said = dr["XLXSBJDMX_BJDID"].ToString().Trim();
                            string sOLDBJRQ = dr["XLXSBJD_BJRQ"].ToString().Trim();

                            DateTime oldbjrq = CMISproConvert.StrToDateTime(sOLDBJRQ);
                            // The end date is the day before the new quote's date, but never
                            // earlier than the old quote's own date. Example: new quote on day 10,
                            // old on day 5, so the end is day 9; old on day 12, so the end is
                            // clamped to day 12.
                            DateTime bjrq = CMISproConvert.StrToDateTime(sBJRQ).AddDays(-1);
                            if (bjrq < oldbjrq)
                                bjrq = oldbjrq;

                            tsql.ParamByName("pBJDID").Value = sBJDID;
                            tsql.ParamByName("pOldBJDID").Value = said;
                            // The date is passed as a short date string in the current culture's
                            // format, not as a DateTime.
                            tsql.ParamByName("pBJRQ").Value = bjrq.ToShortDateString().Trim();
                            dberp.ExecSQL(tsql);
                        }

                    }


                    //更新生效日期及报价完成时间
                    tsql.Clear();
                    // Stage two joins each line of this quote to XLXSCLQD on the same four ids and
                    // updates the line matched by BJDID and XH.
                    tsql.Add(" merge into XLXSBJDMX tag ");
                    tsql.Add(" using( ");
                    tsql.Add(" select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as XH,XLXSCLQD_TZL from XLXSBJDMX ");
                    tsql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID ");
                    tsql.Add(" where XLXSBJDMX_BJDID = :pBJDID ) sor ");
                    tsql.Add(" on( XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = XH ) ");
                    // Sets the line active, uses the quote date as start date (BJSXRQS) and stores
                    // the completion time. U_XLXSBJDMX_KHTZ is filled from XLXSCLQD_TZL only when
                    // it is currently 0; a non-zero value is kept.
                    tsql.Add(" when matched then update set XLXSBJDMX_ZXBZ = 'Y',XLXSBJDMX_BJSXRQS = :pBJRQ,XLXSBJDMX_BJWCSJ = :pBJWCSJ,U_XLXSBJDMX_KHTZ = case when U_XLXSBJDMX_KHTZ = 0 then XLXSCLQD_TZL else U_XLXSBJDMX_KHTZ end ");
                    tsql.ParamByName("pBJRQ").Value = sBJRQ;
                    tsql.ParamByName("pBJWCSJ").Value = DateTime.Now;
                    tsql.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(tsql);
                }
                catch (Exception ex)
                {
                    // Errors are only traced with the "UpdateBJWCSJ：" prefix and not rethrown. No
                    // transaction is opened here, so merges that already ran are not undone by
                    // this method.
                    Mac.MacLog.TraceFormat(string.Format("UpdateBJWCSJ：" + ex.Message));
                }
            }
        }

        /// <summary>
        /// 更新报价单待处理样例表
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sBJFLID"></param>
        public static void InsertIntoBJDCLYLBL(TDatabase dberp, string sBJDID, string sBJFLID)
        {
            // BJDCLYLBL is maintained only for categories whose XLXSBJFL_TZYLBL is exactly "Y";
            // any other value makes the call a no-op.
            ComponentCategoryInfo bjflxx = GetBJFLXX(sBJFLID);
            string sTZYLBL = bjflxx.XLXSBJFL_TZYLBL;
            if (sTZYLBL.Equals("Y"))
            {
                SqlBuilder tsql = new SqlBuilder(dberp);

                #region 先删除没用的数据
                // Removes this quote's BJDCLYLBL rows that no longer match a detail row on BJDID,
                // XH and all four ids. This must run before the insert: the insert checks only
                // BJDID and XH, so a stale row whose ids changed would otherwise block a fresh row
                // for that XH.
                tsql.Clear();
                tsql.Add(" delete from BJDCLYLBL where not exists(select 1 from XLXSBJDMX where XLXSBJDMX_BJDID = BJDCLYLBL_BJDID and XLXSBJDMX_XH = BJDCLYLBL_XH ");
                tsql.Add(" and XLXSBJDMX_XLXHID = BJDCLYLBL_XLXHID and XLXSBJDMX_XLGGID = BJDCLYLBL_XLGGID and XLXSBJDMX_XLBZID = BJDCLYLBL_XLBZID ");
                tsql.Add(" and XLXSBJDMX_DYDJID = BJDCLYLBL_DYDJID and XLXSBJDMX_BJDID = :pBJDID ) ");
                tsql.Add(" and BJDCLYLBL_BJDID = :pBJDID ");
                tsql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(tsql);
                #endregion 

                #region 再插入新明细
                // Creates one row per detail line of the quote that has none yet, copying the ids
                // and XLYSID and setting BJDCLYLBL_BBID to 1.
                tsql.Clear();
                tsql.Add(" insert into BJDCLYLBL (BJDCLYLBL_BJDID,BJDCLYLBL_XH,BJDCLYLBL_BBID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID,BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID,BJDCLYLBL_XLYSID ");
                // Appends the columns BJDCLYLBL_YLBL01 to BJDCLYLBL_YLBL80; PadLeft makes 1 become
                // "01", and 10 to 80 stay two digits.
                for (int i = 1; i <= 80; i++)
                {
                    tsql.Add(" ,BJDCLYLBL_YLBL" + i.ToString().PadLeft(2, '0'));
                }
                tsql.Add(" ) ");
                tsql.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,1,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID ");
                // Adds exactly 80 constant 1 values, so the select list lines up with the 80 YLBL
                // columns listed above; both loop bounds must change together.
                for (int i = 1; i <= 80; i++)
                {
                    tsql.Add(" ,1");
                }
                tsql.Add(" from XLXSBJDMX");
                tsql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
                // Skips lines that already have a row, so repeated calls do not duplicate rows and
                // do not reset existing YLBL values.
                tsql.Add(" and not exists(select 1 from BJDCLYLBL where BJDCLYLBL_BJDID  = XLXSBJDMX_BJDID and BJDCLYLBL_XH = XLXSBJDMX_XH) ");
                tsql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(tsql);
                #endregion 
            }
        }

        /// <summary>
        /// 删除报价单待处理样例表
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="sBJDXHList"></param>
        public static void DeleteBJDCLYLBL(TDatabase dberp, string sBJDID, string sBJFLID, string sBJDXHList)
        {
            // Passes 0 as VBJDID, which selects the XH-list branch of the full overload.
            DeleteBJDCLYLBL(dberp, sBJDID, sBJFLID, sBJDXHList, 0);
        }
        /// <summary>
        /// Deletes this quote's BJDCLYLBL rows, guarded by the same category flag as the insert. A
        /// positive VBJDID restricts the delete to the XH values listed in V_BJDXH under that id;
        /// otherwise the XH list is used.
        /// </summary>
        public static void DeleteBJDCLYLBL(TDatabase dberp, string sBJDID, string sBJFLID, string sBJDXHList, int VBJDID)
        {
            ComponentCategoryInfo bjflxx = GetBJFLXX(sBJFLID);
            string sTZYLBL = bjflxx.XLXSBJFL_TZYLBL;
            if (sTZYLBL.Equals("Y"))
            {
                SqlBuilder tsql = new SqlBuilder(dberp);

                #region 先删除没用的数据
                tsql.Clear();
                tsql.Add(" delete from BJDCLYLBL where BJDCLYLBL_BJDID = :pBJDID ");
                tsql.ParamByName("pBJDID").Value = sBJDID;
                if (VBJDID > 0)
                {
                    tsql.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = BJDCLYLBL_BJDID and V_BJDXH_BJDXH = BJDCLYLBL_XH) ");
                    tsql.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    // When VBJDID is not positive and the list is empty, no extra condition is
                    // added, so every BJDCLYLBL row of the quote is deleted.
                    if (!sBJDXHList.Equals(""))
                        tsql.Add(" and " + CMISproDataBase.GetWhereEqual("BJDCLYLBL_XH", sBJDXHList));
                }
                dberp.ExecSQL(tsql);
                #endregion 
            }
        }

        /// <summary>
        /// XLXSBJGWWL 表是否存在记录
        /// </summary>
        /// <returns></returns>
        public static bool HasAnyQuoteLinkRecords()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            // Reads every row of XLXSBJGWWL with no filter; the result is true as soon as the
            // table has at least one row.
            tsql.Add("select 1 from XLXSBJGWWL where 1=1 ");
            DataSet ds = dberp.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 存附客材质
        /// </summary>
        /// <param name="tSession"></param>
        /// <param name="sBJDID"></param>
        public static void InsertFKMX(CMISproSession tSession, string sBJDID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            // Both the delete and the insert run in one transaction, so the old XLXSBJDFKMX rows
            // for the quote are only removed if the new rows are written too.
            dberp.BeginTrans();
            try
            {
                tsql.Clear();
                tsql.Add(" delete from XLXSBJDFKMX where XLXSBJDFKMX_BJDID=:pBJDID ");
                tsql.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(tsql);

                bool blDZCP = false;
                // When XLXSBJCPYS has any row, the lookups below also group and join on XLYSID;
                // otherwise they match on the four ids only.
                if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 XLXSBJCPYS_CPYT from XLXSBJCPYS where 1=1"))
                {
                    blDZCP = true;
                }
                StringBuilder sbSql = new StringBuilder();
                sbSql.AppendLine("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,");
                // The material id is the line's own XLXSBJDMX_WLID when it is not blank, else the
                // smallest id from XLXSBJXDWL (alias c), else the smallest id from XLXLB (alias
                // a). The user id, name and time are selected as parameters so each inserted row
                // carries them.
                sbSql.AppendLine("       case when isnull(XLXSBJDMX_WLID,' ') <> ' ' then XLXSBJDMX_WLID when isnull(c.minWLID,' ') <> ' ' then c.minWLID else a.minWLID end as WLID, :pWHRID ,:pWHR, :pWHSJ ");
                sbSql.AppendLine(" from XLXSBJDMX ");
                sbSql.AppendLine(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                if (blDZCP)
                {
                    // Only materials whose WL row is not marked WL_TYBZ = 'Y' are considered, and
                    // min() picks one id per key group.
                    sbSql.AppendLine("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,XLXSBJXDWL_XLYSID as XLYSID,min(XLXSBJXDWL_WLID) as minWLID ");
                    sbSql.AppendLine("            from XLXSBJXDWL");
                    sbSql.AppendLine("           where 1=1");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    sbSql.AppendLine("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID");
                    // Matches on the line's XDXLXHID and XDXLBZID and on the spec id mapped
                    // through XLXSBJXLGGTHB_XLGGIDCH, not on the line's own model, spec and
                    // standard ids.
                    sbSql.AppendLine("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID and c.XLYSID=XLXSBJDMX_XLYSID ");
                    // Builds one union: models that have an XSBJXHTH entry are reported under
                    // XSBJXHTH_BJXLXHID, and models without one under their own XLXLB_XLXHID. Both
                    // halves skip XLXLB rows with TYBZ 'Y'.
                    sbSql.AppendLine("left join (select  XSBJXHTH_BJXLXHID  as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,minWLID ");
                    sbSql.AppendLine("            from ( ");
                    sbSql.AppendLine("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID,min(XLXLB_WLID)as minWLID ");
                    sbSql.AppendLine("            from XLXLB ");
                    sbSql.AppendLine("            where 1=1 ");
                    sbSql.AppendLine("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    sbSql.AppendLine("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID)");
                    sbSql.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
                    sbSql.AppendLine("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    sbSql.AppendLine("            union all");
                    sbSql.AppendLine("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,XLXLB_XLYSID as XLYSID,min(XLXLB_WLID)as minWLID ");
                    sbSql.AppendLine("            from XLXLB ");
                    sbSql.AppendLine("            where isnull(XLXLB_TYBZ,' ')<>'Y' ");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')  ");
                    sbSql.AppendLine("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )  ");
                    sbSql.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID  ");
                    sbSql.AppendLine("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID and a.XLYSID=XLXSBJDMX_XLYSID ");
                }
                else
                {
                    // Same lookups as the branch above, without XLYSID in grouping or join
                    // conditions.
                    sbSql.AppendLine("left join (select XLXSBJXDWL_XLXHID as XLXHID,XLXSBJXDWL_XLGGID as XLGGID,XLXSBJXDWL_XLBZID as XLBZID,XLXSBJXDWL_DYDJID as DYDJID,min(XLXSBJXDWL_WLID) as minWLID ");
                    sbSql.AppendLine("            from XLXSBJXDWL");
                    sbSql.AppendLine("           where 1=1");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXSBJXDWL_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    sbSql.AppendLine("           group by XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID");
                    sbSql.AppendLine("           ) c on c.XLXHID=XLXSBJDMX_XDXLXHID and c.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and c.XLBZID=XLXSBJDMX_XDXLBZID and c.DYDJID=XLXSBJDMX_DYDJID ");
                    sbSql.AppendLine("left join (select XSBJXHTH_BJXLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID, minWLID ");
                    sbSql.AppendLine("            from ( ");
                    sbSql.AppendLine("            select XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,min(XLXLB_WLID)as minWLID ");
                    sbSql.AppendLine("            from XLXLB ");
                    sbSql.AppendLine("            where 1=1 ");
                    sbSql.AppendLine("            and isnull(XLXLB_TYBZ,' ')<> 'Y' ");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')");
                    sbSql.AppendLine("            and exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )");
                    sbSql.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID ");
                    sbSql.AppendLine("            ) tmpXL left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    sbSql.AppendLine("            union all ");
                    sbSql.AppendLine("            select XLXLB_XLXHID as XLXHID,XLXLB_XLGGID as XLGGID,XLXLB_XLBZID as XLBZID,XLXLB_DYDJID as DYDJID,min(XLXLB_WLID)as minWLID  ");
                    sbSql.AppendLine("            from XLXLB  ");
                    sbSql.AppendLine("            where isnull(XLXLB_TYBZ,' ')<>'Y'   ");
                    sbSql.AppendLine("            and exists(select 1 from WL where WL_WLID=XLXLB_WLID and isnull(WL_TYBZ,' ')<>'Y')   ");
                    sbSql.AppendLine("            and not exists(select 1 from XSBJXHTH where XSBJXHTH_XLXHID = XLXLB_XLXHID )   ");
                    sbSql.AppendLine("            group by XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID   ");
                    sbSql.AppendLine("           ) a on a.XLXHID=XLXSBJDMX_XDXLXHID and a.XLGGID= XLXSBJXLGGTHB_XLGGIDCH and a.XLBZID=XLXSBJDMX_XDXLBZID and a.DYDJID=XLXSBJDMX_DYDJID ");

                }
                // Only lines of this quote with a blank XLXSBJDMX_WLID and XLXSBJDMX_ZB of 'Y' or
                // 'P' get a row.
                sbSql.AppendLine(" where XLXSBJDMX_BJDID=:pBJDID  and  isnull(XLXSBJDMX_WLID,' ') =' ' and (isnull(XLXSBJDMX_ZB,' ') = 'Y' or isnull(XLXSBJDMX_ZB,' ') = 'P') ");

                tsql.Clear();
                tsql.Add("insert into XLXSBJDFKMX(XLXSBJDFKMX_BJDID,XLXSBJDFKMX_XH,XLXSBJDFKMX_WLID,XLXSBJDFKMX_WHRID,XLXSBJDFKMX_WHR,XLXSBJDFKMX_WHSJ)");
                tsql.Add(sbSql.ToString());
                tsql.ParamByName("pBJDID").Value = sBJDID;
                tsql.ParamByName("pWHRID").Value = tSession.UserId;
                tsql.ParamByName("pWHR").Value = tSession.UserName;
                tsql.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(tsql);
                dberp.CommitTrans();
            }
            catch
            {
                // Any failure rolls back both the delete and the insert and is not reported to the
                // caller, so the quote keeps its previous XLXSBJDFKMX rows.
                dberp.RollbackTrans();
            }
        }

        /// <summary>
        /// 去掉ERP规格表结尾的 (*)  (**)     
        /// </summary>
        public static string RemoveTrailingAsterisks(string input)
        {
            // "(**)" strips four characters and "(*)" strips three, for example "ABC(**)" becomes
            // "ABC" and "ABC(*)" becomes "ABC". Any other string is returned unchanged. A null
            // input throws.
            if (input.EndsWith("(**)"))
            {
                return input.Substring(0, input.Length - 4);
            }
            else if (input.EndsWith("(*)"))
            {
                return input.Substring(0, input.Length - 3);
            }
            else
                return input;
        }

        /// <summary>
        /// 从MIS规格表拆分带*号的字段查询ERP表获取对应关系
        /// </summary>
        /// <param name="sXLBZMS"></param>
        /// <returns></returns>
        public static string GetFeatureIdByName(string sXLBZMS)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);

            tsql.Clear();
            // Looks up XLBZ by XLBZ_XLBZMS after the trailing "(*)" or "(**)" marker is removed,
            // so "X(*)" and "X" find the same row.
            tsql.Add(" select XLBZ_XLBZID,XLBZ_XLBZLXMC FROM XLBZ WHERE XLBZ_XLBZMS=:pBZMS ");
            tsql.ParamByName("pBZMS").Value = RemoveTrailingAsterisks(sXLBZMS);
            DataSet ds = dberp.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Uses only the first row and returns "XLBZID|XLBZID|XLBZLXMC", with the id
                // repeated; when nothing matches, the result is an empty string.
                return ds.Tables[0].Rows[0]["XLBZ_XLBZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["XLBZ_XLBZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["XLBZ_XLBZLXMC"].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// 批量更新mis报价单纯计ERP报价是否显示物料编码
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sBJDXHList"></param>
        /// <param name="sJMBGS"></param>
        public static void UpdateJMBGS(string sBJDID, string sBJDXHList, string sJMBGS)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            tsql.Clear();
            tsql.Add(" update XLXSBJDMX set XLXSBJDMX_JMBGS=:pJMBGS  ");
            tsql.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            // An empty list updates XLXSBJDMX_JMBGS on every line of the quote; otherwise only the
            // lines whose XH matches the condition GetWhereEqual builds from the list.
            if (!sBJDXHList.Equals(""))
            {
                tsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            tsql.ParamByName("pJMBGS").Value = sJMBGS.Trim();
            tsql.ParamByName("pBJDID").Value = sBJDID.Trim();
            dberp.ExecSQL(tsql);
        }

        /// <summary>
        /// Returns true at once when IsJGEJGB accepts the JGB id, without querying. Otherwise it
        /// checks whether XLXSJGBMX has a row for the four ids under either the JGC id list or the
        /// single JGB id.
        /// </summary>
        public static bool ISExistJGBMX(string sJGBID, string sJGCIDS, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            bool blExist = false;
            if (IsJGEJGB(sJGBID))
                return true;


            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);
            tsql.Clear();
            tsql.Add(" select 1 from XLXSJGBMX ");
            // A non-blank sJGCIDS switches the join to XLXSJGB_MXBH 'JGC' and the filter to that
            // id list; in that case sJGBID is not used for the filter.
            if (!sJGCIDS.Trim().Equals(""))
                tsql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGC' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            else
                tsql.Add(" left join XLXSJGB on XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
            // A NULL XLXSJGBMX_DYDJID is compared as a single space here, while all four inputs
            // are trimmed before binding.
            tsql.Add(" where XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID ");
            if (!sJGCIDS.Trim().Equals(""))
                tsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS.Trim()));
            else
            {
                tsql.Add("   and XLXSJGBMX_JGBID = :pJGBID ");
                tsql.ParamByName("pJGBID").Value = sJGBID.Trim();
            }
            tsql.ParamByName("pXLXHID").Value = sXLXHID.Trim();
            tsql.ParamByName("pXLGGID").Value = sXLGGID.Trim();
            tsql.ParamByName("pXLBZID").Value = sXLBZID.Trim();
            tsql.ParamByName("pDYDJID").Value = sDYDJID.Trim();
            DataSet ds = dberp.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                blExist = true;
            }
            return blExist;

        }

        /// <summary>
        /// Returns true on the first pattern found as a substring of input and false for an empty
        /// pattern array. A null input throws as soon as there is a pattern to check.
        /// </summary>
        private static bool ContainsAny(string input, string[] patterns)
        {
            foreach (string pattern in patterns)
            {
                if (input.Contains(pattern))
                {
                    return true;
                }
            }
            return false;
        }


    }
}
