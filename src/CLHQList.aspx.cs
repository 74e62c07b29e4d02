/*
 * Shows a grid of cable-sales quote materials, each with its quote price as of a chosen reference
 * date, and opens detail dialogs from it. CableMaterialQuery declares the filter fields that the
 * query page fills in. CLHQList.GetSQL reads those fields and builds the grid SQL and its
 * parameters. Page_Load, the standard query, paging and the refresh buttons all rebuild that SQL
 * before the grid is rebound. Double-click, View and Edit go through OpenInfo, which looks up the
 * material's quote mode. That mode decides whether a material-quote dialog or a goods-quote list
 * is opened.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Entitys;
using BraraRia.N_MISPRO.TableCache;
using System.Text;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Holds the filter values for the grid query, keyed by field code with a caption. GetSQL and
    /// the click handlers read them back through FieldByName using these same codes, so a renamed
    /// code here must be renamed there too.
    /// </summary>
    public class CableMaterialQuery : TBaseNamedQuery
    {
        public CableMaterialQuery()
        {
            AddFieldDefs("CKRQ", "参考日期", false);
            AddFieldDefs("BJCLMC", "材料名称");
            AddFieldDefs("CXByJGCZB", "按结构尺重表查询报价材料");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("JGCZBID", "结构尺重表", false);
            AddFieldDefs("JGCZBBBID", "结构尺重表版本号");
            AddFieldDefs("YLWLBXS", "用量为0的材料不显示");
            AddFieldDefs("PXFS", "排序方式", false);
            AddFieldDefs("BJHQ", "报价行情");
            AddFieldDefs("CGY", "采购员");
            AddFieldDefs("HQBDPL", "行情变动频率");
            AddFieldDefs("HQWS", "行情未设");
            AddFieldDefs("XSTYCL", "显示停用材料");
        }
    }

    public class CLHQList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnCLJGTZ;
        protected gtToolButton btnWLHQ;
        protected gtToolButton btnDRCLHQ;
        protected gtButton btnRefresh;
        protected gtButton btnGRWJGRefer;
        protected gtGridView grdContentGrid;
		
		
        /// <summary>
        /// Row entity whose EntityTable.QuerySelSql and Param collection GetSQL fills before each
        /// bind.
        /// </summary>
        XLXSCLHQ entity = new XLXSCLHQ();
        /// <summary>
        /// Query entity that Page_Load assigns to CurQueryEntity; every FieldByName lookup on the
        /// page reads it.
        /// </summary>
        CableMaterialQuery qryEntity = new CableMaterialQuery();

        /// <summary>
        /// Runs on every request. It wires the page into the single-grid base, sets defaults on the
        /// first load, sets price column precision and hooks the Edit/View buttons. On the first
        /// load it also runs the initial query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            this.UMID = 100860003;
            this.UMName = "线缆销售报价材料行情";
            this.CurMaster = this.Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = this.entity;
            this.CurQueryEntity = this.qryEntity;

            sQueryURLTarget = "CLHQQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;

            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            btnCLJGTZ.Visible = false;
            // The reload button's client ID is given to the base so a client-side refresh can post
            // back through btnGRWJGRefer_Click.
            sRefreshClientID = btnGRWJGRefer.ClientID;
            // These keys are read per row by RowDataBound, the edit/view checks, btnWLHQ_Click and
            // BeforeDelete. A column removed here would make those DataKeys lookups fail.
            DataKeyNames = new string[] { "XLXSCLHQ_BJCLID", "XLXSCLHQ_YXQS", "XLXSBJCL_BJHQ", "HQJCL", "XLXSCLHQ_HSCGJG", "XLXSCLHQ_HSJG", "XLXSBJCL_TYBZ" };
            // 初次进入页面时进行配置
            if (!IsPostBack)
            {
                // Default reference date is today's date, so the first grid shows quotes in effect
                // today.
                CurQueryEntity.FieldByName("CKRQ").Value = System.DateTime.Now.Date.ToString();  
                // "ID" makes GetSQL order by material ID.
                CurQueryEntity.FieldByName("PXFS").Value = "ID"; 
            }
            // Makes sure the XLXSJGB row with ID 'ZZZZZZZZ' exists, because every quote query here
            // filters XLXSCLHQ_JGBID on that same value. The insert runs only when the existence
            // check finds no row, so repeated first loads add no duplicate.
            if (!IsPostBack)
            {
                string StrSql;
                TDatabase curDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder curTSQL = new SqlBuilder(curDB);
                curTSQL.Clear();
                StrSql = "select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JGD' and XLXSJGB_JGBID='ZZZZZZZZ' ";
                if (!CMISproDataBase.ExistsRecord("DBERP", StrSql))
                {
                    curTSQL.Clear();
                    StrSql = "insert into XLXSJGB(XLXSJGB_MXBH,XLXSJGB_JGBID,XLXSJGB_JGBMC) values('JGD','ZZZZZZZZ','基础材料行情') ";
                    curDB.ExecSQL(StrSql);
                }
            }
            // All six price columns, tax-excluded and tax-included, use the same decimal places
            // from XLBJDUtils.BJCLPriceDecimal. This is set on every request, not only on the
            // first load.
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_WSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_HSJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_WSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_HSJGF").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_WSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            grdContentGrid.FindColumnExByFieldName("XLXSCLHQ_HSCGJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;

            InitPage();
            // Clearing OnClientClick makes the standard Edit and View buttons post back to the
            // handlers below. The Click handlers are attached on every load because event wiring
            // is not kept between postbacks.
            Master.StandardEditButton.OnClientClick = "";
            Master.StandardEditButton.Click += StandardEditButton_Click;
            Master.StandardViewButton.OnClientClick = "";
            Master.StandardViewButton.Click += StandardViewButton_Click;
            // Shows or hides the goods-quote button depending on whether any material uses quote
            // mode '2'.
            InitControl();
            if (!IsPostBack)
            {
                // First load shows data right away, using the defaults set above.
                Master_OnStandardQuery(null,null);
            }
        }

        /// <summary>
        /// The SQL is rebuilt from the current filters before the base query runs. The grid is then
        /// bound with the refreshed entity.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// Puts the selected row's material ID and effective-start date into entity.Param as the
        /// OLD_ keys before the base delete logic runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("OLD_XLXSCLHQ_BJCLID", grdContentGrid.SelectedDataKey["XLXSCLHQ_BJCLID"].ToString());
            entity.Param.Add("OLD_XLXSCLHQ_YXQS", grdContentGrid.SelectedDataKey["XLXSCLHQ_YXQS"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
			bool Result;
			
            Result = base.Master_BeforeDeleteAction(sender, e);
            return Result;
        }
        /// <summary>
        /// For data rows, the row's key values are stored in LinkPageParam. The HQJCL cell is
        /// painted red when the change rate is zero or negative and the tax-included purchase price
        /// is not zero. Example: HSJG 95, HSCGJG 100 gives HQJCL −5, so the cell turns red. HSCGJG
        /// 0 makes HQJCL 0 but leaves the cell unpainted, so materials with no purchase price are
        /// not flagged.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSCLHQ_BJCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLHQ_BJCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLHQ_YXQS", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLHQ_YXQS"].ToString().Trim());
                bool cgjgisZERO = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSCLHQ_HSCGJG"].ToString().Trim()) == 0;
                int i = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("HQJCL"));
                if (CMISproConvert.StrToFloat(grdContentGrid.DataKeys[e.Row.RowIndex]["HQJCL"].ToString().Trim()) <= 0 && !cgjgisZERO)
                {
                    e.Row.Cells[i].BackColor = System.Drawing.Color.Red;
                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Rebuilds the SQL from the filters and clears the selection before paging. Both refresh
        /// buttons reuse this method as their reload path.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// Builds the grid query. Every material with a non-blank name is listed, left-joined to
        /// its quote in effect on the reference date :pCKRQ. The parameters are added to
        /// entity.Param as each condition is appended.
        /// </summary>
        private string GetSQL()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID ,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ,isnull(XLXSBJCL_ZZSL,0.0) as XLXSBJCL_ZZSL,");
            sb.AppendLine(" isnull(XLXSCLHQ_WSJG,0.0) as XLXSCLHQ_WSJG ,isnull(XLXSCLHQ_HSJG,0.0) as XLXSCLHQ_HSJG ,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSBJCL_CGY,XLXSBJCL_HQBDPL,isnull(XLXSCLHQ_BZ, ' ') as XLXSCLHQ_BZ ,isnull(XLXSCLHQ_WHRID, ' ') as XLXSCLHQ_WHRID,isnull(XLXSCLHQ_WHR, ' ') as XLXSCLHQ_WHR , XLXSCLHQ_WHSJ, ");
            // HQJCL is the percent change of the tax-included price against the tax-included
            // purchase price. Example: HSJG 110, HSCGJG 100 gives (110−100)/100 passed through
            // RoundFix at 14 places, times 100, which is 10. A zero or null purchase price yields
            // 0 instead of dividing by zero.
            sb.AppendLine(" case  when isnull(XLXSCLHQ_HSCGJG,0.0) = 0.0 then 0.0 else RoundFix((isnull(XLXSCLHQ_HSJG,0.0) - isnull(XLXSCLHQ_HSCGJG,0.0))/isnull(XLXSCLHQ_HSCGJG,0.0),14)*100 end as HQJCL,");
            sb.AppendLine(" isnull(XLXSCLHQ_WSJGF,0.0) as XLXSCLHQ_WSJGF ,isnull(XLXSCLHQ_HSJGF,0.0) as XLXSCLHQ_HSJGF,");
            sb.AppendLine(" isnull(XLXSCLHQ_WSCGJG,0.0) as XLXSCLHQ_WSCGJG ,isnull(XLXSCLHQ_HSCGJG,0.0) as XLXSCLHQ_HSCGJG,");
            sb.AppendLine(" XLXSBJCL_QYRQ,isnull(XLXSBJCL_TYBZ,'N') as XLXSBJCL_TYBZ,XLXSBJCL_TYRQ ");
            // The left join keeps materials that have no quote in effect. Their price columns come
            // out as 0.0 through isnull, and their XLXSCLHQ_BJCLID is null, which the HQWS filter
            // relies on.
            sb.AppendLine(" from XLXSBJCL left join ");
            sb.AppendLine(" ( ");
            sb.AppendLine(" select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ, ");
            sb.AppendLine("        XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG");
            sb.AppendLine(" from XLXSCLHQ, ");
            sb.AppendLine(" ( ");
            // Subquery b finds, per material, the latest effective-start date among quotes for
            // 'ZZZZZZZZ' that began on or before the reference date and have no end or end on or
            // after it. Example: two such quotes starting at S1 < S2 make maxYXQS = S2. The outer
            // select then joins back on that start date to fetch the full quote row.
            sb.AppendLine(" select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
            sb.AppendLine(" from XLXSCLHQ ");
            sb.AppendLine(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sb.AppendLine(" and XLXSCLHQ_YXQS<=:pCKRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pCKRQ) ");
            sb.AppendLine(" group by XLXSCLHQ_BJCLID ");
            sb.AppendLine(" ) b ");
            sb.AppendLine(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            sb.AppendLine(" and XLXSCLHQ_BJCLID=BJCLID ");
            sb.AppendLine(" and XLXSCLHQ_YXQS=maxYXQS ");
            sb.AppendLine(" ) a on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID ");
            sb.AppendLine(" where isnull(XLXSBJCL_BJCLMC, ' ')<> ' ' ");
            entity.Param.Add("pCKRQ", CurQueryEntity.FieldByName("CKRQ").Value);
            // Material name and buyer are matched by substring, for example "铜" becomes '%铜%'.
            // Quote mode is matched exactly.
            if (!CurQueryEntity.FieldByName("BJCLMC").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and XLXSBJCL_BJCLMC like :pBJCLMC ");
                entity.Param.Add("pBJCLMC", "%" + CurQueryEntity.FieldByName("BJCLMC").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("BJHQ").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and XLXSBJCL_BJHQ = :pBJHQ ");
                entity.Param.Add("pBJHQ", CurQueryEntity.FieldByName("BJHQ").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("CGY").Value.Trim().Equals(""))
            {
                sb.AppendLine(" and XLXSBJCL_CGY like :pCGY ");
                entity.Param.Add("pCGY", "%" + CurQueryEntity.FieldByName("CGY").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("HQBDPL").Value.Trim().Equals(""))
            {
                // Blank frequency is compared as a single space through isnull. Choosing "未设置"
                // sends ' ', so it matches materials whose frequency is null or a space.
                sb.AppendLine(" and isnull(XLXSBJCL_HQBDPL,' ') = :pHQBDPL ");
                if (CurQueryEntity.FieldByName("HQBDPL").Value.Trim().Equals("未设置")) entity.Param.Add("pHQBDPL"," ");
                else entity.Param.Add("pHQBDPL", CurQueryEntity.FieldByName("HQBDPL").Value.Trim());
            }
            // When filtering by structure-size table, only materials linked to that table and
            // version in XLJGCZBLM are kept. The table ID is the text before the first '|' of the
            // JGCZBID field.
            if (CurQueryEntity.FieldByName("CXByJGCZB").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and exists( select XLJGCZBLM_BJCLID from XLJGCZBLM WHERE XLJGCZBLM_JGCZBID = :pJGCZBID   ");
                sb.AppendLine(" and XLJGCZBLM_JGCZBBBID = :pJGCZBBBID and XLXSBJCL_BJCLID= XLJGCZBLM_BJCLID ) ");
                entity.Param.Add("pJGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
                entity.Param.Add("pJGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
                // When zero-usage materials are hidden, each linked material's list column is read
                // from XLJGCZBLM_CLQDL. A matching SUM over the XLXSCLQD quantity column is built
                // for each one. Example: "第3列" has 第 and 列 stripped to give "3", so
                // sum(XLXSCLQD_SL3) as SL3.
                if (CurQueryEntity.FieldByName("YLWLBXS").Value.Trim().ToUpper().Equals("TRUE"))
                {
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder curTSQL = new SqlBuilder(db);
                    curTSQL.Clear();
                    curTSQL.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID from XLJGCZBLM");
                    curTSQL.Add(" WHERE XLJGCZBLM_JGCZBID = :pJGCZBID and XLJGCZBLM_JGCZBBBID = :pJGCZBBBID");
                    curTSQL.Add("   and isnull(XLJGCZBLM_BJCLID,' ')<>' ' and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    curTSQL.Add(" order by XLJGCZBLM_CLQDL");
                    curTSQL.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                    curTSQL.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
                    DataSet dsLMBFG = db.OpenDataSet(curTSQL);
                    string StrBJCLID = "";
                    if (dsLMBFG.Tables[0].Rows.Count > 0)
                    {
                        curTSQL.Clear();
                        curTSQL.Add("select ");
                        for (int i = 0; i < dsLMBFG.Tables[0].Rows.Count; i++)
                        {
                            if (i == 0)
                                curTSQL.Add(string.Format(" sum(XLXSCLQD_SL{0}) as SL{0} ", dsLMBFG.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第","").Replace("列","")));
                            else
                                curTSQL.Add(string.Format(" ,sum(XLXSCLQD_SL{0}) as SL{0} ", dsLMBFG.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")));
                        }
                        curTSQL.Add(" from XLXSCLQD ");
                        curTSQL.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        // The list totals can be narrowed further by model and voltage level when
                        // those filters are set.
                        if (!CurQueryEntity.FieldByName("XLXHID").Value.Trim().Equals(""))
                        {
                            curTSQL.Add(" and XLXSCLQD_XLXHID=:pXLXHID ");
                            curTSQL.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                        }
                        if (!CurQueryEntity.FieldByName("DYDJ").Value.Trim().Equals(""))
                        {
                            curTSQL.Add(" and XLXSCLQD_DYDJID=:pDYDJ ");
                            curTSQL.ParamByName("pDYDJ").Value = CurQueryEntity.FieldByName("DYDJ").Value.Trim();
                        }
                        curTSQL.ParamByName("pJGCZBID").Value = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0];
                        curTSQL.ParamByName("pJGCZBBBID").Value = CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim();
                        DataSet dsCLQD = db.OpenDataSet(curTSQL);
                        // The aggregate with no GROUP BY yields one row of totals. A material is
                        // kept only if its column total is above 0, and the kept IDs are collected
                        // comma-separated.
                        if (dsCLQD.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsLMBFG.Tables[0].Rows.Count; i++)
                            {
                                if (CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["SL" + dsLMBFG.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim().Replace("第", "").Replace("列", "")].ToString()) > 0)
                                {
                                    StrBJCLID += dsLMBFG.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim() + ",";
                                }
                            }

                        }

                    }
                    // The trailing comma is removed, and the ID list becomes an equality condition
                    // through CMISproDataBase.GetWhereEqual.
                    StrBJCLID = StrBJCLID.TrimEnd(',');
                    sb.AppendLine(" and "+ CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", StrBJCLID));
                }

            }
            // "Quote not set" keeps only materials with no quote in effect on the reference date,
            // meaning the left join found nothing.
            if (CurQueryEntity.FieldByName("HQWS").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(XLXSCLHQ_BJCLID,' ') = ' ' ");
            }
            // Disabled materials (TYBZ 'Y') are hidden unless the "show disabled" option is TRUE.
            if (!CurQueryEntity.FieldByName("XSTYCL").Value.Trim().ToUpper().Equals("TRUE"))
            {
                sb.AppendLine(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y'  ");
            }
            // Every sort puts active ('N') before disabled ('Y') materials first. An unknown PXFS
            // value falls back to sorting by ID.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("ID")) sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID "); 
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("MC")) sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLMC,XLXSBJCL_BJCLID ");
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("AWHSJDP")) sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSCLHQ_WHSJ desc,XLXSBJCL_BJCLID ");
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("HQJCLD+ID")) sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),HQJCL DESC,XLXSBJCL_BJCLID ");
            else if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("HQJCLD+MC")) sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),HQJCL DESC,XLXSBJCL_BJCLMC,XLXSBJCL_BJCLID ");
            else sb.AppendLine(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID ");
            return sb.ToString();
        }

        /// <summary>
        /// Shows the goods-quote button only when at least one material has quote mode '2'.
        /// </summary>
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select  top 1 XLXSBJCL_BJHQ from XLXSBJCL where XLXSBJCL_BJHQ = '2' ");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                btnWLHQ.Visible = true;
            }
            else
            {
                btnWLHQ.Visible = false;
            }
        }

        /// <summary>
        /// True only when module 100860032 is active and the user with the given ID has open rights
        /// on it.
        /// </summary>
        private bool CheckYJLL(string sGH)
        {
            UserRight tUserRight;
            tUserRight = OpRightUtils.GetUserRight(sGH, 100860032);
            return DSActiveModule.IsActiveModule(100860032) && tUserRight.Open;
        }

        /// <summary>
        /// Opens the detail view for the selected row. The selection must be valid, because the
        /// data key is read at SelectedIndex. The quote mode and current effective-start date are
        /// re-read from the database for the reference date, using the same latest-in-effect rule
        /// as GetSQL. If the material is not found, nothing opens.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            InitEntityByCondition();
            string BJCLID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSCLHQ_BJCLID"].ToString().Trim();
			TDatabase db;
			SqlBuilder curTSQL;
			DataSet ds;
			string StrYXQS;
			string StryBJHQ;
			TPageParams tpPageParams;

            db = TContextDatabases.GetDatabase("DBERP");
            curTSQL = new SqlBuilder(db);
            curTSQL.Clear();
            curTSQL.Add("select XLXSCLHQ_YXQS,XLXSBJCL_BJHQ from XLXSBJCL left join ");
            curTSQL.Add(" ( ");
            curTSQL.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_YXQS ");
            curTSQL.Add(" from XLXSCLHQ, ");
            curTSQL.Add(" ( ");
            curTSQL.Add(" select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
            curTSQL.Add(" from XLXSCLHQ ");
            curTSQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            curTSQL.Add(" and XLXSCLHQ_YXQS<=:pCKRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pCKRQ) ");
            curTSQL.Add(" group by XLXSCLHQ_BJCLID ");
            curTSQL.Add(" ) b ");
            curTSQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            curTSQL.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
            curTSQL.Add(" and XLXSCLHQ_YXQS=maxYXQS ");
            curTSQL.Add(" ) a on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID ");
            curTSQL.Add(" where XLXSBJCL_BJCLID =:pBJCLID ");
            curTSQL.ParamByName("pBJCLID").Value = BJCLID;
            curTSQL.ParamByName("pCKRQ").Value =CurQueryEntity.FieldByName("CKRQ").Value;
            ds = db.OpenDataSet(curTSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                StrYXQS = ds.Tables[0].Rows[0]["XLXSCLHQ_YXQS"].ToString().Trim();
                StryBJHQ = ds.Tables[0].Rows[0]["XLXSBJCL_BJHQ"].ToString().Trim();
                // Mode '1' opens the material quote dialog keyed by material ID and effective
                // start, with the caller's action (View or Edit). The start may be empty when no
                // quote is in effect.
                if (StryBJHQ.Equals("1"))
                {
                    tpPageParams = new TPageParams();
                    tpPageParams.UrlPath = "CLHQInfo.aspx";
                    tpPageParams.AddString("XLXSCLHQ_BJCLID", BJCLID);
                    tpPageParams.AddString("XLXSCLHQ_YXQS", StrYXQS);
                    tpPageParams.CallAction = tpCallAction;
                    OpenDialog(tpPageParams);
                }
                else
                {
                    // For any other mode, users with rights on the goods-quote module get its list
                    // in View mode, whatever action was requested. Other users fall through to
                    // btnWLHQ_Click, which only accepts mode '2'.
                    if (CheckYJLL(tSession.UserId))
                    {
                        tpPageParams = new TPageParams();
                        tpPageParams.UrlPath = "WLHQList.aspx";
                        tpPageParams.AddString("XLXSCLHQ_BJCLID", BJCLID);
                        tpPageParams.CallAction = TPageCallAction.View;
                        OpenModuleDialog(100860032, tpPageParams);
                    }
                    else
                    {
                        btnWLHQ_Click(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the XLJGB_CLJGTZList page in function module 100860001 and passes btnRefresh's
        /// client ID to it.
        /// </summary>
        protected void btnCLJGTZ_Click(object sender, EventArgs e)
        {
            TPageParams tpPageParams;

            tpPageParams = new TPageParams();
            tpPageParams.UrlPath = "XLJGB_CLJGTZList.aspx";
            tpPageParams.AddString("btnRefreshCID",btnRefresh.ClientID);
            OpenFuncModuleDialog(100860001, tpPageParams);
        }

        /// <summary>
        /// Requires a selected row whose quote mode is '2'. It then opens the goods-quote list for
        /// that material with the fixed table ID 'ZZZZZZZZ' and the current reference date as the
        /// quote date.
        /// </summary>
        protected void btnWLHQ_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择需要处理的记录！");
            }
            else
            {
                InitEntityByCondition();
                string BJCLID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSCLHQ_BJCLID"].ToString().Trim();
                string StryBJHQ = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJCL_BJHQ"].ToString().Trim();
                if (!StryBJHQ.Equals("2"))
                {
                    ShowMessage("仅能查看“报价行情”为“2|物料行情”的报价材料！");
                }
                else
                {
                    TPageParams tpPageParams;
                    tpPageParams = new TPageParams();
                    tpPageParams.UrlPath = "XLBJD_WLHQList.aspx";
                    tpPageParams.AddString("BJCLID", BJCLID);
                    tpPageParams.AddString("FROM", "CLHQ");
                    tpPageParams.AddString("JGBID", "ZZZZZZZZ");
                    tpPageParams.AddString("BJRQ", CurQueryEntity.FieldByName("CKRQ").Value);
                    OpenFuncModuleDialog(100860000, tpPageParams);
                }
            }
        }

        /// <summary>
        /// Opens the quote import dialog in Add mode, passing btnRefresh's client ID to
        /// OpenDialogClickBtn.
        /// </summary>
        protected void btnDRCLHQ_Click(object sender, EventArgs e)
        {
            TPageParams tpPageParams;
            tpPageParams = new TPageParams();
            tpPageParams.UrlPath = "CLHQ_DRInfo.aspx";
            tpPageParams.CallAction = TPageCallAction.Add;
            OpenDialogClickBtn(tpPageParams, btnRefresh.ClientID);
        }

        /// <summary>
        /// Reloads with the current filters through the paging path, which also clears the
        /// selection.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Reloads like btnRefresh but puts back the previous selection index, because
        /// moduleGV_PageIndexChanging resets it to −1.
        /// </summary>
        protected void btnGRWJGRefer_Click(object sender, EventArgs e)
        {
            int SelectedIndex = grdContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            grdContentGrid.SelectedIndex = SelectedIndex;
        }

        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            OpenInfo(TPageCallAction.View);
        }

        /// <summary>
        /// Editing is refused for a disabled material and for a material whose XLXSBJCL_SFQR is
        /// 'N'. A null SFQR is not 'N', so such a material can be edited. Otherwise the detail
        /// opens in Edit mode.
        /// </summary>
        protected void StandardEditButton_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
            }
            else
            {
                string StrTYBZ = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJCL_TYBZ"].ToString().Trim();
                if (StrTYBZ.Equals("Y"))
                {
                    ShowMessage("当前记录已停用，不允许编辑！");
                    return;
                }
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder curTSQL = new SqlBuilder(db);
                curTSQL.Clear();
                curTSQL.Add("select 1 from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID and XLXSBJCL_SFQR='N' ");
                curTSQL.ParamByName("pBJCLID").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSCLHQ_BJCLID"].ToString().Trim();
                DataSet ds = db.OpenDataSet(curTSQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ShowMessage("报价材料未确认，不允许编辑！");
                }
                else OpenInfo(TPageCallAction.Edit);
            }
        }

        protected void StandardViewButton_Click(object sender, EventArgs e)
        {
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
            }
            else OpenInfo(TPageCallAction.View);
        }

        /// <summary>
        /// Page.Master cast to MasterSingleGrid, giving typed access to the standard toolbar
        /// buttons.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)Page.Master;
            }
        }
    }
}
