/*
 * Shows a grid of XLJGCZBLM rows for one structure table and version, taken from the page
 * parameters JGCZBID and JGCZBBBID, and lets the user fill their XLJGCZBLM_BJCLID links to
 * XLXSBJCL quote materials. GetQuerySql builds the grid query. The standard query, paging and
 * refresh paths each place that query on the shared entity before the grid binds. Two match
 * buttons fill empty links: one matches by equal name and one by a subtype-and-id key. When rows
 * stay unmatched and the config allows it, they ask through the shared Confirm state, and on a
 * later postback carrying 'Y' they call XZ_BJCL or XZZL_BJCL to insert new materials and link
 * them. A clear button blanks every link of the structure version, and a row double-click opens
 * JGCZBLMInfo.aspx with that row's keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid page built on SingleGridBase. The base receives the grid, entity and master
    /// through the properties set in Page_Load and runs the generic query and paging handlers. This
    /// class overrides those handlers to set its own SQL first.
    /// </summary>
    public class JGCZBLMList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnXZBJCL;
        protected gtToolButton GtToolButton1;
        protected gtToolButton btnQKBJCL;
        protected gtButton btnRefresh;
        /// <summary>
        /// Grid bound through entity; its DataKeyNames are set in Page_Load and read by the
        /// double-click handler.
        /// </summary>
        protected gtGridView grdJGCZBLM;

        /// <summary>
        /// Query holder shared by every grid path. GetQuerySql writes its QuerySelSql and adds bind
        /// values to its Param collection, and Master_OnStandardQuery binds the grid through it.
        /// </summary>
        private OrgControlBlock entity = new OrgControlBlock();

        /// <summary>
        /// Typed view of the page's master, used for the toolbar switches and handed to the base as
        /// CurMaster; the cast throws if the page runs under a master of another type.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings are assigned on every request, before InitPage runs, because the base
            // reads them from there.
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = Master;
            CurEntity = entity;
            ModuleGV = grdJGCZBLM;
            PageHeight = 600;
            PageWidth = 750;

            // Keys kept per grid row. grdJGCZBLM_RowDoubleClick reads BJCL, XLJGCZBLM_CZBLMMC,
            // XLJGCZBLM_CLQDL, XLJGCZBLM_XLCLZLID, XLJGCZBLM_CZBLMBH and XLCLID from them, so each
            // name must match a column alias returned by GetQuerySql.
            DataKeyNames = new string[] { "BJCL", "XLJGCZBLM_CZBLMBH", "XLJGCZBLM_CZBLMMC", "XLJGCZBLM_CLQDL",
                "XLJGCZBLM_XLCLZLID","XLJGCZBLM_XLCLID","XLCLID"
            };

            // All standard master buttons are switched off; changes go through the button handlers
            // below instead.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableQueryBtn = false;
            InitPage();
            // Only the first request queries here; later requests requery only through the
            // handlers that call the query or paging methods.
            if (!Page.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The query text is placed on the entity before the base handler and GridDataBind run,
            // so both work with this page's SQL.
            entity.EntityTable.QuerySelSql = GetQuerySql();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdJGCZBLM, tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The query is rebuilt on each page change so paging keeps the same filters. The
            // selection is reset so a row index from the old page is not applied to the new one.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            grdJGCZBLM.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //基类的RowDataBound方法
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Builds the grid SELECT: each XLJGCZBLM row with its material and its quote material
        /// shown as 'id|name'. It keeps only rows with a nonblank XLJGCZBLM_CLQDL and
        /// XLJGCZBLM_ZDLMLX of '4', plus the JGCZBID and JGCZBBBID filters when those page
        /// parameters exist. Without either parameter, rows of every structure table pass.
        /// </summary>
        private string GetQuerySql()
        {
            StringBuilder sb = new StringBuilder();
            // XLJGCZBLM_XLCLID is returned twice: as display text, e.g. id 'A1' with name 'CU'
            // gives 'A1|CU', and raw as XLCLID, which the double-click passes on.
            sb.AppendLine(" select XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,XLJGCZBLM_CLQDL, XLJGCZBLM_XLCLZLID,rtrim(XLJGCZBLM_XLCLID)||'|'||rtrim(CL.XLCLMC)  as XLJGCZBLM_XLCLID,XLJGCZBLM_XLCLID AS XLCLID, ");
            // A blank or null XLJGCZBLM_BJCLID yields a single space, which trims to empty in the
            // double-click. Otherwise the column is 'id|name', and the double-click splits the id
            // off at the first '|'.
            sb.AppendLine("        case isnull(XLJGCZBLM_BJCLID,' ') when ' ' then ' ' else rtrim(XLJGCZBLM_BJCLID)||'|'||XLXSBJCL_BJCLMC end as BJCL ,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ ");
            sb.AppendLine("     from XLJGCZBLM ");
            sb.AppendLine("     left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");

            // CL stacks the nine material tables into one list of subtype code, id and name. Each
            // branch adds its subtype code as a literal and keeps only rows whose WLID is a single
            // space.
            sb.AppendLine("     left join ( ");
            sb.AppendLine("                   select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' ");
            sb.AppendLine("                    union all ");
            sb.AppendLine("                   select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' ");
            // Rows whose subtype is 'DTCP' are joined against the 'DTCL' branch. Because the join
            // is left, a row with no matching material still shows.
            sb.AppendLine("               ) CL on  CL.XLCLZLID=case when XLJGCZBLM_XLCLZLID='DTCP' then 'DTCL' else XLJGCZBLM_XLCLZLID end and CL.XLCLID = XLJGCZBLM_XLCLID ");

            sb.AppendLine("       where 1 = 1 ");
            // Rows with a blank XLJGCZBLM_CLQDL are hidden here and are also skipped by every
            // statement below that fills XLJGCZBLM_BJCLID.
            sb.AppendLine("       and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            // The ids are bound as parameters, not spliced into the SQL text.
            if (PageParam.ContainsKey("JGCZBID"))
            {
                sb.AppendLine("       and XLJGCZBLM_JGCZBID=:pJGCZBID ");
                entity.Param.Add("pJGCZBID", PageParam.GetRTrimString("JGCZBID"));
            }
            if (PageParam.ContainsKey("JGCZBBBID"))
            {
                sb.AppendLine("       and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                entity.Param.Add("pJGCZBBBID", PageParam.GetRTrimString("JGCZBBBID"));
            }
            sb.AppendLine("       and XLJGCZBLM_ZDLMLX='4' ");
            // Sorted by column number, and within one number by XLJGCZBLM_HLMLX descending.
            sb.AppendLine("       order by XLJGCZBLM_CZBLMBH asc,XLJGCZBLM_HLMLX desc ");
            return sb.ToString();
        }
        /// <summary>
        /// Reads the quotation config for the same id as UMID and returns its DetailBidCalcMode, or
        /// 'Y' when that is null or empty. The match handlers offer to create missing materials
        /// only when the result is exactly 'Y'.
        /// </summary>
        private string GetSFXZPZ()
        {
            string SFXZPZ = "Y";
            BidFormConfig Info = XLBJDUtils.GetQuotationConfig(100860020);
            if (!string.IsNullOrEmpty(Info.DetailBidCalcMode))
                SFXZPZ = Info.DetailBidCalcMode;
            return SFXZPZ;
        }

        /// <summary>
        /// Runs over up to two postbacks, driven by the Confirm answer stored under 'ask'. With no
        /// answer it matches by name and may ask whether to create materials for rows still
        /// unmatched. On the postback carrying 'Y' it runs XZ_BJCL; with 'N' it only clears the
        /// answer; any other answer does nothing.
        /// </summary>
        protected void btnPPBJCL_Click(object sender, EventArgs e)
        {
            // 根据报价材料名称匹配报价材料
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Set when a match or insert has run, so CLQDList.UpdatCLZL is called at the end for
            // this structure version.
            bool correct = false;
            if (Confirm.GetValue("ask").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else if (Confirm.GetValue("ask").Trim().Equals("Y"))
            {
                Confirm.Clear();
                // XZ_BJCL opens and commits its own transaction on the same connection.
                XZ_BJCL(dberp, SQL);
                correct = true;
            }
            else if (Confirm.GetValue("ask").Trim().Equals(""))
            {
                try
                {
                    // Both merges share one transaction, so a failure in the second rolls back the
                    // first.
                    dberp.BeginTrans();
                    SQL.Clear();
                    SQL.Add(" merge into XLJGCZBLM tar ");
                    SQL.Add(" using (  ");
                    // Names shared by several XLXSBJCL rows collapse to their smallest id, so each
                    // name maps to one material; e.g. ids 'B2' and 'B1', both named X, give 'B1'.
                    SQL.Add("   SELECT min(XLXSBJCL_BJCLID) as XLXSBJCL_BJCLID, XLXSBJCL_BJCLMC FROM XLXSBJCL GROUP BY XLXSBJCL_BJCLMC ");
                    SQL.Add(" )  sor ");
                    SQL.Add(" on( ");
                    SQL.Add("  sor.XLXSBJCL_BJCLMC = tar.XLJGCZBLM_CZBLMMC");
                    SQL.Add("  and XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    // Only rows of this structure version that have a nonblank XLJGCZBLM_CLQDL and
                    // no link yet are filled; rows already linked keep their link.
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");
                    SQL.Add("XLJGCZBLM_BJCLID=sor.XLXSBJCL_BJCLID, ");
                    SQL.Add("       XLJGCZBLM_WHR= :pWHR, ");
                    SQL.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                    SQL.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");

                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    // Maintainer name, id and time are stamped only on rows the merge updates.
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    SQL.Add(" merge into XLJGCZBLM tar ");
                    SQL.Add(" using (  ");
                    SQL.Add("   select XLXSBJCLDH_XLCLZLID as XLCLZLID,XLXSBJCLDH_XLCLID as XLCLID,XLXSBJCLDH_BJCLID as BJCLID from XLXSBJCLDH where 1= 1 ");
                    SQL.Add(" )  sor ");
                    SQL.Add(" on( ");
                    // Material subtype and id are copied only when the linked quote material has
                    // exactly one XLXSBJCLDH row; with none or several, the row keeps its current
                    // material.
                    SQL.Add("  sor.BJCLID = XLJGCZBLM_BJCLID and (select count(*) from XLXSBJCLDH where XLXSBJCLDH_BJCLID=XLJGCZBLM_BJCLID)=1");
                    SQL.Add("  and XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    // This pass covers every linked row of the version, including links set before
                    // this click.
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')<>' ' ");
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");
                    SQL.Add("XLJGCZBLM_XLCLZLID=sor.XLCLZLID,");
                    SQL.Add("XLJGCZBLM_XLCLID=sor.XLCLID  ");

                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    dberp.ExecSQL(SQL);
                    correct = true;

                    dberp.CommitTrans();

                    // The grid is requeried after the commit, so the new links show even if the
                    // unmatched prompt follows.
                    Master_OnStandardQuery(null, null);
                    FormAreaUpdate();
                    //若有未匹配上的 提示是否要生成 
                }
                catch (Exception ex)
                {
                    // The error text is shown and the transaction rolled back; the code below
                    // still runs and may still ask about unmatched rows.
                    ShowMessage("匹配出现意料之外的错误，请联系系统管理员！错误原因：" + ex);
                    dberp.RollbackTrans();
                }
                string SFXZPZ = GetSFXZPZ();
                if (SFXZPZ.Equals("Y"))
                {
                    string XYPPBH = "";
                    SQL.Clear();
                    // Same filter as the name merge: rows still without a link after it.
                    SQL.Add("select XLJGCZBLM_CZBLMBH,XLJGCZBLM_BJCLID from XLJGCZBLM  ");
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    DataSet ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Column numbers are joined with '、' and the trailing one is trimmed;
                            // e.g. '3' and '7' give '3、7'.
                            XYPPBH = XYPPBH + ds.Tables[0].Rows[i]["XLJGCZBLM_CZBLMBH"].ToString().Trim() + "、";
                        }
                        XYPPBH = XYPPBH.TrimEnd('、').Trim();
                        // The question is registered under 'ask', the key the three branches at
                        // the top read on the next postback.
                        Confirm.Register("ask", "存在栏目编号" + XYPPBH + "未匹配上报价材料，是否新增？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            // Asks and returns, so the UpdatCLZL call below is skipped on this
                            // request.
                            Confirm.Ask("ask");
                            return;
                        }
                    }
                    else
                    {
                        ShowMessage("匹配完成！");
                    }
                }
                else
                {
                    ShowMessage("匹配完成！");
                }
            }
            if (correct)
            {
                // Called with the page's structure and version ids whenever correct was set above.
                CLQDList.UpdatCLZL(dberp, SQL, PageParam.GetRTrimString("JGCZBID"), PageParam.GetRTrimString("JGCZBBBID"));
            }
        }

        /// <summary>
        /// Creates one XLXSBJCL row for each distinct XLJGCZBLM_CLQDL among the version's unlinked
        /// 'Z' rows, named after the row with the smallest column number. It then links every
        /// still-unlinked row whose name equals an XLXSBJCL name. The same steps are written twice:
        /// in Oracle syntax when DriverName is 'ORACLE', and in the other syntax otherwise, each in
        /// its own transaction.
        /// </summary>
        private void XZ_BJCL(TDatabase dberp, SqlBuilder SQL)
        {
            try
            {
                //Oracle
                if (dberp.DriverName == "ORACLE")
                {
                    // RAW is set on the builder for the Oracle statements only; the other branch
                    // leaves it unchanged.
                    SQL.RAW = true;
                    dberp.BeginTrans();
                    SQL.Clear();
                    SQL.Add("   insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_ZZSL,XLXSBJCL_BZ,XLXSBJCL_WHRID,XLXSBJCL_WHR,XLXSBJCL_WHSJ) ");
                    // The new id is the prefix a.BJCLID followed by a four-digit sequence. That
                    // sequence is the row's position within its prefix, counted from 0, plus
                    // BJCLXH; the number is right-padded and cut to four characters, then prefixed
                    // with '0000' and cut to its last four. E.g. BJCLXH 4 gives suffixes 0004,
                    // 0005, and a value of 12345 is first cut to 1234.
                    SQL.Add("    select a.BJCLID||DECODE(SIGN(LENGTHB('0000'||rtrim(SUBSTRB(RPAD(TO_CHAR(row_number()over(partition by a.BJCLID order by CZBLMMC)-1+NVL(BJCLXH,0)),4,' '),1,4)))-4),");
                    SQL.Add("    1,SUBSTR('0000'||rtrim(SUBSTRB(RPAD(TO_CHAR(row_number()over(partition by a.BJCLID order by CZBLMMC)-1+NVL(BJCLXH,0)),4,' '),1,4)),  ");
                    SQL.Add("    LENGTHB('0000'||rtrim(SUBSTRB(RPAD(TO_CHAR(row_number()over(partition by a.BJCLID order by CZBLMMC)-1+NVL(BJCLXH,0)),4,' '),1,4)))-4+1,4), ");
                    SQL.Add("    '0000'||rtrim(SUBSTRB(RPAD(TO_CHAR(row_number()over(partition by a.BJCLID order by CZBLMMC)-1+NVL(BJCLXH,0)),4,' '),1,4))) as BJCLID, ");
                    // ZZSL gets the fixed value 13, and the remark records the structure id and
                    // name passed in the page parameters.
                    SQL.Add("    CZBLMMC as BJCLMC,13 as ZZSL,");
                    SQL.Add("    :pJGCZBID||'|'||:pJGCZBMC||'(自动生成)' as BZ,");
                    SQL.Add("    :pWHRID,:pWHR,SYSDATE as WHSJ");
                    SQL.Add("    from");
                    SQL.Add("    (");
                    // The prefix is 'BJCL' plus the trimmed column number; e.g. column '01' gives
                    // 'BJCL01'.
                    SQL.Add("    select 'BJCL'||rtrim(XLJGCZBLM_CZBLMBH)as BJCLID,XLJGCZBLM_CZBLMMC as CZBLMMC,XLJGCZBLM_CLQDL as CLQDL");
                    SQL.Add("    from XLJGCZBLM,");
                    SQL.Add("    (");
                    SQL.Add("    select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                    // c picks, for each XLJGCZBLM_CLQDL value, the smallest column number among
                    // this version's unlinked 'Z' rows, so several rows sharing a CLQDL yield one
                    // new material.
                    SQL.Add("    XLJGCZBLM_CLQDL as CLQDL,min(XLJGCZBLM_CZBLMBH)as CZBLMBH,");
                    SQL.Add("    XLJGCZBLM_HLMLX as HLMLX");
                    SQL.Add("    from XLJGCZBLM");
                    SQL.Add("    where XLJGCZBLM_JGCZBID=:pJGCZBID");
                    SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add("    and NVL(XLJGCZBLM_CLQDL,' ')<>' '");
                    SQL.Add("    and NVL(XLJGCZBLM_BJCLID,' ')=' '");
                    SQL.Add("    and XLJGCZBLM_HLMLX='Z'");
                    SQL.Add("    group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CLQDL,XLJGCZBLM_HLMLX");
                    SQL.Add("    )c");
                    SQL.Add("    where XLJGCZBLM_JGCZBID=c.JGCZBID and XLJGCZBLM_JGCZBBBID=c.JGCZBBBID and XLJGCZBLM_CZBLMBH=c.CZBLMBH");
                    SQL.Add("    and XLJGCZBLM_HLMLX=c.HLMLX");
                    SQL.Add("    )a left join");
                    // b finds the next free sequence for each six-character id prefix: characters
                    // 7 to 10 of the largest id plus one, e.g. 'BJCL010003' gives 4, or 1 when
                    // those characters are not numeric. The join compares a.BJCLID in full, so
                    // existing ids are found only for six-character prefixes; otherwise NVL gives
                    // 0 and numbering starts at 0000.
                    SQL.Add("    (select SUBSTR(XLXSBJCL_BJCLID,1,6) as BJCLID,");
                    SQL.Add("    case when not REGEXP_LIKE(NVL(max(SUBSTR(XLXSBJCL_BJCLID,7,4)),' '),'(^[ -]?\\d{0,}\\.?\\d{0,}$)') then 1");
                    SQL.Add("    else CEIL(TO_NUMBER(NVL(max(SUBSTR(XLXSBJCL_BJCLID,7,4)),' ')))+1");
                    SQL.Add("    end as BJCLXH");
                    SQL.Add("    from XLXSBJCL");
                    SQL.Add("    group by SUBSTR(XLXSBJCL_BJCLID,1,6)");
                    SQL.Add("    )b on b.BJCLID=a.BJCLID");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBMC").Value = PageParam.GetRTrimString("JGCZBMC");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    // Every still-unlinked row of the version then takes an XLXSBJCL id whose name
                    // equals its column name, including the rows just inserted; a row with no
                    // equal name gets null.
                    SQL.Add("update XLJGCZBLM set XLJGCZBLM_BJCLID=  ");
                    SQL.Add("   ( select top 1 XLXSBJCL_BJCLID  from XLXSBJCL where XLXSBJCL_BJCLMC=XLJGCZBLM_CZBLMMC ),");
                    SQL.Add("       XLJGCZBLM_WHR= :pWHR, ");
                    SQL.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                    SQL.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                    dberp.CommitTrans();
                }
                else
                {
                    // Same steps as the Oracle branch, using right(...,4) for the four-digit
                    // suffix and isnumeric for the next-number check; e.g. prefix 'BJCL01' with
                    // BJCLXH 4 gives 'BJCL010004' for the first row.
                    dberp.BeginTrans();
                    SQL.Clear();
                    SQL.Add("   insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_ZZSL,XLXSBJCL_BZ,XLXSBJCL_WHRID,XLXSBJCL_WHR,XLXSBJCL_WHSJ) ");
                    SQL.Add("           select a.BJCLID||right('0000'||rtrim(convert(char(4),row_number() over(partition by a.BJCLID order by CZBLMMC)-1+isnull(BJCLXH,0))),4) as BJCLID, ");
                    SQL.Add("                   CZBLMMC as BJCLMC,13 as ZZSL, ");
                    SQL.Add("                   :pJGCZBID || '|' || :pJGCZBMC || '(自动生成)' as BZ, ");
                    SQL.Add("                   :pWHRID,:pWHR,getdate() as WHSJ ");
                    SQL.Add("                   from ");
                    SQL.Add("           (");
                    SQL.Add("             select 'BJCL'||rtrim(XLJGCZBLM_CZBLMBH) as BJCLID,XLJGCZBLM_CZBLMMC as CZBLMMC,XLJGCZBLM_CLQDL as CLQDL ");
                    SQL.Add("               from XLJGCZBLM,");
                    SQL.Add("               (");
                    SQL.Add("                select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                    SQL.Add("                       XLJGCZBLM_CLQDL as CLQDL,min(XLJGCZBLM_CZBLMBH) as CZBLMBH,");
                    SQL.Add("                       XLJGCZBLM_HLMLX as HLMLX ");
                    SQL.Add("                  from XLJGCZBLM");
                    SQL.Add("                 where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("                   and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("                   and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add("                   and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.Add("                   and XLJGCZBLM_HLMLX='Z'");
                    SQL.Add("                 group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CLQDL,XLJGCZBLM_HLMLX");
                    SQL.Add("                ) c ");
                    SQL.Add("               where XLJGCZBLM_JGCZBID=c.JGCZBID and XLJGCZBLM_JGCZBBBID=c.JGCZBBBID and XLJGCZBLM_CZBLMBH=c.CZBLMBH");
                    SQL.Add("                 and XLJGCZBLM_HLMLX=c.HLMLX");
                    SQL.Add("            ) a left join ");
                    SQL.Add("           (select left(XLXSBJCL_BJCLID,6) as BJCLID, ");
                    // A non-numeric largest suffix restarts the sequence at 1; otherwise the
                    // sequence is that suffix plus one.
                    SQL.Add("                case when isnumeric(isnull(max(substring(XLXSBJCL_BJCLID,7,4)),' '))<>1 then 1  ");
                    SQL.Add("                else convert(integer,isnull(max(substring(XLXSBJCL_BJCLID,7,4)),' '))+1 ");
                    SQL.Add("                  end as BJCLXH ");
                    SQL.Add("                from XLXSBJCL ");
                    SQL.Add("                  group by left(XLXSBJCL_BJCLID,6) ");
                    SQL.Add("             ) b on b.BJCLID=a.BJCLID");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBMC").Value = PageParam.GetRTrimString("JGCZBMC");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    SQL.Add("update XLJGCZBLM set XLJGCZBLM_BJCLID=  ");
                    SQL.Add("   ( select top 1 XLXSBJCL_BJCLID  from XLXSBJCL where XLXSBJCL_BJCLMC=XLJGCZBLM_CZBLMMC ), ");
                    SQL.Add("       XLJGCZBLM_WHR= :pWHR, ");
                    SQL.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                    SQL.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                    dberp.CommitTrans();
                }
                // The grid is requeried only after a successful commit.
                ShowMessage("新增完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back and the error text is shown, and the
                // grid is not requeried.
                dberp.RollbackTrans();
                ShowMessage("新增出现意料之外的错误，请联系系统管理员！错误原因：" + ex);
            }
        }

        /// <summary>
        /// Same two-postback flow as btnPPBJCL_Click under the same 'ask' key, but it matches by a
        /// key built from the row's material subtype and id, and on 'Y' calls XZZL_BJCL. It runs a
        /// single merge and has no XLXSBJCLDH pass.
        /// </summary>
        protected void btnZLPPBJCL_Click(object sender, EventArgs e)
        {
            // 根据报价材料子类匹配
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            bool correct = false;
            if (Confirm.GetValue("ask").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else if (Confirm.GetValue("ask").Trim().Equals("Y"))
            {
                Confirm.Clear();
                XZZL_BJCL(dberp, SQL);
                correct = true;
            }
            else if (Confirm.GetValue("ask").Trim().Equals(""))
            {
                try
                {
                    dberp.BeginTrans();
                    SQL.Clear();
                    SQL.Add(" merge into XLJGCZBLM tar ");
                    SQL.Add(" using (  ");
                    SQL.Add("   SELECT XLXSBJCL_BJCLID FROM XLXSBJCL ");
                    SQL.Add(" )  sor ");
                    SQL.Add(" on( ");
                    // The key is the subtype, '_' and the material id, with 'DTCP' read as 'DTCL';
                    // e.g. subtype 'DTCP' and id 'A1' look for XLXSBJCL id 'DTCL_A1', the form
                    // XZZL_BJCL creates.
                    SQL.Add("  sor.XLXSBJCL_BJCLID = (rtrim(case when tar.XLJGCZBLM_XLCLZLID='DTCP' then 'DTCL' else tar.XLJGCZBLM_XLCLZLID end) || '_' || tar.XLJGCZBLM_XLCLID) ");
                    SQL.Add("  and XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");
                    SQL.Add("XLJGCZBLM_BJCLID=sor.XLXSBJCL_BJCLID, ");
                    SQL.Add("       XLJGCZBLM_WHR= :pWHR, ");
                    SQL.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                    SQL.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");

                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;

                    dberp.ExecSQL(SQL);
                    correct = true;

                    dberp.CommitTrans();

                    // Requeried after the commit so the new links show before any prompt.
                    Master_OnStandardQuery(null, null);

                    FormAreaUpdate();
                }
                catch (Exception ex)
                {
                    ShowMessage("匹配出现意料之外的错误，请联系系统管理员！错误原因：" + ex);
                    dberp.RollbackTrans();
                }
                string SFXZPZ = GetSFXZPZ();
                if (SFXZPZ.Equals("Y"))
                {
                    string XYPPBH = "";
                    SQL.Clear();
                    SQL.Add("select XLJGCZBLM_CZBLMBH,XLJGCZBLM_BJCLID from XLJGCZBLM  ");
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                    SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                    SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    // Rows without a subtype or material id are left out of the prompt, since no
                    // key can be built for them.
                    SQL.Add("  and isnull(XLJGCZBLM_XLCLZLID,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_XLCLID,' ')<>' ' ");
                    SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                    SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                    SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                    DataSet ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            XYPPBH = XYPPBH + ds.Tables[0].Rows[i]["XLJGCZBLM_CZBLMBH"].ToString().Trim() + "、";
                        }
                        XYPPBH = XYPPBH.TrimEnd('、').Trim();
                        Confirm.Register("ask", "存在栏目编号" + XYPPBH + "未匹配上报价材料，是否新增？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            Confirm.Ask("ask");
                            return;
                        }
                    }
                    else
                    {
                        ShowMessage("匹配完成！");
                    }
                }
                else
                {
                    ShowMessage("匹配完成！");
                }
            }
            if (correct)
            {
                CLQDList.UpdatCLZL(dberp, SQL, PageParam.GetRTrimString("JGCZBID"), PageParam.GetRTrimString("JGCZBBBID"));
            }
        }

        /// <summary>
        /// Inserts an XLXSBJCL row for each distinct subtype and material id used by the version's
        /// unlinked 'Z' rows that has no XLXSBJCL row yet. It then links all unlinked rows of the
        /// version to the id built the same way, with both statements in one transaction.
        /// </summary>
        private void XZZL_BJCL(TDatabase dberp, SqlBuilder SQL)
        {
            try
            {
                dberp.BeginTrans();
                SQL.Clear();
                SQL.Add(" insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ,XLXSBJCL_ZZSL,XLXSBJCL_BJJZ,XLXSBJCL_CLHQFD, ");
                SQL.Add(" XLXSBJCL_BZ,XLXSBJCL_WHRID,XLXSBJCL_WHR,XLXSBJCL_WHSJ) ");
                // The id is the trimmed subtype, '_' and the trimmed material id; e.g. 'JYCL' and
                // 'M7' give 'JYCL_M7'. distinct collapses rows pointing at the same material.
                SQL.Add(" select distinct rtrim(CL.XLCLZLID) || '_' || rtrim(CL.XLCLID) as BJCLID, ");
                SQL.Add(" case ");
                SQL.Add(" when CL.XLCLZLID = 'DTCL' then '导体材料' ");
                SQL.Add(" when CL.XLCLZLID = 'JYCL' then '绝缘材料' ");
                SQL.Add(" when CL.XLCLZLID = 'HTCL' then '护套材料' ");
                SQL.Add(" when CL.XLCLZLID = 'KZCL' then '铠装材料' ");
                SQL.Add(" when CL.XLCLZLID = 'WHCL' then '外护材料' ");
                SQL.Add(" when CL.XLCLZLID = 'PBCL' then '屏蔽材料' ");
                SQL.Add(" when CL.XLCLZLID = 'TCCL' then '填充材料' ");
                SQL.Add(" when CL.XLCLZLID = 'RBCL' then '绕包材料' ");
                SQL.Add(" when CL.XLCLZLID = 'FZCL' then '辅助材料' ");
                // The name is a fixed label per subtype, '_' and the material name; an unknown
                // subtype gives a single space as its label.
                SQL.Add(" else ' ' end  || '_' || rtrim(CL.XLCLMC) as BJCLMC,");
                // Fixed starting values for the remaining material columns.
                SQL.Add(" '1' as BJHQ,13.0 as ZZSL,'Y' as BJJZ,'N' as CLHQFD,");
                SQL.Add(" :pJGCZBID || '|' || :pJGCZBMC + '(自动生成)',:pWHRID,:pWHR,:pWHSJ ");
                SQL.Add(" from XLJGCZBLM, ");
                SQL.Add(" ( ");
                SQL.Add(" select 'DTCL' as XLCLZLID,XLDTCLB_DTCLID as XLCLID,XLDTCLB_XLXTCLID as XLXTCLID,XLDTCLB_WLMC as XLCLMC from XLDTCLB where XLDTCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'JYCL' as XLCLZLID,XLJYCLB_JYCLID as XLCLID,XLJYCLB_XLXTCLID as XLXTCLID,XLJYCLB_WLMC as XLCLMC from XLJYCLB where XLJYCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'HTCL' as XLCLZLID,XLHTCLB_HTCLID as XLCLID,XLHTCLB_XLXTCLID as XLXTCLID,XLHTCLB_WLMC as XLCLMC from XLHTCLB where XLHTCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'KZCL' as XLCLZLID,XLKZCLB_KZCLID as XLCLID,XLKZCLB_XLXTCLID as XLXTCLID,XLKZCLB_WLMC as XLCLMC from XLKZCLB where XLKZCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'WHCL' as XLCLZLID,XLWHCLB_WHCLID as XLCLID,XLWHCLB_XLXTCLID as XLXTCLID,XLWHCLB_WLMC as XLCLMC from XLWHCLB where XLWHCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'PBCL' as XLCLZLID,XLPBCLB_PBCLID as XLCLID,XLPBCLB_XLXTCLID as XLXTCLID,XLPBCLB_WLMC as XLCLMC from XLPBCLB where XLPBCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'TCCL' as XLCLZLID,XLTCCLB_TCCLID as XLCLID,XLTCCLB_XLXTCLID as XLXTCLID,XLTCCLB_WLMC as XLCLMC from XLTCCLB where XLTCCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'RBCL' as XLCLZLID,XLRBCLB_RBCLID as XLCLID,XLRBCLB_XLXTCLID as XLXTCLID,XLRBCLB_WLMC as XLCLMC from XLRBCLB where XLRBCLB_WLID=' ' ");
                SQL.Add(" union all ");
                SQL.Add(" select 'FZCL' as XLCLZLID,XLFZCLB_FZCLID as XLCLID,XLFZCLB_XLXTCLID as XLXTCLID,XLFZCLB_WLMC as XLCLMC from XLFZCLB where XLFZCLB_WLID=' ' ");
                SQL.Add(" ) CL ");
                SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                SQL.Add(" and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                // A 'DTCP' row is matched against 'DTCL' materials, so its new id starts with
                // 'DTCL'.
                SQL.Add(" and CL.XLCLZLID = case when XLJGCZBLM_XLCLZLID='DTCP' then 'DTCL' else XLJGCZBLM_XLCLZLID end ");
                SQL.Add(" and CL.XLCLID=XLJGCZBLM_XLCLID ");
                SQL.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                SQL.Add(" and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                SQL.Add(" and isnull(XLJGCZBLM_XLCLZLID,' ')<>' ' ");
                SQL.Add(" and isnull(XLJGCZBLM_XLCLID,' ')<>' ' ");
                SQL.Add(" and XLJGCZBLM_HLMLX='Z' ");
                // Ids already in XLXSBJCL are skipped, so answering 'Y' again inserts no
                // duplicates.
                SQL.Add(" and not exists(select 1 from XLXSBJCL where XLXSBJCL_BJCLID=rtrim(CL.XLCLZLID) || '_' || rtrim(CL.XLCLID))");
                SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                SQL.ParamByName("pJGCZBMC").Value = PageParam.GetRTrimString("JGCZBMC");
                SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("update XLJGCZBLM set XLJGCZBLM_BJCLID=  ");
                // Each unlinked row of the version takes the id equal to its key when one exists,
                // else null.
                SQL.Add("   ( select top 1 XLXSBJCL_BJCLID  from XLXSBJCL where XLXSBJCL_BJCLID = (rtrim(case when XLJGCZBLM_XLCLZLID='DTCP' then 'DTCL' else XLJGCZBLM_XLCLZLID end) || '_' || XLJGCZBLM_XLCLID) ), ");
                SQL.Add("       XLJGCZBLM_WHR= :pWHR, ");
                SQL.Add("       XLJGCZBLM_WHRID= :pWHRID,  ");
                SQL.Add("       XLJGCZBLM_WHSJ= :pWHSJ  ");
                SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID ");
                SQL.Add("  and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                SQL.Add("  and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                SQL.Add("  and isnull(XLJGCZBLM_BJCLID,' ')=' ' ");
                SQL.ParamByName("pJGCZBID").Value = PageParam.GetRTrimString("JGCZBID");
                SQL.ParamByName("pJGCZBBBID").Value = PageParam.GetRTrimString("JGCZBBBID");
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
                dberp.CommitTrans();

                ShowMessage("新增完成！");
                Master_OnStandardQuery(null, null);
                FormAreaUpdate();
            }
            catch (Exception ex)
            {
                dberp.RollbackTrans();
                ShowMessage("新增出现意料之外的错误，请联系系统管理员！错误原因：" + ex);
            }
        }


        /// <summary>
        /// Asks under 'IsQQ' before clearing. With no answer it only asks, and with 'N' it clears
        /// the answer. With any other answer it sets every XLJGCZBLM_BJCLID of the structure
        /// version to null, stamps the maintainer and reloads the grid.
        /// </summary>
        protected void btnQKBJCL_Click(object sender, EventArgs e)
        {
            string JGCZBID = PageParam.GetRTrimString("JGCZBID");
            string JGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            Confirm.Register("IsQQ", "即将清空报价材料，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQQ").Trim().Equals(""))
            {
                Confirm.Ask("IsQQ");
            }
            else if (Confirm.GetValue("IsQQ").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQQ").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);
                sql.Clear();
                // No transaction and no XLJGCZBLM_CLQDL filter here, so rows hidden from the grid
                // are cleared too.
                sql.Add("update XLJGCZBLM set XLJGCZBLM_BJCLID = null,XLJGCZBLM_WHR = :pWHR, XLJGCZBLM_WHRID = :pWHRID, XLJGCZBLM_WHSJ = :pWHSJ  where XLJGCZBLM_JGCZBID = :pJGCZBID and XLJGCZBLM_JGCZBBBID = :pJGCZBBBID ");
                sql.ParamByName("pJGCZBID").Value = JGCZBID;
                sql.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(sql);
                // Refresh goes through the paging path, which rebuilds the query and resets the
                // selection.
                btnRefresh_Click(null, null);
            }
        }
        /// <summary>
        /// Reads the selected row's data keys and opens JGCZBLMInfo.aspx as a dialog. SelectedIndex
        /// must point at a row, since it indexes DataKeys directly.
        /// </summary>
        protected void grdJGCZBLM_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            string BJCLBH = grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["BJCL"].ToString().Trim();
            string BJCLMC = grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["XLJGCZBLM_CZBLMMC"].ToString().Trim();
            string CLQDL = grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["XLJGCZBLM_CLQDL"].ToString().Trim();
            string XLCLZLID = grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["XLJGCZBLM_XLCLZLID"].ToString().Trim();
            // XLCLID is the raw material id; the XLJGCZBLM_XLCLID key holds the 'id|name' display
            // text instead.
            string XLCLID = grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["XLCLID"].ToString().Trim();
            if (!BJCLBH.Equals(""))
            {
                // BJCL holds 'id|name', e.g. 'B1|X' gives 'B1'; an empty value is passed on as
                // empty.
                BJCLBH = BJCLBH.Split('|')[0];
            }
            TPageParams param = new TPageParams();
            param.UrlPath = "JGCZBLMInfo.aspx";
            param.AddString("BJCLID", BJCLBH);
            param.AddString("BJCLMC", BJCLMC);
            param.AddString("CLQDL", CLQDL);
            param.AddString("JGCZBID", PageParam.GetRTrimString("JGCZBID"));
            param.AddString("JGCZBMC", PageParam.GetRTrimString("JGCZBMC"));
            param.AddString("JGCZBBBID", PageParam.GetRTrimString("JGCZBBBID"));
            param.AddString("CZBLMBH", grdJGCZBLM.DataKeys[grdJGCZBLM.SelectedIndex]["XLJGCZBLM_CZBLMBH"].ToString().Trim());
            param.AddString("XLCLZLID", XLCLZLID);
            param.AddString("XLCLID", XLCLID);
            // The dialog receives the client id of btnRefresh, whose handler requeries the grid.
            param.AddString("RefreshCtrlID", btnRefresh.ClientID.Trim());
            OpenDialog(param);
        }
        /// <summary>
        /// Requeries through the paging override with null arguments, which keeps the current
        /// filters.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }
    }
}
