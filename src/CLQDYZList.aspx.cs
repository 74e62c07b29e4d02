/*
 * Lists and maintains per-product adjustment factor values (XLXSJGBYZZ1 records) for one price
 * table, pivoting each model, spec, standard and voltage into one grid row with a column per
 * factor. Each query first runs InitGridView, which loads the factors of the current JGBID into
 * dsTJYS1, txtTJYZList and txtFirstYZID and adds a grid column per factor. GetSQL then reads that
 * state to build the pivot SQL that the base class runs. The delete, detail, batch and import
 * handlers reuse those hidden fields, so they depend on a query having run. Every write runs in
 * one DBERP transaction and then reloads the grid through moduleGV_PageIndexChanging.
 */
using System;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Result;
using System.Text;
using BraraRia.N_MISPRO.Data;
using System.Data.SqlClient;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid page whose rows come from the SQL built by GetSQL; the seven DataKeyNames set in
    /// Page_Load identify a row, and minYZID is what gets passed as the row's factor ID when it is
    /// opened or linked.
    /// </summary>
    public class CLQDYZList : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        /// <summary>
        /// btnRefresh1 runs the batch apply in btnRefresh1_Click; btnPLSZ_Click hands its client ID
        /// to the batch dialog.
        /// </summary>
        protected gtButton btnRefresh1;
        /// <summary>
        /// btnRefresh2's client ID is handed to the import dialog by btnDRWJ_Click, under the key
        /// btnRefresh1CID.
        /// </summary>
        protected gtButton btnRefresh2;
        protected gtToolButton BatchSetButton;
        protected gtToolButton ImportFileButton;
        /// <summary>
        /// SyncToPriceListButton and SyncDataButton are shown or hidden on every query by
        /// setBtnVisibled.
        /// </summary>
        protected gtToolButton SyncToPriceListButton;
        protected gtToolButton SyncDataButton;
        protected gtToolButton StockExpandButton;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Holds the ID of the first factor row returned by InitGridView (ordered by XLXSTZYZ_YZID,
        /// then XLXSTZYZ_XSXH); GetSQL uses it as the factor ID for material or detail rows that
        /// have no record yet, and btnDRCLQD_Click refuses to run while it is empty.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated "ID|name+unit" entries rebuilt by InitGridView on every query, e.g.
        /// "F1|A(元),F2|B(%)"; the part before each '|' drives the factor ID filter, the per-factor
        /// NOT EXISTS clauses and the material-list import, and the whole string is passed to the
        /// detail and new-record forms.
        /// </summary>
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Batch input read by btnRefresh1_Click as comma-separated "YZID|value|flag" entries;
        /// btnPLSZ_Click clears it and passes its client ID to the batch dialog. A flag of "Y" adds
        /// the value to the stored one, any other flag replaces it.
        /// </summary>
        protected HiddenField txtTJYZValue;

        /// <summary>
        /// QuerySelSql, DeleteSql and the Param collection of this entity are filled by GetSQL and
        /// BeforeDelete before the base class executes them; GetSQL adds its parameters on every
        /// rebuild.
        /// </summary>
        private VoltageLevelAdjust entity = new VoltageLevelAdjust();
        private MaterialListQuery qryEntity = new MaterialListQuery();
        /// <summary>
        /// Factor rows loaded by InitGridView. A new DataSet has no tables, so GetSQL must call
        /// InitGridView before any Tables[0] access; column 0 of each row is the factor ID that
        /// names a TZYZ_&lt;ID&gt; pivot column.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// Sets module identity, target pages and grid keys on every request, seeds CurQueryEntity
        /// from page parameters on the first request only, and then calls InitPage. On a first
        /// request that brings a JGBID, or when IsDefaultExecute is set, the query runs at once;
        /// otherwise only the button states are prepared.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 公共初始化

            this.UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;
            sURLTarget = "CLQDYZInfo.aspx";
            sQueryURLTarget = "CLQDYZQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // These names are read in BeforeDelete, moduleGV_RowDataBound, OpenInfo, GetCLFirstYZ
            // and btnRefresh1_Click, so they must stay equal to the column aliases GetSQL
            // produces, including the computed minYZID.
            this.DataKeyNames = new String[] { "XLXSJGBYZZ1_JGBID", "XLXSJGBYZZ1_XLXHID", "XLXSJGBYZZ1_XLGGID", "XLXSJGBYZZ1_XLBZID", "XLXSJGBYZZ1_DYDJID", "XLXSJGBYZZ1_TJDH", "minYZID" };
            // Every row carries the same value in this column, the :pJGBID that GetSQL selects as
            // XLXSJGBYZZ1_JGBID, so it is kept only as a key and not shown.
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZ1_JGBID").Visible = false;

            // Defaults are written only on the first request and skipped on postbacks. Without a
            // JGBID parameter GetDefaultJGBID is used, and when it returns an empty string GetSQL
            // later adds 1<>1, so the grid stays empty.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                CurQueryEntity.FieldByName("RDT").Value = "False";
                // "True" here makes GetSQL match XLXHID exactly, or as a comma list, instead of
                // with LIKE wildcards.
                CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True"; 
                // YCLQDCXWSZ equal to "True" switches GetSQL, InitControl, XSWHR and the batch
                // handlers into material-list mode; without the parameter it is set to "False".
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals(""))
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = PageParam.GetRTrimString("YCLQDCXWSZ");
                else
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";
                // An SQDH page parameter is stored in CLYLZDDH, which switches GetSQL, InitControl
                // and the batch handlers to the XLXSBJYLZDMX detail of that SQDH.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                    CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }
             this.CanDeleteCheckedRows = true;
            InitPage();
            #endregion 公共初始化

            // On the first request the query runs automatically when a JGBID was passed or
            // IsDefaultExecute is set. Otherwise no query has yet filled the hidden factor fields,
            // so New and Copy get a client-side alert instead of opening the card form.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if(IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        /// <summary>
        /// GetSQL must be assigned before the base query runs, and as a side effect it rebuilds the
        /// factor columns and hidden fields. After binding, New and Copy open the card form only
        /// when a JGBID is set, and the parameters for that form are read from the hidden fields
        /// GetSQL has just refreshed.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
      
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid,tSession);
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            //按钮显示逻辑
            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());

            InitControl();

            // The new-record form receives the current JGBID, the factor list and the first factor
            // ID; XLXHID is forwarded only when this page itself was opened with one.
            TPageParams tppa = new TPageParams();
            tppa.AddString("XLXSJGBYZZ1_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tppa.AddString("TJYZList", txtTJYZList.Value.Trim());
            tppa.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                tppa.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(tppa);
        }
        /// <summary>
        /// Builds a delete that removes every factor record of the selected model, spec, standard
        /// and voltage in this JGBID, limited to the factor IDs of txtTJYZList, so one grid row,
        /// which aggregates several records, disappears as a whole. The key comes from
        /// ContentGrid.SelectedDataKey, so a row must be selected; the base BeforeDelete runs last
        /// with the prepared SQL and parameters.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string strsqlend = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            // strsqlend comes from txtTJYZList through TZYZBJAInfo.GetYZIDList and is turned into
            // the factor ID condition by CMISproDataBase.GetWhereEqual, appended as text rather
            // than bound.
            entity.EntityTable.DeleteSql = @" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and " +
                                            CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", strsqlend);
            entity.Param.Add("XLXSJGBYZZ1_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ1_XLXHID", ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ1_XLGGID", ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ1_XLBZID", ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ1_DYDJID", ContentGrid.SelectedDataKey["XLXSJGBYZZ1_DYDJID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Only after the base delete reports success is the SQL rebuilt through GetSQL (which also
        /// reloads the factor columns) and rebound; SelectedIndex is reset to -1 so the deleted row
        /// is not left selected.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// Rebuilds the query before the base paging runs and clears the selection. Other handlers
        /// call it with null arguments to reload the grid after a write.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// For each data row, fills LinkPageParam with the row key, passing minYZID as
        /// XLXSJGBYZZ1_YZID along with the factor list, before the base handler renders the row;
        /// header and footer rows are left alone.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            #region

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                this.LinkPageParam.AddString("XLXSJGBYZZ1_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLGGID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLBZID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_DYDJID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                this.LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }
            #endregion
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// In material-list mode, or whenever CLYLZDDH is set, the standard New, Copy, Edit, Delete
        /// and View buttons are disabled on every request, and on the first request the master's
        /// matching right flags are cleared as well; in any other mode the five buttons are enabled
        /// again.
        /// </summary>
        private void InitControl()
        {
            #region

            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                    Master.RightNewBtn = false;
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                Master.StandardNewButton.Enabled = false;
                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
            }
            else
            {
                Master.StandardNewButton.Enabled = true;
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
            }

            #endregion
        }
        /// <summary>
        /// 判断模块是否被正确授权
        /// </summary>
        private bool CheckModule(String sUMID)
        {
            #region   2015-04-17_新版调价表逻辑，判断模块是否被正确授权

            // Converts the ID with CMISproConvert.StrToInt and returns true only when
            // DSActiveModule reports the module active and the user's right for it has Open set.
            int nUMID = CMISproConvert.StrToInt(sUMID);
            UserRight QXSZ = OpRightUtils.GetUserRight(tSession.UserId, nUMID);
            return DSActiveModule.IsActiveModule(nUMID) && QXSZ.Open;

            #endregion
        }
        /// <summary>
        /// SyncToPriceListButton appears only when an XLJGBID page parameter exists and the JGBID
        /// page parameter equals sJGBID, that is, the page still shows the table it was opened for.
        /// SyncDataButton needs exactly one TJYZID (no comma), an empty CLYLZDDH and an authorized
        /// module 100860041; with TJYZID "F1,F2" it stays hidden.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            #region

            //价格表同步-价格表调价因子模块
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                SyncToPriceListButton.Visible = true;
            else
                SyncToPriceListButton.Visible = false;

            //价格因子同步 - 报价单调价因子模块
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("") && CheckModule("100860041"))
                SyncDataButton.Visible = true;
            else
                SyncDataButton.Visible = false;

            #endregion
        }

        /// <summary>
        /// Builds a three-level query. The innermost level YZZ1 yields one record per key and
        /// factor from one of three sources; the middle level groups by key and turns each factor
        /// into a TZYZ_&lt;ID&gt; column; the outer level adds the standard and category names and
        /// applies the filters on factor values. Bound values are added to entity.Param as the text
        /// grows, and pJGBID is added last.
        /// </summary>
        private string GetSQL()
        {
            #region

            // InitGridView must run first: it fills dsTJYS1, txtTJYZList and txtFirstYZID, which
            // everything below reads.
            InitEntityByCondition();
            InitGridView();

            string strsqlend = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());

            StringBuilder sqlstr = new StringBuilder();

            // The outer select returns :pJGBID as XLXSJGBYZZ1_JGBID because the middle level does
            // not carry JGBID. XLBZ is shown as "ID|name", e.g. standard "GB1" named "N" gives
            // "GB1|N"; CPMLMC is a single space when no category was found.
            sqlstr.AppendLine("select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,RTRIM(XLXSJGBYZZ1_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLBZ,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH");
            sqlstr.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            sqlstr.AppendLine(" ,minYZID");
            // One output column per row of dsTJYS1; these names must match the TZYZ_<ID> aliases
            // of the middle level and the DataFields InitGridView gives the grid columns.
            for (int n = 0; n < dsTJYS1.Tables[0].Rows.Count; n++)
            {
                sqlstr.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[n][0].ToString().Trim()));
            }
            // XSWHR decides whether WHR and WHSJ come from the data or are blank constants. The
            // same test guards the middle select, the inner select and the GROUP BY, so all four
            // places must change together or the outer level will select columns the level below
            // does not provide.
            if (XSWHR())//新增维护人和维护时间，别的地方判断比较多
            {
                sqlstr.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                sqlstr.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }

            sqlstr.AppendLine(" from ");
            sqlstr.AppendLine(" ( ");
            // minYZID is the smallest factor ID present for the key and is what the detail form
            // receives as the row's factor ID. The grouping also keeps TJDH, CPMLID and CLQDXH, so
            // the same product with two TJDH values appears as two rows.
            sqlstr.AppendLine(" select XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID, XLXSJGBYZZ1_TJDH,CLQDXH,CPMLID,min(XLXSJGBYZZ1_YZID) as minYZID ");
            if (XSWHR())
            {
                sqlstr.AppendLine(" , WHR,WHSJ ");
            }
            for (int n = 0; n < dsTJYS1.Tables[0].Rows.Count; n++)
            {
                // Pivot step: for factor F1 the column is sum(CASE XLXSJGBYZZ1_YZID WHEN 'F1' THEN
                // XLXSJGBYZZ1_YZZ ELSE 0 END). A key with records (F1, 3) and (F2, 5) becomes
                // TZYZ_F1 = 3 and TZYZ_F2 = 5, and a factor without a record for that key shows 0.
                // The factor ID is formatted into the SQL text, not bound.
                sqlstr.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ1_YZID WHEN '{0}' THEN XLXSJGBYZZ1_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[n][0].ToString().Trim()));
            }
            sqlstr.AppendLine(" from ");
            sqlstr.AppendLine(" (");
            // DISTINCT drops identical key, factor and value combinations before the sum, so a
            // record reached twice through the joins is not added twice; a NULL TJDH becomes a
            // single space so such records group together.
            sqlstr.AppendLine("   select distinct XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,isnull(XLXSJGBYZZ1_TJDH,' ') as XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ");
            // The category prefers the XLXSBJTJXHML entry for the exact model and voltage (AA) and
            // falls back to the model's blank-voltage entry (BB); if only the blank-voltage entry
            // exists, its CPMLID is used.
            sqlstr.AppendLine(",case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");
            if (XSWHR())//新增维护人和维护时间，别的地方判断比较多
            {
                sqlstr.AppendLine(" ,XLXSJGBYZZ1_WHR as WHR,XLXSJGBYZZ1_WHSJ as WHSJ ");
            }

            //按材料清单显示时
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                string[] arr = txtTJYZList.Value.Split(',');//依次遍历调价因子
                sqlstr.AppendLine(" ,XLXSCLQD_XH as CLQDXH from (");
                sqlstr.AppendLine(" select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSCLQD_XLXHID as XLXSJGBYZZ1_XLXHID,XLXSCLQD_XLGGID as XLXSJGBYZZ1_XLGGID,XLXSCLQD_XLBZID as XLXSJGBYZZ1_XLBZID,XLXSCLQD_DYDJID as XLXSJGBYZZ1_DYDJID,:pFirstYZID as XLXSJGBYZZ1_YZID,0 as XLXSJGBYZZ1_YZZ ,XLXSCLQD_XH,' ' AS XLXSJGBYZZ1_TJDH");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sqlstr.AppendLine("   from XLXSCLQD ");
                sqlstr.AppendLine("   where 1=1 ");
                for (int n = 0; n < arr.Length; n++)
                {
                    // Each factor gets its own parameter pYZID0, pYZID1 and so on, holding the
                    // part of the entry before '|'.
                    sqlstr.AppendLine("   and not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID ");
                    sqlstr.AppendLine(string.Format(" and XLXSJGBYZZ1_YZID=:pYZID{0} ", n));
                    entity.Param.Add("pYZID" + n, arr[n].Split('|')[0]);
                    sqlstr.AppendLine("                 and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                }
                sqlstr.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZ1");

            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                #region
                // SQDH mode: the source is the XLXSBJYLZDMX detail of :pSQDH, left-joined to
                // existing records of this JGBID. A detail without any record gets the factor ID
                // :pFirstYZID through the isnull test and value 0, so every detail line is listed
                // even before values are set.
                sqlstr.AppendLine(" ,0 as CLQDXH from ( ");
                sqlstr.AppendLine("  select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ1_XLXHID,");
                sqlstr.AppendLine("         XLXSBJYLZDMX_XLGGID as XLXSJGBYZZ1_XLGGID,XLXSBJYLZDMX_XLBZID as XLXSJGBYZZ1_XLBZID,");
                sqlstr.AppendLine("         XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,");

                sqlstr.AppendLine("   case when isnull(XLXSJGBYZZ1_YZID,' ') = ' ' then  :pFirstYZID else  XLXSJGBYZZ1_YZID end as XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ");
                entity.Param.Add("pFirstYZID", this.txtFirstYZID.Value.Trim());
                sqlstr.AppendLine("         from (");
                sqlstr.AppendLine("         select distinct  ");
                sqlstr.AppendLine("         XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID,isnull(XLXSJGBYZZ1_YZZ,0) as XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH  ");
                sqlstr.AppendLine("         from XLXSBJYLZDMX   ");
                sqlstr.AppendLine("         left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID   ");
                sqlstr.AppendLine("                               and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID   ");

                // The factor ID limit sits in the join condition, not in WHERE, so a detail whose
                // records are all outside the list still appears with the :pFirstYZID fallback
                // instead of being dropped.
                if (!string.IsNullOrEmpty(strsqlend))
                {
                    sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", strsqlend));
                }
                sqlstr.AppendLine("         where XLXSBJYLZDMX_SQDH = :pSQDH  ");

                sqlstr.AppendLine("         ) ab ");
                sqlstr.AppendLine("         ) YZZ1 ");
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
                #endregion
            }
            else
                sqlstr.AppendLine("   ,0 as CLQDXH  from XLXSJGBYZZ1 YZZ1");


            // In plain mode YZZ1 is XLXSJGBYZZ1 itself with CLQDXH fixed at 0. The joins below
            // bring in model, voltage, spec (after replacing '*' with '×' in the spec ID and
            // matching XLGGB_XLGGJDGZ to the model's value or '0') and cross-section data so that
            // the WHERE filters can reach those columns.
            sqlstr.AppendLine("    left join XLXHB on XLXHB_XLXHID=YZZ1.XLXSJGBYZZ1_XLXHID");
            sqlstr.AppendLine("    left join XLDYDJB on XLDYDJB_DYDJID=YZZ1.XLXSJGBYZZ1_DYDJID");
            sqlstr.AppendLine("    left join XLGGB on XLGGB_XLGGID=REPLACE(YZZ1.XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            sqlstr.AppendLine("    left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            // AA matches the record's own voltage, a NULL voltage being compared as a single
            // space; BB matches only the blank-voltage entry and supplies the fallback used in the
            // CPMLID expression.
            sqlstr.AppendLine("   left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZ1.XLXSJGBYZZ1_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZ1.XLXSJGBYZZ1_DYDJID, ' ')  ");
            sqlstr.AppendLine("   left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZ1.XLXSJGBYZZ1_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");
            // With no JGBID the condition 1<>1 makes the query return no rows instead of records
            // from every table.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sqlstr.AppendLine(" where 1<>1 ");
            }
            else
            {
                sqlstr.AppendLine(" where YZZ1.XLXSJGBYZZ1_JGBID = :pJGBID ");
            }

            #region 表体

            // When XLXHIDJQPP is not "TRUE" the model filter is a LIKE with wildcards on both
            // ends, so "YJV" also matches "YJV22". Otherwise one value is matched exactly, and two
            // or more non-empty comma-separated items go through CMISproDataBase.GetWhereEqual.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                #region
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sqlstr.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
                #endregion
            }
            else
            {
                #region
                string strxlxh = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(strxlxh))
                {
                    // RemoveEmptyEntries means "A,B," still counts as two items and takes the
                    // GetWhereEqual branch.
                    string[] arr = strxlxh.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 2)
                    {
                        sqlstr.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", strxlxh);
                    }
                    else
                    {
                        sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_XLXHID", strxlxh));
                    }
                    
                }
                #endregion
            }

         
            //电压等级
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                // DYDJID here, and XLTXID and CZCL below, are turned into conditions by
                // CMISproDataBase.GetWhereEqual and appended as text, while TJDH, CPYT, DTCLID,
                // DYDJFL, XLJGID and XLBZID are bound as single parameters.
                sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_DYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
            {
                sqlstr.AppendLine(" and YZZ1.XLXSJGBYZZ1_TJDH = :pTJDH ");
                entity.Param.Add("pTJDH", CurQueryEntity.FieldByName("TJDH").Value.Trim());
            }

            //产品用途
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
            {
                sqlstr.AppendLine(" and XLXHB_CPYT = :pCPYT ");
                entity.Param.Add("pCPYT", CurQueryEntity.FieldByName("CPYT").Value.Trim());
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
            {
                sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_XLTXID", CurQueryEntity.FieldByName("XLTXID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CZCL").Value.Trim()))
            {
                sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_KZCLID", CurQueryEntity.FieldByName("CZCL").Value.Trim()));
            }
            //电缆特殊标示
            if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // RDT "TRUE" keeps only models whose XLXHB_RDT is 'Y'; a NULL flag is compared as
                // 'N'.
                sqlstr.AppendLine(" and isnull(XLXHB_RDT,'N')='Y' ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                sqlstr.AppendLine(" and XLXHB_DTCLID = :pDTCLID ");
                entity.Param.Add("pDTCLID", CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }
            //电压分类
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
            {
                sqlstr.AppendLine(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                entity.Param.Add("pDYDJFL", CurQueryEntity.FieldByName("DYDJFL").Value.Trim());
            }
            //线芯结构

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                sqlstr.AppendLine(" and XLGGB_XXJGID = :pXLJGID ");
                entity.Param.Add("pXLJGID", CurQueryEntity.FieldByName("XLJGID").Value.Trim());
            }

            //规格 暂时按模糊匹配
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGG").Value.Trim()))
            {
                // The spec is matched with wildcards on both sides, unlike XLBZID, which must
                // match exactly.
                sqlstr.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }

            //标准
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                sqlstr.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLBZID = :pXLBZID ");
                entity.Param.Add("pXLBZID", CurQueryEntity.FieldByName("XLBZID").Value.Trim());
            }

            // Limits the records to the factors in txtTJYZList, so factors outside the current
            // list, for instance when a TJYZID page parameter narrowed InitGridView, do not affect
            // minYZID.
            if (!string.IsNullOrEmpty(strsqlend))
            {
                sqlstr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_YZID", strsqlend));
            }

            // Cross-section range on XLDTJMZHB_DTJM1: an empty value or "0" disables a bound, so
            // ZJMS 10 with ZJMZ 0 keeps every row with DTJM1 at least 10 and sets no upper limit.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim())
                && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
            {
                sqlstr.AppendLine(" and XLDTJMZHB_DTJM1>=:pZJMS ");
                entity.Param.Add("pZJMS", CurQueryEntity.FieldByName("ZJMS").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim())
                && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
            {
                sqlstr.AppendLine(" and XLDTJMZHB_DTJM1<=:pZJMZ ");
                entity.Param.Add("pZJMZ", CurQueryEntity.FieldByName("ZJMZ").Value.Trim());
            }

            // Closes the inner select as tmp; the GROUP BY has to list every non-aggregated column
            // of the middle select, which is why WHR and WHSJ are appended under the same XSWHR
            // test.
            sqlstr.AppendLine("   ) tmp");
            sqlstr.AppendLine(" group by XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,CPMLID,CLQDXH");
           
            if (XSWHR())
            {
                sqlstr.AppendLine(" , WHR, WHSJ ");
            }
            sqlstr.AppendLine(" ) a ");

            sqlstr.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSJGBYZZ1_XLBZID ");
            // Outside material-list mode XLXSCLQD is joined here and its XLXSCLQD_XH is used by
            // the ORDER BY; in material-list mode CLQDXH already carries that number.
            if (!CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                sqlstr.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID");
            sqlstr.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID ");
            #region wherr
            // Filters from here on act on the pivoted TZYZ_<ID> columns and the category, which
            // only exist at this outer level.
            sqlstr.AppendLine(" where 1=1 ");
            //选择了因子值为0的部分
            if (!CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Equals(""))
            {
                // YZZWSZ lists factors whose value must be zero; each factor ID found in it adds
                // TZYZ_<ID> = 0, joined with OR. With factors F1, F2, F3 and YZZWSZ "F1,F3" the
                // clause is "and ( TZYZ_F1 = 0 or TZYZ_F3 = 0 )"; when no factor matches, nothing
                // is added.
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    string strsqlwhere = "";
                    for (int n = 0; n < dsTJYS1.Tables[0].Rows.Count; n++)
                    {
                        //查询挑选出来被设置为0的因子
                        if (CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[n][0].ToString().Trim()))
                        {
                            if (!strsqlwhere.Equals(""))
                                strsqlwhere += " or ";
                            strsqlwhere += string.Format("  TZYZ_{0} = 0  ", dsTJYS1.Tables[0].Rows[n][0].ToString().Trim());
                        }
                    }
                    if (!strsqlwhere.Equals(""))
                    {
                        sqlstr.AppendLine(" and ( ");
                        sqlstr.AppendLine(strsqlwhere);
                        sqlstr.AppendLine(" )");
                    }
                }
            }

            //选择了因子值不为0的部分 
            if (!CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Equals(""))
            {
                // Same construction for YZZYSZ with <> 0, so a row stays when any chosen factor
                // holds a non-zero value.
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    string strsqlwhere = "";
                    for (int n = 0; n < dsTJYS1.Tables[0].Rows.Count; n++)
                    {
                        //查询挑选出来被设置非0的因子 
                        if (CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[n][0].ToString().Trim()))
                        {
                            if (!strsqlwhere.Equals(""))
                                strsqlwhere += " or ";
                            strsqlwhere += string.Format("  TZYZ_{0} <> 0  ", dsTJYS1.Tables[0].Rows[n][0].ToString().Trim());
                        }
                    }
                    if (!strsqlwhere.Equals(""))
                    {
                        sqlstr.AppendLine(" and ( ");
                        sqlstr.AppendLine(strsqlwhere);
                        sqlstr.AppendLine(" )");
                    }
                }
            }

            // A CPMLID equal to the literal "空" selects rows without a category (NULL or blank
            // XLXSCPML_CPMLID); any other non-empty value must match exactly.
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                { sqlstr.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '"); }
                else
                {
                    sqlstr.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }
            // JGCZBID keeps only rows that have a material-list entry for the same key with one of
            // the listed values. Entries are "ID|version" or "ID", so "P1|V2,P3" yields or
            // (JGCZBID=:pJGCZBID0 and JGCZBBBID=:pJGCZBBBID0) or (JGCZBID=:pJGCZBID1). The leading
            // 1<>1 keeps the OR chain valid and false when no entry has one or two parts; entries
            // with more parts are skipped.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sqlstr.AppendLine(@"
 and exists( select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID ");
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
                {
                    string[] arr = CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split(',');
                    sqlstr.AppendLine(" and ( 1<>1 ");
                    for (int m = 0; m < arr.Length; m++)
                    {
                        string[] ItemInfo = arr[m].Split('|');
                        if (ItemInfo.Length == 2)
                        {
                            sqlstr.AppendLine(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} and XLXSCLQD_JGCZBBBID=:pJGCZBBBID{0} ) ", m));
                            entity.Param.Add("pJGCZBID" + m, ItemInfo[0]);
                            entity.Param.Add("pJGCZBBBID" + m, ItemInfo[1]);
                        }
                        else if (ItemInfo.Length == 1)
                        {
                            sqlstr.AppendLine(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} ) ", m));
                            entity.Param.Add("pJGCZBID" + m, ItemInfo[0]);
                        }
                    }
                    sqlstr.AppendLine(" ) ");
                }
                sqlstr.AppendLine(@"
 )");
            }

            #endregion

            // Model ID comes first in both orders; the second key is the joined XLXSCLQD_XH
            // outside material-list mode and CLQDXH inside it.
            if (!CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                sqlstr.AppendLine(" order by XLXSJGBYZZ1_XLXHID,XLXSCLQD_XH");
            else
                sqlstr.AppendLine(" order by XLXSJGBYZZ1_XLXHID,CLQDXH");

            #endregion 表体

            // pJGBID is referenced at every level and inside the NOT EXISTS clauses; it is added
            // once, after the text is complete and before the base class runs it.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sqlstr.ToString();
            #endregion
        }

        //根据调价表因素初始化结点网格
        private void InitGridView()
        {
            // Loads the factors of the current JGBID (XLXSTZYZ rows with MXBH 'JZJ' and TJYS '1'),
            // narrowed to the TJYZID page parameter when one was passed, and from them rebuilds
            // the grid's factor columns and the hidden factor fields. GetSQL calls this on every
            // rebuild.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();

            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            // dsTJYS1 keeps this result for GetSQL; txtTJYZList is emptied first because the loop
            // below builds it by appending.
            DataSet ds = DBERP.OpenDataSet(sql);
            dsTJYS1 = ds;
            txtTJYZList.Value = "";
            for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
            {
                // Only the first row sets txtFirstYZID, so the first factor by XLXSTZYZ_YZID, then
                // XLXSTZYZ_XSXH, becomes the default factor ID for rows without records.
                if (n == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[n]["XLXSTZYZ_YZID"].ToString().Trim();

                // JJFS sets precision and header suffix: "JJ" gives 5 decimals and "(元)", "JD" or
                // "KD" gives 2 decimals and "(%)", anything else 2 decimals and no suffix. A
                // factor F1 named A with JJFS "JJ" gets column TZYZ_F1, header "A(元)", width 80,
                // and adds "F1|A(元)," to txtTJYZList.
                string dw = "";
                int nTJYZZ_Length = 2;
                if (ds.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    nTJYZZ_Length = 5;
                    dw = "(元)";
                }
                else if (ds.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")
                      || ds.Tables[0].Rows[n]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    dw = "(%)";
                }
                AddColumn("TZYZ_" + ds.Tables[0].Rows[n]["XLXSTZYZ_YZID"].ToString().Trim()
                    , ds.Tables[0].Rows[n]["XLXSTZYZ_YZMC"].ToString().Trim() + dw, nTJYZZ_Length, 80);
                txtTJYZList.Value += ds.Tables[0].Rows[n]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[n]["XLXSTZYZ_YZMC"].ToString().Trim() + dw + ",";
            }
            // TrimEnd drops the comma after the last entry, so "F1|A,F2|B," becomes "F1|A,F2|B";
            // with no factors the list stays empty.
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
            //添加维护人，维护时间字段
            if (XSWHR())
            {
                // Maintainer and maintenance-time columns are added only when XSWHR holds, the
                // same case in which GetSQL selects WHR and WHSJ from the data.
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.Time);
            }
        }

        /// <summary>
        /// Returns the lowest XLXSJGB_JGBID with MXBH 'JZJ' and TJYS '1', trimmed, or an empty
        /// string when there is none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='1' order by XLXSJGB_JGBID");
            DataSet ds = DBERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Returns the trimmed name of the factor with this ID and MXBH; if several rows match, the
        /// first one returned is used, and an unknown ID gives an empty string.
        /// </summary>
        public static string GetFactorName(string sTJYZID, string sMXBH)
        {
            string result = "";
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            sql.ParamByName("pMXBH").Value = sMXBH;
            sql.ParamByName("pYZID").Value = sTJYZID;

            DataSet ds = DBERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return result;
        }

        /// <summary>
        /// Opens CLQDYZInfo.aspx for the selected grid row, passing its key, minYZID as the factor
        /// ID, the factor list and the mode flag sYCLQDCXWSZ; BJDID is forwarded only if this page
        /// received it. ContentGrid.SelectedIndex must point at a row.
        /// </summary>
        private void OpenInfo(TPageCallAction  tpCallAction ,string sYCLQDCXWSZ)
        {
            TPageParams tppa = new TPageParams();
            tppa.UrlPath = "CLQDYZInfo.aspx";
            tppa.AddString("XLXSJGBYZZ1_JGBID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLXHID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLGGID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLBZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_DYDJID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
            tppa.AddString("XLXSJGBYZZ1_YZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tppa.AddString("TJYZList", txtTJYZList.Value.Trim());
            tppa.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            if (PageParam.ContainsKey("BJDID"))
                tppa.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            tppa.CallAction = tpCallAction;
            OpenDialog(tppa);
        }
        /// <summary>
        /// Same as the overload above except that the caller supplies the factor ID, as
        /// ContentGrid_RowDoubleClick does with the result of GetCLFirstYZ.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ,string sYZID)
        {
            TPageParams tppa = new TPageParams();
            tppa.UrlPath = "CLQDYZInfo.aspx";
            tppa.AddString("XLXSJGBYZZ1_JGBID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLXHID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLGGID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_XLBZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            tppa.AddString("XLXSJGBYZZ1_DYDJID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
            tppa.AddString("XLXSJGBYZZ1_YZID", sYZID);
            tppa.AddString("TJYZList", txtTJYZList.Value.Trim());
            tppa.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            if (PageParam.ContainsKey("BJDID"))
                tppa.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            tppa.CallAction = tpCallAction;
            OpenDialog(tppa);
        }

        /// <summary>
        /// Returns a factor ID stored in XLXSJGBYZZ1 for the selected row's key and JGBID, limited
        /// to the factors of txtTJYZList, or an empty string when the row has no record yet. No
        /// ORDER BY is given, so when several records exist the database decides which comes first.
        /// </summary>
        private string GetCLFirstYZ()
        {
            String sJGBID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim();
            String sXLXHID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim();
            String sXLGGID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim();
            String sXLBZID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim();
            String sDYDJID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString().Trim();
            string strsqlend = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());

            String sql = "select XLXSJGBYZZ1_YZID from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = :pXLXHID and XLXSJGBYZZ1_XLGGID = :pXLGGID\r\n                                            and XLXSJGBYZZ1_XLBZID = :pXLBZID and XLXSJGBYZZ1_DYDJID =:pDYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID  and" + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", strsqlend);

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlChk = new SqlBuilder(DBERP);
            sqlChk.Add(sql);
            sqlChk.ParamByName("pXLXHID").Value = sXLXHID;
            sqlChk.ParamByName("pXLGGID").Value = sXLGGID;
            sqlChk.ParamByName("pXLBZID").Value = sXLBZID;
            sqlChk.ParamByName("pDYDJID").Value = sDYDJID;
            sqlChk.ParamByName("pJGBID").Value = sJGBID;
            DataSet dsChk = DBERP.OpenDataSet(sqlChk);
            if (dsChk.Tables[0].Rows.Count > 0)
            {
                return dsChk.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
 
        /// <summary>
        /// 按设置要求过滤后是否包含维护人
        /// </summary>
        private bool XSWHR()
        {
            // True only when the page was opened with exactly one TJYZID (non-empty, no comma),
            // CLYLZDDH is empty and material-list mode is off; TJYZID "F1" with no SQDH gives
            // true, "F1,F2" gives false. GetSQL and InitGridView use it to decide whether WHR and
            // WHSJ come from the data.
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",") 
                && string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())  //从材料类别继承的调价因子 暂时不考虑从调价子表过滤，情况太多
                && !CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                return true;
            return false;
        }
      
        /// <summary>
        /// 调价因子加点扩充表
        /// </summary>
        private DataSet CheckTJYZJDKC(string sJGBID,string sYZID)
        {
            // Looks for at most one row showing that expanding factor sYZID would duplicate a
            // product: a record a of a rule's source model (KCQXLXHID) and an existing record b of
            // its target model (KCHXLXHID) with the same spec and standard, where b was not
            // created by an earlier expansion. A non-empty result makes ExpandByFactor_Click stop.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("   select top 1 TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,a.XLXSJGBYZZ1_XLGGID,a.XLXSJGBYZZ1_XLBZID,a.XLXSJGBYZZ1_DYDJID ");
            sql.Add("       from TJYZJDKCB ");
            sql.Add("      left join XLXSJGBYZZ1 a on a.XLXSJGBYZZ1_JGBID=:pJGBID and a.XLXSJGBYZZ1_XLXHID=TJYZJDKCB_KCQXLXHID and a.XLXSJGBYZZ1_YZID=:pYZID ");
            sql.Add("      left join XLXSJGBYZZ1 b on b.XLXSJGBYZZ1_JGBID=:pJGBID and b.XLXSJGBYZZ1_XLXHID=TJYZJDKCB_KCHXLXHID and b.XLXSJGBYZZ1_YZID=:pYZID ");
            sql.Add("      left join XLXHB on XLXHB_XLXHID=a.XLXSJGBYZZ1_XLXHID ");
            sql.Add("      left join XLGGB on XLGGB_XLGGID=REPLACE(a.XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            sql.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
            // The voltage of a must equal the rule's KCHDYDJID when that is set, otherwise the
            // voltage of b.
            sql.Add("          where TJYZJDKCB_YZID =:pYZID and a.XLXSJGBYZZ1_XLGGID=b.XLXSJGBYZZ1_XLGGID ");
            sql.Add("                  and a.XLXSJGBYZZ1_XLBZID=b.XLXSJGBYZZ1_XLBZID ");
            sql.Add("                  and a.XLXSJGBYZZ1_DYDJID=(case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else b.XLXSJGBYZZ1_DYDJID  end )");
            sql.Add("     and      (  ");
            // The rule applies when its voltage equals that of a (case 1) or is blank while a has
            // a voltage (case 2); everything else yields -999 and is excluded, so a blank rule
            // voltage does not match a blank product voltage.
            sql.Add("                  case  WHEN  TJYZJDKCB_DYDJID=isnull(a.XLXSJGBYZZ1_DYDJID,' ') then 1  ");
            sql.Add("                  when TJYZJDKCB_DYDJID= ' ' and  isnull(a.XLXSJGBYZZ1_DYDJID,' ') <> ' ' then 2    ");
            sql.Add("                  else -999 end   ");
            sql.Add("           ) <> -999 ");
            // Cross-section window: DTJM1, 0 when missing, must be at least ZXJMXX and at most
            // ZXJMSX unless ZXJMSX is 0, which means no upper limit; XX 10 and SX 0 accept both 10
            // and 240, XX 10 and SX 95 reject 120. The wire structure must match unless the rule's
            // XXJGID is blank.
            sql.Add("    and TJYZJDKCB_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or TJYZJDKCB_ZXJMSX=0)");
            sql.Add(" and ( ");
            sql.Add(" TJYZJDKCB_XXJGID=isnull(XLGGB_XXJGID,' ') or TJYZJDKCB_XXJGID=' ' ");
            sql.Add(" )");
            // Records already marked as expanded (XHKCBZ 'Y') are not counted as collisions;
            // ExpandByFactor_Click deletes them before inserting again.
            sql.Add("                  and isnull(b.XLXSJGBYZZ1_XHKCBZ,'N') = 'N'  ");

            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pYZID").Value =sYZID;

           return DBERP.OpenDataSet(sql);
        }

        /// <summary>
        /// Returns XLXSTZYZ_YZZJDKCJSFS of the factor, trimmed; "M" is returned only when no
        /// XLXSTZYZ row exists. ExpandByFactor_Click treats "M" and "D" specially and any other
        /// value, including an empty one, as a plain copy.
        /// </summary>
        public static string GetFactorExpansionMode(string sYZID)
        {
            string result = "M";
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_YZZJDKCJSFS from XLXSTZYZ where XLXSTZYZ_YZID = :pYZID ");
            sql.ParamByName("pYZID").Value = sYZID;

            DataSet ds = DBERP.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["XLXSTZYZ_YZZJDKCJSFS"].ToString().Trim();
            }
            return result;
        }
    


        /// <summary>
        /// Each AddColumn overload appends a BoundField to ContentGrid.Columns and inserts a
        /// gtGridView_Column with the same DataField at position 0 of ColumnsEx, so the extended
        /// columns end up in reverse order of addition. This one creates a text column without a
        /// hint.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, int Width, TEditType CheckBox)
        {
            System.Web.UI.WebControls.BoundField bfield = new System.Web.UI.WebControls.BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gtgvcol = new gtGridView_Column();
            gtgvcol.DataField = sDataField;
            gtgvcol.EditType = TEditType.Text;
            ContentGrid.ColumnsEx.Insert(0, gtgvcol);
        }
        /// <summary>
        /// Text column with ShowHint set; InitGridView uses it for WHR with width 72.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, int Width)
        {
            System.Web.UI.WebControls.BoundField bfield = new System.Web.UI.WebControls.BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gtgvcol = new gtGridView_Column();
            gtgvcol.DataField = sDataField;
            gtgvcol.EditType = TEditType.Text;
            gtgvcol.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, gtgvcol);
        }

        /// <summary>
        /// Right-aligned numeric column with NumberDecimalPlace decimals; InitGridView uses it for
        /// every factor column, with 5 decimals for JJ factors and 2 for the others.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, int NumberDecimalPlace,int Width)
        {
            System.Web.UI.WebControls.BoundField bfield = new System.Web.UI.WebControls.BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = Width;
            bfield.HeaderStyle.Width =Width;
            bfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gtgvcol = new gtGridView_Column();
            gtgvcol.DataField = sDataField;
            gtgvcol.EditType = TEditType.Number;
            gtgvcol.ShowHint = true;
            gtgvcol.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, gtgvcol);
        }

        /// <summary>
        /// Date and time column sized 125 for TDateTimeEditKinds.Time and 72 for any other kind;
        /// WHSJ uses the Time kind.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            System.Web.UI.WebControls.BoundField bfield = new System.Web.UI.WebControls.BoundField();
            bfield.DataField = sDataField;
            bfield.HeaderText = HeadText;
            bfield.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.Time ? 125 : 72;
            bfield.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.Time ? 125 : 72;
            ContentGrid.Columns.Add(bfield);

            gtGridView_Column gtgvcol = new gtGridView_Column();
            gtgvcol.DataField = sDataField;
            gtgvcol.EditType = TEditType.DateTime;
            gtgvcol.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, gtgvcol);
        }

        /// <summary>
        /// Master
        /// </summary>
        public MasterSingleGrid Master
        {
            // Casts the page's master to MasterSingleGrid; the cast throws if the master is of
            // another type.
            get { return (MasterSingleGrid)this.Page.Master; }
        }

        #region 控件事件处理
        /// <summary>
        /// Picks the dialog mode from the page state: material-list mode always opens Add with "Y";
        /// SQDH mode opens Edit on the factor found by GetCLFirstYZ, or Add with "Y" when the row
        /// has no record; any other mode opens the row in View mode.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            #region 双击操作

            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                OpenInfo(TPageCallAction.Add, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                String sYZID = GetCLFirstYZ();
                if (!sYZID.Equals(""))
                    OpenInfo(TPageCallAction.Edit, "N", sYZID);
                else
                    OpenInfo(TPageCallAction.Add, "Y");
            }
            else
                OpenInfo(TPageCallAction.View, "N");

            #endregion
        }
        /// <summary>
        /// 对选择的记录批量设置调价因子表格记录值
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            // Applies the entries of txtTJYZValue. With checked rows each checked row is handled
            // one by one; with none, each factor is applied to every record that passes the
            // current query conditions. All statements share one DBERP transaction: an exception
            // shows its message and rolls everything back, and the grid is reloaded either way.
            InitEntityByCondition();

            // CheckedRowIndexs is a comma-separated list of grid row indexes such as "0,3", each
            // resolved through ContentGrid.DataKeys.
            if (!ContentGrid.CheckedRowIndexs.Equals(""))
            {
                TDatabase TM = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SqlDel = new SqlBuilder(TM);
                try
                {
                    TM.BeginTrans();
                    string[] arrIndex = ContentGrid.CheckedRowIndexs.Split(',');
                    for (int s = 0; s < arrIndex.Length; s++)
                    {
                        int nRowIndex = CMISproConvert.StrToInt(arrIndex[s]);
                        string sJGBID = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim();
                        string sXLXHID = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim();
                        string sXLGGID = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim();
                        string sXLBZID = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim();
                        string sDYDJID = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_DYDJID"].ToString().Trim();
                        string sTJDH = ContentGrid.DataKeys[nRowIndex]["XLXSJGBYZZ1_TJDH"].ToString().Trim();

                        // Each entry is "YZID|value|flag"; empty entries from leading, trailing or
                        // doubled commas are skipped. The value goes through
                        // CMISproConvert.StrToFloat with 0 as fallback.
                        string[] TJYZAarr = txtTJYZValue.Value.Split(',');
                        for (int m = 0; m < TJYZAarr.Length; m++)
                        {
                            if (!TJYZAarr[m].Trim().Equals(""))
                            {
                                // In SQDH mode the row may have no record for this factor yet;
                                // this check sets bNotExists so such a record is inserted rather
                                // than replaced or incremented.
                                bool bNotExists = false;
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                                {
                                    SqlBuilder sqlChk = new SqlBuilder(TM);
                                    sqlChk.Add("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = :pXLXHID and XLXSJGBYZZ1_XLGGID = :pXLGGID");
                                    sqlChk.Add("   and XLXSJGBYZZ1_XLBZID = :pXLBZID and XLXSJGBYZZ1_DYDJID =:pDYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID = :pYZID ");
                                    sqlChk.ParamByName("pXLXHID").Value = sXLXHID;
                                    sqlChk.ParamByName("pXLGGID").Value = sXLGGID;
                                    sqlChk.ParamByName("pXLBZID").Value = sXLBZID;
                                    sqlChk.ParamByName("pDYDJID").Value = sDYDJID;
                                    sqlChk.ParamByName("pJGBID").Value = sJGBID;
                                    sqlChk.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                    if (TM.OpenDataSet(sqlChk).Tables[0].Rows.Count == 0)
                                        bNotExists = true;
                                }

                                // Material-list mode and missing records get a plain insert with
                                // the given value and no TJDH. Otherwise a flag other than "Y"
                                // replaces the record by delete plus insert, keeping the row's
                                // TJDH, and "Y" adds to the stored value: stored 3 with "F1|2|Y"
                                // becomes 5, with "F1|2|N" becomes 2.
                                if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || bNotExists)
                                {
                                    SqlDel.Clear();
                                    SqlDel.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                    SqlDel.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                    SqlDel.ParamByName("pJGBID").Value = sJGBID;
                                    SqlDel.ParamByName("pXLXHID").Value = sXLXHID;
                                    SqlDel.ParamByName("pXLGGID").Value = sXLGGID;
                                    SqlDel.ParamByName("pXLBZID").Value = sXLBZID;
                                    SqlDel.ParamByName("pDYDJID").Value = sDYDJID;
                                    SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                    SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                    SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                    SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                    SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                    TM.ExecSQL(SqlDel);
                                }
                                else if (!TJYZAarr[m].Split('|')[2].Equals("Y"))
                                {
                                    SqlDel.Clear();
                                    SqlDel.Add("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID ");
                                    SqlDel.Add("   and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID ");
                                    SqlDel.Add("   and XLXSJGBYZZ1_YZID=:pYZID");
                                    SqlDel.ParamByName("pJGBID").Value = sJGBID;
                                    SqlDel.ParamByName("pXLXHID").Value = sXLXHID;
                                    SqlDel.ParamByName("pXLGGID").Value = sXLGGID;
                                    SqlDel.ParamByName("pXLBZID").Value = sXLBZID;
                                    SqlDel.ParamByName("pDYDJID").Value = sDYDJID;
                                    SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                    TM.ExecSQL(SqlDel);

                                    SqlDel.Clear();
                                    SqlDel.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                    SqlDel.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pTJDH,:pWHR,:pWHRID,:pWHSJ)");
                                    SqlDel.ParamByName("pJGBID").Value = sJGBID;
                                    SqlDel.ParamByName("pXLXHID").Value = sXLXHID;
                                    SqlDel.ParamByName("pXLGGID").Value = sXLGGID;
                                    SqlDel.ParamByName("pXLBZID").Value = sXLBZID;
                                    SqlDel.ParamByName("pDYDJID").Value = sDYDJID;
                                    SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                    SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                    SqlDel.ParamByName("pTJDH").Value = sTJDH;
                                    SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                    SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                    SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                    TM.ExecSQL(SqlDel);
                                }
                                else
                                {
                                    SqlDel.Clear();
                                    // Increment branch: only value and maintainer fields change,
                                    // and when no record exists the update touches nothing.
                                    SqlDel.Add("update XLXSJGBYZZ1 set XLXSJGBYZZ1_YZZ=XLXSJGBYZZ1_YZZ+:pYZZ,XLXSJGBYZZ1_WHR=:pWHR,XLXSJGBYZZ1_WHRID=:pWHRID,XLXSJGBYZZ1_WHSJ=:pWHSJ");
                                    SqlDel.Add(" where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID");
                                    SqlDel.Add("   and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID ");
                                    SqlDel.Add("   and XLXSJGBYZZ1_YZID=:pYZID");
                                    SqlDel.ParamByName("pJGBID").Value = sJGBID;
                                    SqlDel.ParamByName("pXLXHID").Value = sXLXHID;
                                    SqlDel.ParamByName("pXLGGID").Value = sXLGGID;
                                    SqlDel.ParamByName("pXLBZID").Value = sXLBZID;
                                    SqlDel.ParamByName("pDYDJID").Value = sDYDJID;
                                    SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                    SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                    SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                    SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                    SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                    TM.ExecSQL(SqlDel);
                                }
                            }
                        }
                    }
                    // The single commit comes after all rows and factors, so the catch can roll
                    // back every statement of the batch together.
                    TM.CommitTrans();
                    ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    TM.RollbackTrans();
                }
            }
            else
            {
                // No checked rows: each factor entry is applied in bulk in one of three ways by
                // page mode, each starting with an insert of missing records and, outside
                // material-list mode, followed by a MERGE that sets or adds the value.
                TDatabase TM = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SqlDel = new SqlBuilder(TM);
                try
                {
                    TM.BeginTrans();
                    string[] TJYZAarr = txtTJYZValue.Value.Split(',');
                    for (int m = 0; m < TJYZAarr.Length; m++)
                    {
                        if (!TJYZAarr[m].Trim().Equals(""))
                        {
                            // SQDH mode: first inserts a zero-valued record for every XLXSBJYLZDMX
                            // detail of :pSQDH lacking a record of this factor; TJDH comes from
                            // the left-joined record, which is absent for exactly these details.
                            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                            {
                                SqlDel.Clear();
                                SqlDel.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                SqlDel.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,:pYZID, 0,XLXSJGBYZZ1_TJDH,:pWHR,:pWHRID,:pWHSJ ");
                                SqlDel.Add("  from XLXSBJYLZDMX ");
                                SqlDel.Add("  left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID ");
                                SqlDel.Add("  and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID  and XLXSJGBYZZ1_YZID= :pYZID");
                                SqlDel.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ1_YZID,' ') = ' ' ");
                                SqlDel.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                SqlDel.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                TM.ExecSQL(SqlDel);

                                // The MERGE then updates this factor's records for details that
                                // pass the query conditions; there is no WHEN NOT MATCHED clause,
                                // so nothing is inserted here. A flag other than "Y" sets the
                                // value, "Y" adds to it.
                                SqlDel.Clear();
                                SqlDel.Add(" merge into");
                                SqlDel.Add(" XLXSJGBYZZ1 tar");
                                SqlDel.Add(" using(");
                                SqlDel.Add(" select distinct XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID, isnull(XLXSJGBYZZ1_YZZ,0) as XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH");
                                SqlDel.Add(" from XLXSBJYLZDMX ");
                                SqlDel.Add(" left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID");
                                SqlDel.Add(" and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID= :pYZID ");
                                SqlDel.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJYLZDMX_XLXHID");
                                SqlDel.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJYLZDMX_DYDJID");
                                SqlDel.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSBJYLZDMX_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                                SqlDel.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXSBJYLZDMX_XLXHID = :pXLXHID ");
                                    SqlDel.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXSBJYLZDMX_DYDJID = :pDYDJID ");
                                    SqlDel.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXSJGBYZZ1_TJDH = :pTJDH ");
                                    SqlDel.ParamByName("pTJDH").Value = CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_CPYT = :pCPYT ");
                                    SqlDel.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    SqlDel.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    SqlDel.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    SqlDel.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    SqlDel.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    SqlDel.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                // These cross-section bounds read the leading number of
                                // XLGGB_DTJMZHID: without '/', the whole ID is converted to float;
                                // with '/', SUBSTRING(id, 0, charindex) keeps the characters
                                // before it, so "25/16" gives 25 and "3/4" gives 3 before the
                                // comparison with ZJMS.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("     ) ");
                                    SqlDel.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("     ) ");
                                    SqlDel.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }

                                // Category test through XLXSBJTJXHML: "空" keeps details whose
                                // model has neither an exact-voltage nor a blank-voltage entry;
                                // any other value keeps details where one of those two entries
                                // carries that CPMLID.
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        SqlDel.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' '))");
                                        SqlDel.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        SqlDel.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("     )");
                                        SqlDel.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                // The ON clause joins on the full key plus the source's factor ID,
                                // which is NULL for a detail without a record of this factor and
                                // matches nothing; the insert before this MERGE is what gives such
                                // details a record to update.
                                SqlDel.Add(" ) sor");
                                SqlDel.Add(" on  (tar.XLXSJGBYZZ1_JGBID = :pJGBID");
                                SqlDel.Add(" and tar.XLXSJGBYZZ1_XLXHID = sor.XLXSBJYLZDMX_XLXHID");
                                SqlDel.Add("  and tar.XLXSJGBYZZ1_XLGGID = sor.XLXSBJYLZDMX_XLGGID");
                                SqlDel.Add(" and tar.XLXSJGBYZZ1_XLBZID = sor.XLXSBJYLZDMX_XLBZID");
                                SqlDel.Add(" and tar.XLXSJGBYZZ1_DYDJID = sor.XLXSBJYLZDMX_DYDJID");
                                SqlDel.Add("   and tar.XLXSJGBYZZ1_YZID = sor.XLXSJGBYZZ1_YZID )");
                                SqlDel.Add("   when matched then update set  ");
                                if (!TJYZAarr[m].Split('|')[2].Equals("Y"))
                                    SqlDel.Add(" tar.XLXSJGBYZZ1_YZZ =:pYZZ,");
                                else
                                    SqlDel.Add(" tar.XLXSJGBYZZ1_YZZ =tar.XLXSJGBYZZ1_YZZ +:pYZZ,");
                                SqlDel.Add("  tar.XLXSJGBYZZ1_WHR=:pWHR,tar.XLXSJGBYZZ1_WHRID=:pWHRID,tar.XLXSJGBYZZ1_WHSJ=:pWHSJ ");

                                SqlDel.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                SqlDel.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                TM.ExecSQL(SqlDel);
                            }
                            else if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                            {
                                // Material-list mode: inserts the given value directly for every
                                // material row passing the WPID filter and the query conditions
                                // that has no record of this factor; the GROUP BY turns several
                                // material rows with the same key into one insert.
                                SqlDel.Clear();
                                SqlDel.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                SqlDel.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID , :pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                SqlDel.Add("   from XLXSCLQD ");
                                SqlDel.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                SqlDel.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                SqlDel.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSCLQD_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                                SqlDel.Add(" where not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID");
                                SqlDel.Add("                     and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                                SqlDel.Add(" and XLXSCLQD_WPID='ZZZZ'");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    SqlDel.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    SqlDel.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                // A TJDH condition adds 1<>1, so nothing is inserted in this mode
                                // while TJDH is set; the insert here writes no TJDH at all.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    SqlDel.Add(" and 1<>1 ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_CPYT = :pCPYT ");
                                    SqlDel.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    SqlDel.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    SqlDel.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    SqlDel.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    SqlDel.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    SqlDel.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    SqlDel.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("     ) ");
                                    SqlDel.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("     ) ");
                                    SqlDel.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }

                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        SqlDel.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        SqlDel.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        SqlDel.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("     )");
                                        SqlDel.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }

                                SqlDel.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID ");
                                SqlDel.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                TM.ExecSQL(SqlDel);
                            }
                            else
                            {
                                // Plain mode: every key of this JGBID that has records of other
                                // factors but none of this one first gets a zero-valued record,
                                // copying its TJDH with NULL turned into a single space. The MERGE
                                // that follows sets or adds the value on this factor's records
                                // that pass the query conditions.
                                SqlDel.Clear();

                                SqlDel.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                SqlDel.Add(" select distinct :pJGBID,a.XLXSJGBYZZ1_XLXHID, a.XLXSJGBYZZ1_XLGGID, a.XLXSJGBYZZ1_XLBZID, a.XLXSJGBYZZ1_DYDJID,:pYZID,0, isnull(a.XLXSJGBYZZ1_TJDH,' '),:pWHR,:pWHRID,:pWHSJ ");
                                SqlDel.Add(" from XLXSJGBYZZ1 a");
                                SqlDel.Add(" where a.XLXSJGBYZZ1_JGBID = :pJGBID ");
                                SqlDel.Add("   and a.XLXSJGBYZZ1_YZID<>:pYZID");
                                // The NOT EXISTS on alias b keeps keys that already hold this
                                // factor from being inserted again, and DISTINCT merges the
                                // several other-factor records of one key into one insert.
                                SqlDel.Add("   and not exists(select 1 from XLXSJGBYZZ1 b where b.XLXSJGBYZZ1_JGBID=:pJGBID and b.XLXSJGBYZZ1_XLXHID=a.XLXSJGBYZZ1_XLXHID and b.XLXSJGBYZZ1_XLGGID=a.XLXSJGBYZZ1_XLGGID ");
                                SqlDel.Add("                    and b.XLXSJGBYZZ1_XLBZID=a.XLXSJGBYZZ1_XLBZID and b.XLXSJGBYZZ1_DYDJID=a.XLXSJGBYZZ1_DYDJID and b.XLXSJGBYZZ1_YZID=:pYZID)");
                                SqlDel.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                TM.ExecSQL(SqlDel);

                                //UPDATE
                                SqlDel.Clear();
                                SqlDel.Add("merge into XLXSJGBYZZ1  target");
                                SqlDel.Add("using (");
                                SqlDel.Add("    select XLXSJGBYZZ1_XLXHID as XLXHID, XLXSJGBYZZ1_XLGGID as XLGGID, XLXSJGBYZZ1_XLBZID as XLBZID, XLXSJGBYZZ1_DYDJID as DYDJID");
                                SqlDel.Add("    from XLXSJGBYZZ1");
                                SqlDel.Add("    left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ1_XLXHID");
                                SqlDel.Add("    left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ1_DYDJID");
                                SqlDel.Add("    left join XLGGB on XLGGB_XLGGID=replace(XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')");
                                SqlDel.Add("    where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                                // These conditions only add parameter names; the values are bound
                                // further down under the same tests, so a condition added here
                                // needs its binding added there too.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXSJGBYZZ1_XLXHID = :pXLXHID ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXSJGBYZZ1_DYDJID = :pDYDJID ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXSJGBYZZ1_TJDH = :pTJDH ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXHB_CPYT = :pCPYT ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXHB_XLTXID = :pXLTXID ");
                                }
                                if (CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    SqlDel.Add("     and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLXHB_DTCLID = :pDTCLID ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLDYDJB_DYDJFL = :pDYDJFL ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    SqlDel.Add("     and XLGGB_XXJGID = :pXLJGID ");
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add("     and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("    and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("         or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("    and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    SqlDel.Add("            ) ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.ParamByName("pZJMS").Value = CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    SqlDel.Add("     and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    SqlDel.Add("    and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    SqlDel.Add("          ) ");
                                    SqlDel.Add("         or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    SqlDel.Add("    and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    SqlDel.Add("            ) ");
                                    SqlDel.Add("       ) ");
                                    SqlDel.ParamByName("pZJMZ").Value = CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }

                                // When YZZWSZ names this factor, only records whose current value
                                // is 0 are updated; with value 2, an F1 record holding 0 becomes 2
                                // and one holding 4 stays 4.
                                if (!CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Contains(TJYZAarr[m].Split('|')[0].Trim()))
                                    {
                                        //查询挑选出来被设置为0的因子
                                        SqlDel.Add("     and (XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_YZZ=0) ");
                                    }
                                }

                                // Same category test as in the SQDH branch, applied to the
                                // record's own model and voltage.
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        SqlDel.Add("     and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ1_DYDJID,' '))");
                                        SqlDel.Add("     and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        SqlDel.Add("     and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ1_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("           or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        SqlDel.Add("         )");
                                    }
                                }

                                SqlDel.Add(")  source");
                                SqlDel.Add("on (target.XLXSJGBYZZ1_XLXHID = source.XLXHID");
                                SqlDel.Add("    and target.XLXSJGBYZZ1_XLGGID = source.XLGGID");
                                SqlDel.Add("    and target.XLXSJGBYZZ1_XLBZID = source.XLBZID");
                                SqlDel.Add("    and target.XLXSJGBYZZ1_DYDJID = source.DYDJID");
                                // Target records are matched by the source key plus :pJGBID and
                                // :pYZID, so records of other factors for the same key are left
                                // untouched.
                                SqlDel.Add("    and target.XLXSJGBYZZ1_JGBID = :pJGBID");
                                SqlDel.Add("    and target.XLXSJGBYZZ1_YZID = :pYZID)");

                                SqlDel.Add("when matched then update set");
                                if (!TJYZAarr[m].Split('|')[2].Equals("Y"))
                                {
                                    SqlDel.Add("    XLXSJGBYZZ1_YZZ = :pYZZ,");
                                }
                                else
                                {
                                    SqlDel.Add("    XLXSJGBYZZ1_YZZ = XLXSJGBYZZ1_YZZ + :pYZZ,");
                                }
                                SqlDel.Add("    XLXSJGBYZZ1_WHR = :pWHR,");
                                SqlDel.Add("    XLXSJGBYZZ1_WHRID = :pWHRID,");
                                SqlDel.Add("    XLXSJGBYZZ1_WHSJ = :pWHSJ ");

                                SqlDel.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                SqlDel.ParamByName("pYZID").Value = TJYZAarr[m].Split('|')[0].Trim();
                                SqlDel.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZAarr[m].Split('|')[1], 0);
                                SqlDel.ParamByName("pWHR").Value = tSession.UserName;
                                SqlDel.ParamByName("pWHRID").Value = tSession.UserId;
                                SqlDel.ParamByName("pWHSJ").Value = DateTime.Now;
                                // Each optional parameter is bound only when its condition was
                                // added above; pCPMLID is skipped for the literal "空" because that
                                // branch references no parameter.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                    SqlDel.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                    SqlDel.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                    SqlDel.ParamByName("pTJDH").Value = CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                    SqlDel.ParamByName("pCPYT").Value = CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                    SqlDel.ParamByName("pXLTXID").Value = CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                    SqlDel.ParamByName("pDTCLID").Value = CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                    SqlDel.ParamByName("pDYDJFL").Value = CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                    SqlDel.ParamByName("pXLJGID").Value = CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals("") && !CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    SqlDel.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();

                                TM.ExecSQL(SqlDel);
                            }
                        }
                    }
                    TM.CommitTrans();
                    ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    TM.RollbackTrans();
                }
            }
            // Reloads the grid after the batch, whether it committed or was rolled back.
            moduleGV_PageIndexChanging(null, null);
        }

        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            // Reloads the grid by rebuilding the query through moduleGV_PageIndexChanging.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Opens the batch dialog CLQDYZ_PLSZList.aspx for the current JGBID. txtTJYZValue is
        /// cleared first, and the dialog gets its client ID and that of btnRefresh1, whose handler
        /// reads txtTJYZValue; GXDR is "Y" when rows are checked and "N" when the batch is to use
        /// the query conditions.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                //清空
                txtTJYZValue.Value = "";
                TPageParams tppa = new TPageParams();
                tppa.UrlPath = "CLQDYZ_PLSZList.aspx";
                tppa.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tppa.AddString("SelIndexs", ContentGrid.CheckedRowIndexs);
                tppa.AddString("TJYZValueCID", txtTJYZValue.ClientID);
                tppa.AddString("btnRefresh1CID", btnRefresh1.ClientID);
                tppa.AddString("TJYS", "1");
                tppa.AddString("YZID", PageParam.GetRTrimString("TJYZID"));
                if (!ContentGrid.CheckedRowIndexs.Equals(""))
                    tppa.AddString("GXDR", "Y");
                else
                    tppa.AddString("GXDR", "N");

                OpenDialog(tppa);
            }
        }

        /// <summary>
        /// 导入外部调价表文件
        /// </summary>
        protected void btnDRWJ_Click(object sender, EventArgs e)
        {
            // Opens the import dialog DRJGBYZZ1.aspx for the current JGBID, passing btnRefresh2's
            // client ID under the key btnRefresh1CID; nothing is written here.
            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                TPageParams tppa = new TPageParams();
                tppa.UrlPath = "DRJGBYZZ1.aspx";
                tppa.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tppa.AddString("btnRefresh1CID", btnRefresh2.ClientID);
                OpenDialog(tppa);
            }
        }

        /// <summary>
        /// 批量菜单导入
        /// </summary>
        protected void btnDRWJ_MenuItemClick(object sender, string ItemIndex)
        {
            // Only the menu item "DRCLQD" does anything, by running the material-list import;
            // other items are ignored.
            switch (ItemIndex)
            {
                case "DRCLQD":
                    btnDRCLQD_Click(null, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 导入材料清单数据
        /// </summary>
        protected void btnDRCLQD_Click(object sender, EventArgs e)
        {
            // Needs a JGBID and at least one factor, that is, a txtFirstYZID filled by an earlier
            // query.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            else if (txtFirstYZID.Value.Trim().Equals(""))
            {
                ShowMessage("没有适用的调价因子！");
                return;
            }
            // Two-request confirmation: the first click registers the question, asks it and
            // returns; the answer arrives on the next request, where "N" clears and stops and "Y"
            // clears and goes on to the inserts.
            Confirm.Register("IsQD", "将按照材料清单数据生成待设置记录，是否继续？");
            Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            try
            {
                DBERP.BeginTrans();
                SqlBuilder sql = new SqlBuilder(DBERP);

                // For every factor of txtTJYZList, inserts a zero-valued record for each material
                // row passing the WPID filter that has no record of that factor in this table, so
                // running it again adds nothing for rows already covered. The factor ID is the
                // part before '|'.
                string[] arr = txtTJYZList.Value.Split(',');
                for (int j = 0; j < arr.Length; j++)
                {
                    sql.Clear();

                    sql.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                    sql.Add(" select :pJGBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                    sql.Add("   from XLXSCLQD ");
                    sql.Add(" where not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID");
                    sql.Add("                     and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                    sql.Add(" and XLXSCLQD_WPID='ZZZZ' ");
                    sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                    sql.ParamByName("pYZID").Value = arr[j].Split('|')[0];
                    sql.ParamByName("pWHR").Value = tSession.UserName;
                    sql.ParamByName("pWHRID").Value = tSession.UserId;
                    sql.ParamByName("pWHSJ").Value = DateTime.Now;

                    DBERP.ExecSQL(sql);
                }
                DBERP.CommitTrans();
                ShowMessage("导入材料清单数据完成！");
                this.moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                DBERP.RollbackTrans();
            }
        }
        /// <summary>
        /// After the same two-request confirmation, uses DialogOperationScript to click the
        /// opener's button whose client ID came in as btnRefreshTBCID and then close this dialog;
        /// this handler itself writes nothing to the database.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            #region

            string msg = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的" + PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";
            Confirm.Register("IsQD", msg);
            Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            #region 重算表价
            DialogOperationScript dos = new DialogOperationScript(this);

            dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshTBCID"));
            dos.CloseSelf();
            dos.Execute();
            #endregion  弹出窗口重算表价
            
            #endregion
        }

        /// <summary>
        /// 价格因子同步 - 报价单调价因子模块
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            #region
            // Copies this page's records of the TJYZID factor into XLXSBJDYZZA for the quote
            // factor with MXBH 'BJD' and TJYS 'A'. With no such factor it only shows a message,
            // with exactly one it asks and copies, and with several it opens TZYZJJ_YZXZInfo.aspx
            // so one can be chosen there.
            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(DBERP);
                sql.Clear();
                // Candidate target factors are all XLXSTZYZ rows with MXBH 'BJD' and TJYS 'A',
                // regardless of JGBID; their count decides the path below.
                sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = 'A' ");

                DataSet ds = DBERP.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    ShowMessage("不存在调价因素为【A|型号&规格&电压&标准】的报价单调价因子！");
                }
                else if (ds.Tables[0].Rows.Count == 1)
                {
                    // The source factor is the TJYZID page parameter, named through GetFactorName
                    // with MXBH 'JZJ' for the confirmation text.
                    string TJYZID = PageParam.GetRTrimString("TJYZID");
                    string TJYZMC = GetFactorName(TJYZID, "JZJ");
                    string msg = "将同步【" + TJYZMC + "】价格表因子调价表数据至【" + ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】报价单因子调价表，是否确认？";
                    Confirm.Register("IsQD", msg);
                    Confirm.ShowBtnText = BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo;

                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                        try
                        {
                            // Replace semantics: all XLXSBJDYZZA records of the target JGBID and
                            // factor are deleted, then every XLXSJGBYZZ1 record of the current
                            // JGBID and TJYZID is inserted under the target IDs, keeping model,
                            // spec, voltage, standard and value.
                            DBERP.BeginTrans();
                            sql.Clear();
                            sql.Add(" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID = :pYZID ");
                            sql.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                            sql.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                            DBERP.ExecSQL(sql);

                            sql.Clear();
                            sql.Add(" insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                            sql.Add(" select :XLXSBJDYZZA_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,:XLXSBJDYZZA_YZID,XLXSJGBYZZ1_YZZ,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ from XLXSJGBYZZ1 ");
                            sql.Add(" where XLXSJGBYZZ1_JGBID = :XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_YZID = :XLXSJGBYZZ1_YZID ");
                            sql.ParamByName("XLXSBJDYZZA_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                            sql.ParamByName("XLXSBJDYZZA_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                            sql.ParamByName("XLXSJGBYZZ1_JGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                            sql.ParamByName("XLXSJGBYZZ1_YZID").Value = TJYZID;
                            sql.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                            sql.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                            sql.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
                            DBERP.ExecSQL(sql);
                            DBERP.CommitTrans();
                            // XLBJDUtils.SyncSpecHistoryAll runs after the commit, outside the
                            // transaction.
                            XLBJDUtils.SyncSpecHistoryAll(DBERP, this.tSession);
                            ShowMessage("同步成功！");
                        }
                        catch (Exception x)
                        {
                            ShowMessage(x.Message);
                            DBERP.RollbackTrans();
                        }
                    }
                }
                else if (ds.Tables[0].Rows.Count > 1)
                {
                    //跳转到调价因子选择页面
                    string TJYZID = PageParam.GetRTrimString("TJYZID");
                    string TJYZMC = GetFactorName(TJYZID, "JZJ");
                    
                    // Several candidate quote factors: the dialog receives the JGBID, the source
                    // factor ID and name, and LY "JGB".
                    TPageParams tppa = new TPageParams();
                    tppa.UrlPath = "TZYZJJ_YZXZInfo.aspx";
                    tppa.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    tppa.AddString("TJYZID", TJYZID);
                    tppa.AddString("TJYZMC", TJYZMC);
                    tppa.AddString("LY", "JGB");

                    OpenDialog(tppa);
                }
            }
            #endregion
        }
        /// <summary>
        /// 调价因子加点扩充
        /// </summary>
        protected void ExpandByFactor_Click(object sender, EventArgs e)
        {
            #region
            // Expands this factor's records along the rules in TJYZJDKCB: each matching
            // source-model record gets a copy under the rule's target model and voltage, with a
            // derived value and XHKCBZ 'Y'. A JGBID and a single TJYZID are required, and the run
            // aborts through an exception when CheckTJYZJDKC finds a collision with an existing
            // product.
            InitEntityByCondition();

            string sJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sYZID = PageParam.GetRTrimString("TJYZID");
            //检验
            if (sJGBID.Equals(""))
            {
                ShowMessage("请先查询调价表！"); return;
            }
            if (sYZID.Equals("") || sYZID.Contains(","))
            {
                ShowMessage("请从线缆销售报价价格表调价因子模块打开！"); return;
            }

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            DBERP.BeginTrans();
            try
            {
                DataSet ds = CheckTJYZJDKC(sJGBID, sYZID);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sqcx = ds.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim();
                    string sqcxb = ds.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim();
                    string sXLGGID = ds.Tables[0].Rows[0]["XLXSJGBYZZ1_XLGGID"].ToString().Trim();
                    string sXLBZID = ds.Tables[0].Rows[0]["XLXSJGBYZZ1_XLBZID"].ToString().Trim();
                    string sDYDJID = ds.Tables[0].Rows[0]["XLXSJGBYZZ1_DYDJID"].ToString().Trim();
                    // The exception carries the colliding source and target models, spec, standard
                    // and voltage; the catch rolls back and shows it.
                    throw new Exception(string.Format("若依{0}扩充{1}，将会产生重复产品，比如：{1}、{2}、{3}、{4}，操作终止！", sqcx,sqcxb, sXLGGID, sXLBZID, sDYDJID));
                }

                // Earlier expansion results of this factor are deleted first, so a rerun replaces
                // them and the source query below reads only records that were not themselves
                // expanded.
                sql.Clear();
                sql.Add(" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_XHKCBZ='Y' and XLXSJGBYZZ1_YZID=:pYZID ");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pYZID").Value = sYZID;
                DBERP.ExecSQL(sql);
                //得到因子值计算方式计算方式M 乘 D手动除，这两种需要考虑扩充过来的产品和源产品的电压等级冲突，出现倍增
                string sjsfs = GetFactorExpansionMode(sYZID);

                // sjsfs picks the value formula, with the rule's JDZ applying when its voltage
                // equals the record's or is blank while the record's is set, else 0. "M" gives
                // JDZ*YZZ, so 10 with JDZ 1.2 gives 12; "D" gives RoundFix(YZZ/JDZ, 2), i.e.
                // RoundFix(8.333…, 2), and 0 when JDZ is 0; any other mode copies YZZ.
                sql.Clear();
                sql.Add(" insert into XLXSJGBYZZ1  ");
                sql.Add("   ( ");
                sql.Add("       XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_XHKCBZ,  ");
                sql.Add("       XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,  ");
                sql.Add("       XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ  ");
                sql.Add("    )  ");
                sql.Add(" select :pJGBID,:pYZID,YZZ,TJDH,'Y',  ");
                sql.Add("        XLXHID,XLGGID,XLBZID,DYDJID,");
                sql.Add("        :pWHR,:pWHRID,:pWHSJ ");
                sql.Add(" from");
                sql.Add(" (");
                sql.Add("  select distinct TJDH,");
                sql.Add("         TJYZJDKCB_KCHXLXHID as XLXHID,XLGGID,XLBZID,");
                // The target voltage is the rule's KCHDYDJID when set, otherwise the source
                // record's voltage.
                sql.Add("         (case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else JGBDYDJID end ) as DYDJID,");

                if (sjsfs.Equals("M"))
                {
                    sql.Add(@"          (  
                                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                  else 0 end   
                           )*YZZ ");
                }
                else if (sjsfs.Equals("D"))
                {
                    sql.Add(@"       case when (  
                                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                  else 0 end   
                           ) = 0 then 0 else RoundFix(YZZ/ (  
                                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                  when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                  else 0 end   
                           ),2) end ");
                }
                else
                {
                    sql.Add("           1*YZZ ");
                }
                sql.Add("           as YZZ ");
                sql.Add(" from");
                sql.Add("    (");
                // jgbmx holds the factor's current records with NULL voltage, wire structure and
                // cross-section turned into ' ', ' ' and 0, so the rule tests below can compare
                // them.
                sql.Add("     select distinct XLXSJGBYZZ1_XLXHID as JGBXLXHID,XLXSJGBYZZ1_XLGGID as XLGGID,XLXSJGBYZZ1_XLBZID as XLBZID,");
                sql.Add("            isnull(XLXSJGBYZZ1_DYDJID,' ') as JGBDYDJID,isnull(XLGGB_XXJGID,' ') as XXJGID, isnull(XLDTJMZHB_DTJM1,0) as ZXJM,");
                sql.Add("            XLXSJGBYZZ1_TJDH as TJDH,XLXSJGBYZZ1_YZZ as YZZ ");
                sql.Add("       from XLXSJGBYZZ1");
                sql.Add("       left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ1_XLXHID ");
                sql.Add("      left join XLGGB on  XLGGB_XLGGID=REPLACE(XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                sql.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
                sql.Add("      where XLXSJGBYZZ1_JGBID=:pJGBID and  XLXSJGBYZZ1_YZID=:pYZID ");
                sql.Add("     ) jgbmx");
                // The LEFT JOIN behaves as an inner join: a record without a rule has a NULL rule
                // voltage, the CASE yields -999 and the record is dropped, so only source models
                // with a rule are expanded. The voltage, cross-section and wire-structure tests
                // are the same as in CheckTJYZJDKC.
                sql.Add(" left join TJYZJDKCB on TJYZJDKCB_YZID =:pYZID and TJYZJDKCB_KCQXLXHID=JGBXLXHID");
                sql.Add(" where 1=1");
                sql.Add("     and      (  ");
                sql.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then 1  ");
                sql.Add("                  when TJYZJDKCB_DYDJID= ' ' and  JGBDYDJID<> ' ' then 2    ");
                sql.Add("                  else -999 end   ");
                sql.Add("           ) <> -999 ");
                sql.Add("   and TJYZJDKCB_ZXJMXX<= ZXJM and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=ZXJM) or TJYZJDKCB_ZXJMSX=0)");
                sql.Add("   and (TJYZJDKCB_XXJGID=XXJGID or TJYZJDKCB_XXJGID=' ')");
                sql.Add(" ) DZB");
                sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=DYDJID");
                sql.Add(" where 1=1");
                sql.ParamByName("pYZID").Value = sYZID;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHSJ").Value =DateTime.Now;
                sql.ParamByName("pJGBID").Value = sJGBID;
                DBERP.ExecSQL(sql);

                // Commit, then reload; any failure, including the collision exception, rolls back
                // the delete and the insert together.
                DBERP.CommitTrans();
                ShowMessage("按调价因子加点扩充表扩充成功！");
                this.moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception x)
            {
                DBERP.RollbackTrans();
                ShowMessage("按调价因子加点扩充表扩充出现异常：" + x.Message);
            }
            #endregion
        }
        #endregion 控件事件处理



    }
}
