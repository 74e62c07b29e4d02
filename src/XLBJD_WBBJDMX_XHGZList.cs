/*
 * Defines ASP.NET page classes and query-condition models for cable sales quoting. BJFLJS pivots
 * XLXSBJFLJSLM rows for one quote category into one row per item. XLBJD_WBBJDMX_XHGZList lists
 * XLXHTHGZ rows and filters them by the THQ and THH values held in its query entity. On the first
 * load, on paging and after a delete, it loads conditions, rebuilds the filtered SQL, stores it in
 * the entity's QuerySelSql and then binds. TZYZJJBQuery fills a price-table combo once and checks
 * that its section bounds are non-negative before querying.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    [EntityType(Db = "DBERP", Table = "XLXSBJFLJSLM", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class BJFLJS : EntityObject
    {
        /// <summary>
        /// Must be set before SetQuerySql runs, because its value is bound to :pBJFLID when the SQL
        /// is built.
        /// </summary>
        public string sBJFLID = "" ;

		public override SqlBuilder SetQuerySql()
		{
			SqlBuilder sql = base .SetQuerySql() ;
			// Clearing the builder drops whatever the base produced, so only the statement added
			// below is run.
			sql .Clear() ;

			// LMID is selected twice, so the LMMC column starts out holding the raw id.
			sql .Add("select XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_LMID as LMMC, ") ;
			// Each max(case ...) turns one JSLX code into its own column: a group gets 'Y' if any
			// of its rows has that code with YCBZ='Y', because 'Y' sorts after 'N'. For example,
			// rows (X,Y) and (X,N) give max('Y','N') = 'Y' for XJYJS.
			sql .Add("max(case when XLXSBJFLJSLM_JSLX='X' and XLXSBJFLJSLM_YCBZ='Y' then 'Y' else 'N' end) as XJYJS,");
            sql .Add("max(case when XLXSBJFLJSLM_JSLX='S' and XLXSBJFLJSLM_YCBZ='Y' then 'Y' else 'N' end) as SJYJS,");
            sql .Add("max(case when XLXSBJFLJSLM_JSLX='H' and XLXSBJFLJSLM_YCBZ='Y' then 'Y' else 'N' end) as HJYJS,");
            sql .Add("max(case when XLXSBJFLJSLM_JSLX='Q' and XLXSBJFLJSLM_YCBZ='Y' then 'Y' else 'N' end) as QTR ");
            sql .Add("  from XLXSBJFLJSLM") ;
            sql .Add(" where XLXSBJFLJSLM_BJFLID=:pBJFLID ");
            // Yields one row per LMLX and LMID pair, which is what makes the max() flags per item.
            sql .Add("group by XLXSBJFLJSLM_LMLX, XLXSBJFLJSLM_LMID ");
            sql .Add("order by XLXSBJFLJSLM_LMLX, XLXSBJFLJSLM_LMID ");
            sql .ParamByName("pBJFLID").Value = sBJFLID;

			return sql;
		}

    }

    /// <summary>
    /// Condition model in which each AddFieldDefs call registers a field code with its display
    /// label.
    /// </summary>
    public class SalesQuoteFeedbackQueryEntity:TBaseNamedQuery
    {
        public SalesQuoteFeedbackQueryEntity()
        {
            AddFieldDefs("CXFW", "查询范围");
            AddFieldDefs("BJFL", "报价分类");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("BMID", "销售部门");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("XSQY", "销售区域");
            AddFieldDefs("KH", "客户");       
            AddFieldDefs("XM", "项目");
            AddFieldDefs("SFZB", "是否中标");
            AddFieldDefs("SFFH", "是否发货");
            AddFieldDefs("SFQDHT", "是否签订合同");
            AddFieldDefs("SFXDD", "是否下订单");
            AddFieldDefs("SFHK", "是否已回款");

            AddFieldDefs("PXFS", "排序方式");
            AddFieldDefs("HZFS", "汇总方式");
        }
    }

    public class XLBJD_WBBJDMX_XHGZQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel lblWBXH;
        protected gtTextBox txtTHQ;
        protected gtLabel lblNBXH;
        protected gtTextBox txtTHH;

        /// <summary>
        /// Shares its query entity type with the list page, which reads the THQ and THH fields from
        /// it.
        /// </summary>
        XLBJD_WBBJDMX_XHGZ_M queryentity = new XLBJD_WBBJDMX_XHGZ_M();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = this.queryentity;
            // The Cur* fields are assigned first, so they are in place when the base
            // initialization runs.
            this.InitPage();
        }
        new public MasterSingleQuery Master { get { return (MasterSingleQuery)base.Master; } }
    }

    public class XLBJD_WBBJDMX_XHGZList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        SubstitutionRule entity = new SubstitutionRule();
        XLBJD_WBBJDMX_XHGZ_M queryentity = new XLBJD_WBBJDMX_XHGZ_M();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            ModuleGV = grdContentGrid;
            CurEntity = this.entity;
            CurQueryEntity = this.queryentity;
            sURLTarget = "XLBJD_WBBJDMX_XHGZInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_XHGZQuery.aspx";
            PageWidth = 750;
            PageHeight = 600;
            // XLXHTHGZ_XH is the key that RowDataBound and BeforeDelete read back through
            // DataKeys.
            DataKeyNames = new string[] { "XLXHTHGZ_XH" };
            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();

            // The grid is only filled automatically on the first request; on postbacks, the query,
            // paging and delete handlers rebuild it.
            if (!Page.IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        new public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }
        #region  事件处理
        /// <summary>
        /// Order matters here: conditions are loaded, then GetQuerySelSQL builds the SQL and adds
        /// its parameters to entity.Param, then the base query runs, then the grid is bound.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's trimmed key is added to LinkPageParam before the base handler
                // processes that row.
                LinkPageParam.AddString("XLXHTHGZ_XH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXHTHGZ_XH"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion
        #region  分页|排序
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clears the selection so a previous index does not point into the new page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion
        #region  删除
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Needs a selected row, because the key is looked up at SelectedIndex in DataKeys.
            entity.Param.Add("XLXHTHGZ_XH", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXHTHGZ_XH"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete handling reports failure, the method stops without rebinding the
            // grid.
            if (!base.Master_AfterDeleteAction(sender, e))
            { return false; }
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The deleted row no longer exists, so the selection is cleared after the rebind.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        #endregion
        #region private 
        /// <summary>
        /// "where 1=1" lets each optional condition start with AND. A non-empty trimmed THQ or THH
        /// adds a LIKE with the value wrapped in %, so THQ "YJV" becomes the parameter "%YJV%" and
        /// matches it anywhere in the column. The parameters go into entity.Param, not into the
        /// returned text, so callers run the query through entity.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("     select XLXHTHGZ_XH,XLXHTHGZ_BZ,XLXHTHGZ_THQ, XLXHTHGZ_THH,   ");
            sql.AppendLine("           XLXHTHGZ_WHR, XLXHTHGZ_WHRID,XLXHTHGZ_WHSJ from XLXHTHGZ    ");
            sql.AppendLine("where 1=1 ");

            if (!CurQueryEntity.FieldByName("THQ").Value.Trim().Equals(""))
            {
                sql.AppendLine(" AND XLXHTHGZ_THQ LIKE :XLXHTHGZ_THQ ");
                entity.Param.Add("XLXHTHGZ_THQ", "%" + CurQueryEntity.FieldByName("THQ").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("THH").Value.Trim().Equals(""))
            {
                sql.AppendLine(" AND XLXHTHGZ_THH LIKE :XLXHTHGZ_THH ");
                entity.Param.Add("XLXHTHGZ_THH", "%" + CurQueryEntity.FieldByName("THH").Value.Trim() + "%");
            }
            // Results are ordered by the XLXHTHGZ_XH key.
            sql.AppendLine(" order by XLXHTHGZ_XH ");
            return sql;
        }
        #endregion
    }

	[TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, UseWhr = false)]
    public class WJGLEntity : TreeEntityManager
    {
        public WJGLEntity() { }
    }
    
    public class TZYZJJBQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtZXJMSDY;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtZXJMSXY;
        protected gtLabel GtLabel3;
        protected gtNumTextBox txtZXJMZDY;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtZXJMZXY;

        private CoreSectionPriceAdjustmentQuery queryentity = new CoreSectionPriceAdjustmentQuery();

        new public MasterSingleQuery Master { get { return (MasterSingleQuery)base.Master; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860165;
            UMName = "按主芯截面范围调表价";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            this.CurQueryEntity = this.queryentity;
            // The combo is filled only on the first load; rebuilding it on a postback would clear
            // its items and lose the user's choice.
            if (!Page.IsPostBack)
            { 
                this.InitControl(); 
            }
            this.InitPage();
        }

        #region 条件自检测
        /// <summary>
        /// Rejects an empty price table and any negative bound, showing a message for each. Only if
        /// both checks pass does the base validation run.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            { base.ShowMessage("调价表--不允许为空！"); return false; }
            if (txtZXJMSDY.Value < 0 || txtZXJMSXY.Value < 0 || txtZXJMZDY.Value < 0 || txtZXJMZXY.Value < 0)
            { base.ShowMessage("主芯截面查询不允许小于0！"); return false; }
            return base.QueryLogicValid();
        }

        #endregion
        #region PRIVATE
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB ");
            // Only price tables with MXBH='JZJ' and TJYS='B' are offered, ordered by id.
            sql.Add("where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='B' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // An empty date shows as "--"; any other date goes through ConvertDate. The item
                // text is id|start至end, with |name appended when a name exists, and the item value
                // is the bare id. For example, id "T01" with no dates and no name gives
                // "T01|--至--".
                if (sYXQS.Equals("")) sYXQS = "--"; else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals("")) sYXQZ = "--"; else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                if (sJGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));

            }
        }
        #endregion

    }
    //查询条件模型
    public class CablePriceAdjustQuery : TBaseNamedQuery
    {
        public CablePriceAdjustQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);

            AddFieldDefs("GYFL", "工艺分类");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("DTLX", "导体类型");

            // Four bounds on the main-core cross-section: a >= and a <= limit each for its start
            // and its end value.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            AddFieldDefs("ZXJMZXY", "主芯截面止<=");
        }
    }
}
