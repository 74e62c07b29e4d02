/*
 * Code-behind for a grid page that lists XLXSBJDYZZ7 rows pivoted so that each grid row is one
 * XLXHID, DYDJID, XXJGID, ZXJMSX and ZXJMXX combination, with one TZYZ_ column of summed YZZ
 * values per factor ID. On the first request Page_Load copies page parameters into the query
 * entity and calls InitPage. It then runs Master_OnStandardQuery, which assigns the SQL from
 * GetSQL and binds the grid. GetSQL first calls InitGridView, which reads the factor definitions,
 * adds one grid column per factor and fills dsTJYS1, AdjustItemListField and txtFirstYZID; GetSQL
 * and every later handler read those, so that call order must hold. The YCLQDCXWSZ and CLYLZDDH
 * query fields switch both the row source of the query and the write path in btnRefresh1_Click
 * between plain XLXSBJDYZZ7 rows, XLXSCLQD pairs and XLXSBJYLZDMX pairs. The delete, bulk delete
 * and sync handlers address rows through the grid's data keys or the same query filters, and
 * requery through the paging handler afterwards.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.AOGateway.Proxy;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Derives from SingleGridBase and hands it the grid, the entity and the query entity in
    /// Page_Load; each override below replaces entity.EntityTable.QuerySelSql with a fresh GetSQL
    /// result before the base logic or the bind runs.
    /// </summary>
    public class TZYZBJ7List : SingleGridBase
    {
        protected Table Table1;
        /// <summary>
        /// Its ClientID is sent to the batch-setting dialog in btnPLSZ_Click, next to the ClientID
        /// of AdjustItemValuesField, the field that btnRefresh1_Click reads.
        /// </summary>
        protected gtButton btnRefresh1;
        /// <summary>
        /// Its ClientID is handed to OpenDialogClickBtn by every import item of
        /// btnPLSZ_MenuItemClick.
        /// </summary>
        protected gtButton btnRefresh2;
        /// <summary>
        /// Enabled and disabled together with the standard New/Copy/Edit/Delete/View buttons in
        /// InitControl.
        /// </summary>
        protected gtToolButton GtToolButton1;
        protected gtToolButton BatchSetButton;
        /// <summary>
        /// Shown or hidden on each query by setBtnVisibled; its click is handled by btnTBSJ_Click.
        /// </summary>
        protected gtToolButton SyncPriceButton;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the first factor ID found by InitGridView. GetSQL uses it as the YZID of
        /// placeholder rows, so they fall into the first factor column, and it is passed on as
        /// FirstYZID to the Info and New pages.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated list of "ID|name(unit)" entries that InitGridView rebuilds on every
        /// call. Its being empty is what the import items and the bulk delete test to tell that no
        /// query has built the factor columns yet.
        /// </summary>
        protected HiddenField AdjustItemListField;
        /// <summary>
        /// Cleared in btnPLSZ_Click and filled by the batch dialog. btnRefresh1_Click splits it on
        /// commas and each entry on '|' into factor ID, value and an accumulate flag, where "Y"
        /// means add to the stored value.
        /// </summary>
        protected HiddenField AdjustItemValuesField;

        /// <summary>
        /// Its EntityTable.QuerySelSql and Param collection are written by GetSQL before every
        /// bind, and Param also receives the delete parameters in BeforeDelete.
        /// </summary>
        private PriceFactorByCoreStructureEntity entity = new PriceFactorByCoreStructureEntity();

        /// <summary>
        /// 当前编辑数据模型实体对象
        /// </summary>
        private PriceAdjustQueryFields queryentity = new PriceAdjustQueryFields();
        /// <summary>
        /// 调价因子数据集
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// 主控
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                // Casts Page.Master on each access, so running this page under a master of another
                // type raises InvalidCastException on first use.
                return (MasterSingleGrid)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These base settings are assigned on every request, before InitPage; sURLTarget and
            // sQueryURLTarget name the card and query pages, and PageHeight/PageWidth size their
            // dialogs.
            base.UMID = 100860031;
            this.UMName = "按型号电压芯线结构主芯截面范围调报价";
            base.CurMaster = this.Master;
            base.ModuleGV = this.grdContentGrid;
            base.CurEntity = entity;
            base.CurQueryEntity = queryentity;
            this.sURLTarget = "TZYZBJ7Info.aspx";
            this.sQueryURLTarget = "TZYZBJ7Query.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Handlers read keys by name, not by position. minYZID is the smallest factor ID
            // inside a grouped row and is sent to the Info page as the row's YZID.
            base.DataKeyNames = new string[] { "XLXSBJDYZZ7_JGBID", "minYZID", "XLXSBJDYZZ7_XLXHID", "XLXSBJDYZZ7_DYDJID", "XLXSBJDYZZ7_XXJGID", "XLXSBJDYZZ7_ZXJMSX", "XLXSBJDYZZ7_ZXJMXX" };

            // The JGBID column is hidden from view, but its value stays reachable through DataKeys
            // and SelectedDataKey.
            this.grdContentGrid.FindColumnByFieldName("XLXSBJDYZZ7_JGBID").Visible = false;

            //初始化查询条件默认值
            if (!Page.IsPostBack)
            {
                // An explicit JGBID parameter wins. Otherwise GetDefaultJGBID supplies the first
                // XLXSJGB_JGBID matching its fixed filters, or "" when none exists, in which case
                // GetSQL returns no rows.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    base.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    base.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // When the parameter is absent the field gets the text "False". InitControl, the
                // double-click handler and btnRefresh1_Click compare against "True" exactly, so
                // only that spelling turns the mode on everywhere.
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals(""))
                    base.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = PageParam.GetRTrimString("YCLQDCXWSZ");
                else
                    base.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";

                // Presence is tested here, not emptiness, so a blank XLXHID parameter still
                // overwrites the field. setBtnVisibled also hides the sync button whenever this
                // key is present.
                if (PageParam.ContainsKey("XLXHID"))
                    base.CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");

                if (PageParam.ContainsKey("DYDJID"))
                    base.CurQueryEntity.FieldByName("DYDJID").Value = PageParam.GetRTrimString("DYDJID");


                //初始化“从销售清单带出的因子值”设置条件
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                    base.CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();

                // A non-blank XLXHID narrows GetSQL, the bulk delete and the batch updates through
                // the :pXLXHID condition.
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    base.CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }

            // Runs after all base configuration and, on the first request, after the query
            // defaults above have been written into CurQueryEntity.
            base.InitPage();

            //初始化查询条件默认值
            if (!Page.IsPostBack)
            {
                // A passed JGBID triggers an immediate query. Otherwise the query runs only when
                // IsDefaultExecute is set, and until then New and Copy only raise an alert.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if (base.IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        // Even without a query the sync button state is decided, using the JGBID
                        // default chosen above.
                        setBtnVisibled(base.CurQueryEntity.FieldByName("JGBID").Value.Trim());

                        this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        /// <summary>
        /// 标准查询
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // InitEntityByCondition runs before GetSQL, which calls it again and also rebuilds the
            // factor columns. The SQL therefore has to be assigned before the base query and the
            // explicit bind.
            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            // The base handler runs with the new QuerySelSql already in place; the grid is then
            // bound explicitly with the session.
            base.Master_OnStandardQuery(sender, e);

            //显示数据
            entity.GridDataBind(grdContentGrid, this.tSession);

            // An empty JGBID makes GetSQL return no rows, so New and Copy get an alert script
            // instead of opening the card form.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                // With a JGBID, New and Copy open the card form client-side and return false,
                // which stops the button's own postback.
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            //按钮显示设置
            setBtnVisibled(base.CurQueryEntity.FieldByName("JGBID").Value.Trim());

            // InitControl runs after the OnClientClick scripts are set, so in read-only mode New
            // and Copy are disabled even though they carry an OpenCardForm script.
            InitControl();

            //初始化新增和复制的报价单参数
            TPageParams tParams = new TPageParams();
            // SetNewFormParam receives the queried JGBID, the factor list and the first factor ID
            // that InitGridView wrote during GetSQL. The New/Copy form therefore starts from the
            // same factor columns the grid shows.
            tParams.AddString("XLXSBJDYZZ7_JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tParams.AddString("TJYZList", this.AdjustItemListField.Value.Trim());
            tParams.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            // XLXHID is forwarded only when the page was opened with a non-blank value.
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                tParams.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());

            base.SetNewFormParam(tParams);
        }

        /// <summary>
        /// 删除的事前检测方法
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The delete covers every factor row of the selected combination whose YZID is in the
            // list derived from AdjustItemListField, not just the row's minYZID.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(AdjustItemListField.Value.Trim());

            // DYDJID and XXJGID are compared against isnull(param,' '), and blank key values are
            // sent as a single space, so rows stored with a space in those columns still match.
            entity.EntityTable.DeleteSql = @" delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID "
                                         + @" and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID and XLXSBJDYZZ7_DYDJID=isnull(:XLXSBJDYZZ7_DYDJID,' ') "
                                         + @" and XLXSBJDYZZ7_XXJGID=isnull(:XLXSBJDYZZ7_XXJGID,' ') and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX and "
                                         + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", sYZIDList);

            // Every parameter comes from SelectedDataKey, so a row must be selected before the
            // delete reaches this point.
            entity.Param.Add("XLXSBJDYZZ7_JGBID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ7_XLXHID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_XLXHID"].ToString().Trim());
            // An empty DYDJID key becomes " " so it matches the space-filled placeholder rows;
            // XXJGID gets the same treatment below.
            entity.Param.Add("XLXSBJDYZZ7_DYDJID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_DYDJID"].ToString().Trim().Equals("")?" ":this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ7_XXJGID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_XXJGID"].ToString().Trim().Equals("") ? " " : this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_XXJGID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ7_ZXJMSX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ7_ZXJMXX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim());
            // The base delete runs only after DeleteSql and all six parameters are set on the
            // entity.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除后
        /// </summary>
        protected override Boolean Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // Stops when the base after-delete handling returns false. Otherwise it rebuilds the
            // SQL, rebinds, and clears the selection so no index points at a removed row.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, this.tSession);

            this.grdContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// 数据绑定列表后
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows have keys; header, footer and pager rows go straight to the base
            // handler.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // LinkPageParam is filled with this row's key values before the base handler runs,
                // so the link built for the row carries its full composite key.
                LinkPageParam.AddString("XLXSBJDYZZ7_JGBID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ7_XLXHID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ7_DYDJID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ7_XXJGID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ7_ZXJMSX", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ7_ZXJMXX", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim());

                // minYZID is sent under the XLXSBJDYZZ7_YZID name, which is the same mapping
                // OpenInfo uses.
                LinkPageParam.AddString("XLXSBJDYZZ7_YZID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());

                // The factor list and first factor ID travel with every row link, so the linked
                // page can build the same factor columns.
                LinkPageParam.AddString("TJYZList", this.AdjustItemListField.Value.Trim());
                LinkPageParam.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 明细表翻页
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging rebuilds the SQL and the factor columns before the base handler.
            // btnRefresh1_Click, btnRefreshDRJGBMX_Click and btnSCSC_Click call this method with
            // null arguments to requery after a write.
            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            // The selection is cleared so the selected index does not carry over to a row on the
            // new page.
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 根据销售清单带出的因子设置标志隐藏或显示相关按钮
        /// </summary>
        private void InitControl()
        {
            // Read-only mode applies when YCLQDCXWSZ is "True" or a CLYLZDDH is set. With a
            // CLYLZDDH, New stays usable, while Copy, Edit, Delete, View and GtToolButton1 are
            // disabled in both cases.
            if (base.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value=="True"||!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                // The menu rights are switched off only on the first request, whereas the Enabled
                // flags below are set on every call.
                if (!Page.IsPostBack)
                {
                    //如果是因子带出时禁用新增按钮
                    if (string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                        Master.RightNewBtn = false;
                    // The brace-less if above guards only the New right; this line and the three
                    // after it run whenever the outer condition holds.
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                //如果是因子带出时禁用新增、修改、查看、复制、删除按钮
                if (string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                    this.Master.StandardNewButton.Enabled = false;
                // The brace-less if above guards only New's Enabled flag; the remaining buttons
                // are disabled unconditionally in this mode.
                this.Master.StandardCopyButton.Enabled = false;
                this.Master.StandardEditButton.Enabled = false;
                this.Master.StandardDeleteButton.Enabled = false;
                this.Master.StandardViewButton.Enabled = false;
                this.GtToolButton1.Enabled = false;
            }
            else
            {
                // Outside read-only mode all five standard buttons and GtToolButton1 are enabled
                // explicitly on every call.
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
                this.Master.StandardViewButton.Enabled = true;
                this.GtToolButton1.Enabled = true;
            }
        }

        /// <summary>
        /// 检查模块是否开放且当前报价员是否有相关权限
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            // StrToInt converts the module number. The result is true only when DSActiveModule
            // reports the module active and the current user's right for it has Open set.
            int lUMID = CMISproConvert.StrToInt(sUMID);
            UserRight pUserRight = OpRightUtils.GetUserRight(tSession.UserId, lUMID);
            if (DSActiveModule.IsActiveModule(lUMID) && pUserRight.Open)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 设置按钮显隐
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            //指定了单个调价因子、不是从销售清单带出、有同步模块权限并且不是从型号调价表进入的时候才有同步报价单数据按钮
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",") 
                && base.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("")
                && CheckModule("100860047")
                && !PageParam.ContainsKey("XLXHID"))
                SyncPriceButton.Visible = true;
            else
                SyncPriceButton.Visible = false;
        }

        /// <summary>
        /// 获取报价单列表SQL
        /// </summary>
        private string GetSQL()
        {
            // InitEntityByCondition and then InitGridView must run first: InitGridView refills
            // dsTJYS1, AdjustItemListField and txtFirstYZID, and everything below reads them.
            base.InitEntityByCondition();
            InitGridView();

            // The ID list is derived from the factor list that InitGridView has just rebuilt; it
            // is empty when no factor rows were found.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(this.AdjustItemListField.Value.Trim());

            StringBuilder sbSQL = new StringBuilder();
            // The outer select exposes each key twice, as a short alias and under the XLXSBJDYZZ7_
            // name that DataKeyNames expects. JGBID is not grouped, so it is returned as the
            // :pJGBID parameter value.
            sbSQL.AppendLine(" select :pJGBID as XLXSBJDYZZ7_JGBID, XLXSBJDYZZ7_XLXHID as XLXHID,XLXSBJDYZZ7_DYDJID as DYDJID,  ");
            sbSQL.AppendLine(" XLXSBJDYZZ7_XXJGID as XXJGID,XLXSBJDYZZ7_ZXJMSX as ZXJMSX, XLXSBJDYZZ7_ZXJMXX as ZXJMXX, ");
            sbSQL.AppendLine(" XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, ");
            sbSQL.AppendLine(" XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX ");
            // CPMLMC reads "CPMLID|name" when a category was resolved and a single space
            // otherwise.
            sbSQL.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            sbSQL.AppendLine(" ,minYZID");

            #region 调价因子值列表查询
            // Adds one outer column per factor row in dsTJYS1, named TZYZ_ plus the trimmed YZID,
            // which is the same name AddColumn binds to in InitGridView.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sbSQL.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            #endregion

            sbSQL.AppendLine(" from ");
            sbSQL.AppendLine(" ( ");
            // The inner query groups the source rows by the five key columns and the two category
            // joins, and keeps the smallest factor ID of each group as minYZID.
            sbSQL.AppendLine(" select  XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX,min(XLXSBJDYZZ7_YZID) as minYZID ");
            // The category prefers the XLXSBJTJXHML row matching both XLXHID and DYDJID (AA) and
            // falls back to the row whose DYDJID is a single space (BB).
            sbSQL.AppendLine(" ,case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");

            #region 调价因子值列表查询
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivot: for each factor, the sum takes YZZ from that factor's rows and 0 from the
                // others. Example: rows (F1, 1.5) and (F2, 3) in one group give TZYZ_F1 = 1.5 and
                // TZYZ_F2 = 3, and a factor with no row shows 0.
                sbSQL.AppendLine(string.Format(",sum(CASE XLXSBJDYZZ7_YZID WHEN '{0}' THEN XLXSBJDYZZ7_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            #endregion

            // In YCLQDCXWSZ mode the source is XLXSCLQD rather than stored factor rows. Each
            // distinct XLXHID/DYDJID pair becomes a placeholder with blank XXJGID, zero
            // ZXJMSX/ZXJMXX, the first factor ID and YZZ 0.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // Each entry has the form "ID|name(unit)"; only the part before the first '|' is
                // bound as a parameter below.
                string[] sTJYZList = AdjustItemListField.Value.Split(',');
                sbSQL.AppendLine(" from (");
                sbSQL.AppendLine(string.Format(" select distinct :pJGBID as XLXSBJDYZZ7_JGBID,XLXSCLQD_XLXHID as XLXSBJDYZZ7_XLXHID,' ' as XLXSBJDYZZ7_XXJGID,0 as XLXSBJDYZZ7_ZXJMSX,0 as XLXSBJDYZZ7_ZXJMXX,XLXSCLQD_DYDJID as XLXSBJDYZZ7_DYDJID,'{0}' as XLXSBJDYZZ7_YZID,0 as XLXSBJDYZZ7_YZZ", txtFirstYZID.Value.Trim().Replace("'", "''")));
                //将未匹配上因子的主截面和主芯数根据默认因子带出
                sbSQL.AppendLine("   from XLXSCLQD ");
                sbSQL.AppendLine("   where 1=1 ");
                // For each listed factor, two NOT EXISTS guards drop pairs that already have that
                // factor in this JGBID, either for the exact DYDJID or for a blank DYDJID.
                // Example: list F1,F2 creates pTJYZID0 and pTJYZID1 and four guards, so only pairs
                // with neither factor remain.
                for (int i = 0; i < sTJYZList.Length; i++)
                {
                    string sTJYZParam = "pTJYZID" + i.ToString();
                    sbSQL.AppendLine(" and not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_XLXHID=XLXSCLQD_XLXHID ");
                    sbSQL.AppendLine(string.Format(" and XLXSBJDYZZ7_YZID=:{0} ", sTJYZParam));
                    sbSQL.AppendLine("                     and XLXSBJDYZZ7_DYDJID=XLXSCLQD_DYDJID)");
                    sbSQL.AppendLine(" and not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_XLXHID=XLXSCLQD_XLXHID ");
                    sbSQL.AppendLine(string.Format(" and XLXSBJDYZZ7_YZID=:{0} ", sTJYZParam));
                    sbSQL.AppendLine("                     and XLXSBJDYZZ7_DYDJID=' ')");
                    entity.Param.Add(sTJYZParam, sTJYZList[i].Split('|')[0]);
                }
                // The derived table is closed as YZZ7, so the shared joins, filters and grouping
                // below apply unchanged to the placeholder rows.
                sbSQL.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZ7");
            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))//如果传进的销售清单单号不为空则以销售清单上的芯线结构为标准
            {
                // With a CLYLZDDH, the source unions two sets. The first is stored factor rows
                // whose XLXHID and DYDJID appear in XLXSBJYLZDMX for that SQDH; the second is
                // placeholders for detail pairs that have no factor row yet.
                sbSQL.AppendLine(" from ( ");
                sbSQL.AppendLine("  select :pJGBID as XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ ");
                sbSQL.AppendLine("         from XLXSBJDYZZ7");
                sbSQL.AppendLine("         where  XLXSBJDYZZ7_JGBID = :pJGBID ");
                sbSQL.AppendLine("         and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ7_XLXHID ");
                // A null or blank DYDJID on the factor row matches any detail DYDJID, because the
                // case expression then falls back to the detail row's own value.
                sbSQL.AppendLine("         and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZ7_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZ7_DYDJID end) ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", sYZIDList));
                }
                sbSQL.AppendLine("  union ");
                sbSQL.AppendLine("  select :pJGBID as XLXSBJDYZZ7_JGBID,XLXSBJYLZDMX_XLXHID as XLXSBJDYZZ7_XLXHID,XLXSBJYLZDMX_DYDJID as XLXSBJDYZZ7_DYDJID, ");
                sbSQL.AppendLine("  ' ' as XLXSBJDYZZ7_XXJGID,0 as XLXSBJDYZZ7_ZXJMSX,0 as XLXSBJDYZZ7_ZXJMXX, ");
                // Placeholder rows take txtFirstYZID as YZID so they fall into the first factor
                // column; their YZZ comes from the unmatched left join and is therefore null.
                sbSQL.AppendLine(string.Format(" case when isnull(XLXSBJDYZZ7_YZID,' ') = ' ' then  '{0}' else  XLXSBJDYZZ7_YZID end as XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ", txtFirstYZID.Value.Trim().Replace("'", "''")));
                sbSQL.AppendLine("         from XLXSBJYLZDMX ");
                sbSQL.AppendLine("         left join XLXSBJDYZZ7 on  XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ7_XLXHID and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZ7_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZ7_DYDJID end ");
                sbSQL.AppendLine("         and XLXSBJDYZZ7_JGBID = :pJGBID  ");
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", sYZIDList));
                }
                // isnull(YZID,' ') = ' ' keeps only detail rows for which the left join found no
                // factor row for this JGBID and factor list.
                sbSQL.AppendLine("          where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZ7_YZID,' ') = ' '");
                sbSQL.AppendLine("         ) YZZ7 ");

                // pSQDH is needed only by this branch's two subqueries.
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());

            }
            else
                sbSQL.AppendLine(" from XLXSBJDYZZ7 YZZ7");

            // Both category joins run against YZZ7 whichever source was chosen above. BB matches
            // the blank-DYDJID category row, which is the fallback used in the CPMLID case
            // expression.
            sbSQL.AppendLine(" left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZ7.XLXSBJDYZZ7_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZ7.XLXSBJDYZZ7_DYDJID, ' ')  ");
            sbSQL.AppendLine(" left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZ7.XLXSBJDYZZ7_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");
            //如果调价表为空，则不查询出任何记录
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                // With no JGBID the statement stays valid SQL but returns no rows.
                sbSQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                sbSQL.AppendLine(" where YZZ7.XLXSBJDYZZ7_JGBID = :pJGBID ");
            }
            string sYZID = "";
            // Each optional filter appends its condition and its parameter together;
            // btnRefresh1_Click and btnSCSC_Click repeat these filters for their writes and
            // deletes.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                sYZID = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", sYZID);
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                // XLJGID is matched as a substring of XXJGID through like '%value%'.
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_XXJGID like :pXLJGID ");
                entity.Param.Add("pXLJGID", "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%");
            }

            // An empty factor list adds no YZID condition.
            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ7.XLXSBJDYZZ7_YZID", sYZIDList));
            }

            // A bound of "0" or blank is ignored, so 0 itself cannot serve as a bound.
            // ZXJMSDY/ZXJMSXY bound ZXJMXX; for example 10 and 50 keep rows with 10 <= ZXJMXX <=
            // 50.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_ZXJMXX >= :pZXJMSDY ");//芯线数大于
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_ZXJMXX <= :pZXJMSXY ");//芯线数小于
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }

            // ZXJMZDY/ZXJMZXY bound ZXJMSX in the same way as the ZXJMXX pair above, with the same
            // 0-or-blank skip.
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_ZXJMSX >= :pZXJMZDY ");//芯线数大于
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sbSQL.AppendLine(" and YZZ7.XLXSBJDYZZ7_ZXJMSX <= :pZXJMZXY ");//芯线数小于
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }

            // The grouping must list every non-aggregated inner column, including both category
            // IDs used by the CPMLID case expression.
            sbSQL.AppendLine(" group by YZZ7.XLXSBJDYZZ7_XLXHID, YZZ7.XLXSBJDYZZ7_DYDJID, YZZ7.XLXSBJDYZZ7_XXJGID,YZZ7.XLXSBJDYZZ7_ZXJMXX, YZZ7.XLXSBJDYZZ7_ZXJMSX ,AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");
            sbSQL.AppendLine(" ) a ");
            // The category name is joined after grouping, so it does not split groups.
            sbSQL.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID");
            sbSQL.AppendLine(" where 1=1 ");

            // The literal "空" selects rows with no resolved category; any other non-empty value
            // must equal the resolved CPMLID exactly.
            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sbSQL.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    sbSQL.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }

            // Rows are ordered by the outer key columns, XLXHID first.
            sbSQL.AppendLine(" order by XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMXX, XLXSBJDYZZ7_ZXJMSX  ");


            // pJGBID is added last but is referenced throughout, including the outer select; every
            // parameter added in this call goes into entity.Param.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return sbSQL.ToString();
        }

        /// <summary>
        /// 初始化GRIDVIEW
        /// </summary>
        private void InitGridView()
        {
            // Reads the factor definitions for the current JGBID from DBERP with fixed MXBH and
            // TJYS values, optionally narrowed by the TJYZID page parameter.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tsql.Add("  from XLXSTZYZ");
            tsql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='7' ");
            tsql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                tsql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            // Ordering by YZID first fixes the column order and decides which factor becomes
            // txtFirstYZID.
            tsql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            tsql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(tsql);
            // dsTJYS1 is replaced on each call; the pivot loops in GetSQL read its first column as
            // the factor ID.
            dsTJYS1 = ds;
            // The list is reset before the loop so repeated calls within a request do not append
            // to it.
            this.AdjustItemListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The first row sets txtFirstYZID. When no rows come back, the field keeps its
                // previous value while AdjustItemListField ends empty.
                if (i == 0)
                    this.txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sDW = "";
                int iWidth = 2;
                // Unit and decimals by JJFS: "JJ" gives (元) and 2 decimals, "MX" or "DX" give (X)
                // and 4, and any other value gives (%) and 2.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    sDW = "(元)";
                    iWidth = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    sDW = "(X)";
                    iWidth = 4;
                }
                else
                {
                    sDW = "(%)";
                    iWidth = 2;
                }

                // The header drops "(X)" but keeps (元) or (%). The four-argument overload sets the
                // decimals and a width of 80, so factor F1 named A with JJFS MX gets header "A"
                // and 4 decimals.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDW.Replace("(X)", ""), iWidth, 80);
                // The list entry keeps the full unit suffix, e.g. "F1|A(X),"; the trailing comma
                // is removed after the loop.
                this.AdjustItemListField.Value = this.AdjustItemListField.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDW + ",";
            }

            // The final list reads like "F1|A(X),F2|B(%)", or "" when no factor was found.
            this.AdjustItemListField.Value = this.AdjustItemListField.Value.TrimEnd(',');
        }

        /// <summary>
        /// 获取默认的价格表
        /// </summary>
        private string GetDefaultJGBID()
        {
            // Returns the first XLXSJGB_JGBID in sort order with the fixed MXBH and TJYS filters,
            // or "" when no such row exists.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='7' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            else
                return "";
        }

        /// <summary>
        /// 弹出新增界面，可从销售清单进入查询新增界面也可从报价单列表弹出新增界面
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ)
        {
            // Both overloads send the selected row's keys, the factor list, the first factor ID
            // and the mode flag; this one uses the row's minYZID as YZID. DataKeys[SelectedIndex]
            // requires a selected row, and an index of -1 throws.
            TPageParams tPageParams = new TPageParams();
            tPageParams.UrlPath = "TZYZBJ7Info.aspx";
            tPageParams.AddString("XLXSBJDYZZ7_JGBID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_JGBID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_XLXHID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_XLXHID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_DYDJID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_DYDJID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_XXJGID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_XXJGID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_ZXJMSX", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_ZXJMXX", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_YZID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tPageParams.AddString("TJYZList", this.AdjustItemListField.Value.Trim());
            tPageParams.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            // The flag is "Y" when the Info page is opened to add and "N" when it is opened to
            // view.
            tPageParams.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            tPageParams.CallAction = tpCallAction;

            OpenDialog(tPageParams);
        }

        /// <summary>
        /// 弹出新增界面，可从销售清单进入查询新增界面也可从报价单列表弹出新增界面(线缆型号的第一个层级战略必填项在当前报价单中的调价值)
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ, string sYZID)
        {
            // Same parameters as the other overload, except that YZID is the caller-supplied sYZID
            // instead of the row's minYZID.
            TPageParams tPageParams = new TPageParams();
            tPageParams.UrlPath = "TZYZBJ7Info.aspx";
            tPageParams.AddString("XLXSBJDYZZ7_JGBID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_JGBID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_XLXHID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_XLXHID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_DYDJID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_DYDJID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_XXJGID", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_XXJGID"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_ZXJMSX", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_ZXJMXX", this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim());
            tPageParams.AddString("XLXSBJDYZZ7_YZID", sYZID);
            tPageParams.AddString("TJYZList", this.AdjustItemListField.Value.Trim());
            tPageParams.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            tPageParams.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            tPageParams.CallAction = tpCallAction;

            OpenDialog(tPageParams);
        }


        /// <summary>
        /// 从销售清单报价带出来的报价单中查询第一个战略必填项调价值
        /// </summary>
        private string GetCLFirstYZ()
        {
            // Looks up a stored factor row for the selected row's XLXHID, DYDJID and JGBID whose
            // YZID is in the current factor list. There is no order by, so with several matches
            // the first row returned wins, and "" means none.
            string sJGBID = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_JGBID"].ToString().Trim();
            string sXLXHID = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_XLXHID"].ToString().Trim();
            string sDYDJID = this.grdContentGrid.DataKeys[this.grdContentGrid.SelectedIndex]["XLXSBJDYZZ7_DYDJID"].ToString().Trim();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(AdjustItemListField.Value.Trim());
            //查询第一个调价因子值的查询条件
            string sSQL = "select XLXSBJDYZZ7_YZID from XLXSBJDYZZ7 where XLXSBJDYZZ7_XLXHID = :pXLXHID " +
                          " and XLXSBJDYZZ7_DYDJID =:pDYDJID " +
                          " and XLXSBJDYZZ7_JGBID = :pJGBID and " +
                          CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", sYZIDList);
            
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add(sSQL);
            tsql.ParamByName("pXLXHID").Value = sXLXHID;
            tsql.ParamByName("pDYDJID").Value = sDYDJID;
            tsql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            else
                return "";
        }

        #region 动态增加列

        /// <summary>
        /// 动态增加列-隐藏
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Every overload adds a BoundField for display and inserts a gtGridView_Column at
            // position 0 of ColumnsEx, so ColumnsEx ends in reverse call order. This overload
            // marks the field hidden.
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column CardField1 = new gtGridView_Column();
            CardField1.DataField = sDataField;
            CardField1.EditType = TEditType.Hide;
            grdContentGrid.ColumnsEx.Insert(0, CardField1);
        }

        /// <summary>
        /// 动态增加列-百分比
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column CardField1 = new gtGridView_Column();
            CardField1.DataField = sDataField;
            // Number editing with hints but no decimal setting; the width is applied to both item
            // and header.
            CardField1.EditType = TEditType.Number;
            CardField1.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, CardField1);
        }

        /// <summary>
        /// 动态增加列-数值
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            // Right-aligned numeric column with the given decimals; InitGridView uses this
            // overload for every factor column.
            bf.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column CardField1 = new gtGridView_Column();
            CardField1.DataField = sDataField;
            CardField1.EditType = TEditType.Number;
            CardField1.ShowHint = true;
            CardField1.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, CardField1);
        }

        /// <summary>
        /// 动态增加列-报价日期
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            // A Date kind gets width 125 and any other kind 72, for both the item and the header.
            bf.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.Date ? 125 : 72);
            bf.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.Date ? 125 : 72);
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column CardField1 = new gtGridView_Column();
            CardField1.DataField = sDataField;
            CardField1.EditType = TEditType.DateTime;
            CardField1.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, CardField1);
        }

        #endregion

        /// <summary>
        /// 双击单元格记录可修改查看
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // YCLQDCXWSZ "True" opens Add with "Y". With a CLYLZDDH it opens View on a factor row
            // found by GetCLFirstYZ, or Add when none exists. Otherwise it opens View with the
            // row's minYZID.
            base.InitEntityByCondition();
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                OpenInfo(TPageCallAction.Add, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                // An empty result means the combination has no stored factor row yet, so the add
                // form is opened instead.
                string sYZID = GetCLFirstYZ();
                if (!sYZID.Equals(""))
                    OpenInfo(TPageCallAction.View, "N", sYZID);
                else
                    OpenInfo(TPageCallAction.Add, "Y");
            }
            else
                OpenInfo(TPageCallAction.View, "N");
        }

        /// <summary>
        /// 调价因子值设置
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            // Applies the values posted in AdjustItemValuesField. With checked rows it works on
            // their keys row by row; otherwise it applies to every combination matched by the
            // query filters.
            base.InitEntityByCondition();

            // CheckedRowIndexs is a comma-separated list of grid row indexes; each is converted
            // with StrToInt and used to index DataKeys.
            if (!this.grdContentGrid.CheckedRowIndexs.Equals(""))//先进行批量处理
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(db);
                try
                {
                    // One transaction covers all rows and factors, and any exception rolls back
                    // the whole batch and shows its message.
                    db.BeginTrans();

                    String[] sCheckList = this.grdContentGrid.CheckedRowIndexs.Split(',');

                    for (int j = 0; j < sCheckList.Length; j++)
                    {
                        String sJGBID = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_JGBID"].ToString().Trim();
                        String sXLXHID = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_XLXHID"].ToString().Trim();
                        String sDYDJID = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_DYDJID"].ToString().Trim();
                        String sXXJGID = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_XXJGID"].ToString().Trim();
                        String sZXJMSX = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                        String sZXJMXX = this.grdContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckList[j])]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim();

                        // The same posted list is split for every checked row, and each row
                        // receives all listed factors.
                        String[] sTJYZValueArray = AdjustItemValuesField.Value.Split(',');

                        for (int i = 0; i < sTJYZValueArray.Length; i++)
                        {
                            // Blank entries are skipped, such as the empty string left by a
                            // trailing comma.
                            if (!sTJYZValueArray[i].Trim().Equals(""))
                            {
                                Boolean bIsExists = false;
                                // In CLYLZDDH mode, bIsExists becomes true when ExistsRecord finds
                                // no row for this pair, JGBID and factor, and true leads to an
                                // insert rather than an update.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))//如果传进的销售清单单号不为空则以销售清单上的芯线结构为标准
                                {
                                    string sYZSQL = string.Format("select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_XLXHID = '{0}' "
                                                                + " and XLXSBJDYZZ7_DYDJID ='{1}' "
                                                                + " and XLXSBJDYZZ7_JGBID = '{2}' and XLXSBJDYZZ7_YZID = '{3}' ", sXLXHID.Replace("'", "''"), sDYDJID.Replace("'", "''"), sJGBID.Replace("'", "''"), sTJYZValueArray[i].Split('|')[0].Trim().Replace("'", "''"));
                                    if (!CMISproDataBase.ExistsRecord("DBERP", sYZSQL))
                                        bIsExists = true;
                                }


                                //当报价因子带出为是时新增数据
                                if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || bIsExists)
                                {
                                    // Insert path: taken in YCLQDCXWSZ mode, or in CLYLZDDH mode
                                    // for a missing row. It writes the row's six keys, the factor
                                    // ID, the value, the user and the time.
                                    tSql.Clear();
                                    tSql.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                    tSql.Add(" values(:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                    tSql.ParamByName("pJGBID").Value = sJGBID;
                                    tSql.ParamByName("pXLXHID").Value = sXLXHID;
                                    tSql.ParamByName("pDYDJID").Value = sDYDJID;
                                    tSql.ParamByName("pXXJGID").Value = sXXJGID;
                                    tSql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                    tSql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                    tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                    // The value is the second '|' part, parsed by StrToFloat with
                                    // 0 as the default.
                                    tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                    tSql.ParamByName("pWHR").Value = tSession.UserName;
                                    tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                    tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    db.ExecSQL(tSql);
                                }
                                else
                                {
                                    //判断是否开启了累加
                                    if (!sTJYZValueArray[i].Split('|')[2].Equals("Y"))
                                    {
                                        //如果没有开启明细累加
                                        //把原来的数据先删掉
                                        tSql.Clear();
                                        // Replace mode (third part not "Y") deletes the exact row
                                        // for the six keys and the factor, then inserts the new
                                        // value, so the row exists afterwards even if nothing was
                                        // deleted.
                                        tSql.Add("delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                                        tSql.Add("   and XLXSBJDYZZ7_XXJGID=:pXXJGID and XLXSBJDYZZ7_ZXJMSX=:pZXJMSX and XLXSBJDYZZ7_ZXJMXX=:pZXJMXX  ");
                                        tSql.Add("   and XLXSBJDYZZ7_YZID=:pYZID");
                                        tSql.ParamByName("pJGBID").Value = sJGBID;
                                        tSql.ParamByName("pXLXHID").Value = sXLXHID;
                                        tSql.ParamByName("pDYDJID").Value = sDYDJID;
                                        tSql.ParamByName("pXXJGID").Value = sXXJGID;
                                        tSql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        tSql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                        db.ExecSQL(tSql);

                                        //把新的数据插入进去
                                        tSql.Clear();
                                        tSql.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                        tSql.Add(" values(:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                        tSql.ParamByName("pJGBID").Value = sJGBID;
                                        tSql.ParamByName("pXLXHID").Value = sXLXHID;
                                        tSql.ParamByName("pDYDJID").Value = sDYDJID;
                                        tSql.ParamByName("pXXJGID").Value = sXXJGID;
                                        tSql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        tSql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                        tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                        tSql.ParamByName("pWHR").Value = tSession.UserName;
                                        tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                        tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(tSql);
                                    }
                                    else//否则更新进去                                     
                                    {
                                        tSql.Clear();
                                        // Accumulate mode adds the value to the stored YZZ, e.g.
                                        // 2.5 plus 1 gives 3.5. When no row matches, nothing is
                                        // written.
                                        tSql.Add("update XLXSBJDYZZ7 set XLXSBJDYZZ7_YZZ=XLXSBJDYZZ7_YZZ+:pYZZ,XLXSBJDYZZ7_WHR=:pWHR,XLXSBJDYZZ7_WHRID=:pWHRID,XLXSBJDYZZ7_WHSJ=:pWHSJ");
                                        tSql.Add(" where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                                        tSql.Add("   and XLXSBJDYZZ7_XXJGID=:pXXJGID and XLXSBJDYZZ7_ZXJMSX=:pZXJMSX and XLXSBJDYZZ7_ZXJMXX=:pZXJMXX  ");
                                        tSql.Add("   and XLXSBJDYZZ7_YZID=:pYZID");
                                        tSql.ParamByName("pJGBID").Value = sJGBID;
                                        tSql.ParamByName("pXLXHID").Value = sXLXHID;
                                        tSql.ParamByName("pDYDJID").Value = sDYDJID;
                                        tSql.ParamByName("pXXJGID").Value = sXXJGID;
                                        tSql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        tSql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                        tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                        tSql.ParamByName("pWHR").Value = tSession.UserName;
                                        tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                        tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(tSql);
                                    }
                                }
                            }
                        }
                    }


                    // Commits only after every checked row and every factor succeeded.
                    db.CommitTrans();
                    ShowMessage("设置完成！");

                }
                catch (Exception ex)
                {
                    // The message is shown before the rollback, and the requery at the end of the
                    // method still runs.
                    ShowMessage(ex.Message);
                    db.RollbackTrans();
                }
            }
            else
            {
                // The no-checked-rows branch uses its own transaction and the same commit and
                // rollback handling as above.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    // Each entry is "ID|value|flag"; the branches below read parts 0, 1 and 2.
                    String[] sTJYZValueArray = AdjustItemValuesField.Value.Split(',');

                    for (int i = 0; i < sTJYZValueArray.Length; i++)
                    {
                        if (!sTJYZValueArray[i].Trim().Equals(""))
                        {
                            //当传进的销售清单单号不为空则以销售清单上的芯线结构为标准
                            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                            {
                                // CLYLZDDH branch, step one: for each XLXSBJYLZDMX pair of this
                                // SQDH that lacks this factor, a placeholder row is inserted with
                                // blank XXJGID, zero range values and YZZ 0.
                                tSql.Clear();
                                tSql.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                tSql.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_DYDJID,' ' as XXJGID ,0 as ZXJMSX ,0  as ZXJMXX,:pYZID, 0,:pWHR,:pWHRID,:pWHSJ ");
                                tSql.Add("  from XLXSBJYLZDMX ");
                                tSql.Add("  left join XLXSBJDYZZ7 on XLXSBJDYZZ7_XLXHID = XLXSBJYLZDMX_XLXHID ");
                                // Here DYDJID is matched exactly, so a detail pair whose factor
                                // row has a blank DYDJID still gets its own placeholder.
                                tSql.Add("   and XLXSBJDYZZ7_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSBJDYZZ7_JGBID = :pJGBID  and XLXSBJDYZZ7_YZID= :pYZID");
                                tSql.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJDYZZ7_YZID,' ') = ' ' ");

                                tSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                tSql.ParamByName("pWHR").Value = tSession.UserName;
                                tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                tSql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(tSql);

                                tSql.Clear();
                                // Step two: the merge sets YZZ on every stored row of this factor
                                // whose pair is in the SQDH detail, narrowed by the query filters.
                                // The rows from step one are included, so replace overwrites their
                                // 0 and accumulate adds to it.
                                tSql.Add(" merge into");
                                tSql.Add(" XLXSBJDYZZ7 tar");
                                tSql.Add(" using(");
                                tSql.Add(" select distinct  XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ");
                                tSql.Add(" from XLXSBJDYZZ7 ");
                                tSql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJDYZZ7_XLXHID");
                                tSql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJDYZZ7_DYDJID");
                                tSql.Add(" where XLXSBJDYZZ7_JGBID = :pJGBID ");
                                tSql.Add(" and exists(");
                                tSql.Add(" select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ7_XLXHID");
                                tSql.Add(" and XLXSBJYLZDMX_DYDJID = XLXSBJDYZZ7_DYDJID)");
                                tSql.Add("and XLXSBJDYZZ7_YZID=:pYZID");
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_XLXHID = :pXLXHID ");
                                    tSql.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_DYDJID = :pDYDJID ");
                                    tSql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_XXJGID like :pXLJGID ");
                                    tSql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                }

                                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX >= :pZXJMSDY ");
                                    tSql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX <= :pZXJMSXY ");
                                    tSql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX >= :pZXJMZDY ");
                                    tSql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX <= :pZXJMZXY ");
                                    tSql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' '))");
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        tSql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("     )");
                                        tSql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }

                                tSql.Add(" ) sor ");

                                // Target and source are matched on all six key columns plus the
                                // factor; the merge only updates and never inserts.
                                tSql.Add(" on  (tar.XLXSBJDYZZ7_JGBID = :pJGBID");
                                tSql.Add(" and tar.XLXSBJDYZZ7_XLXHID = sor.XLXSBJDYZZ7_XLXHID");
                                tSql.Add(" and tar.XLXSBJDYZZ7_DYDJID = sor.XLXSBJDYZZ7_DYDJID");
                                tSql.Add(" and tar.XLXSBJDYZZ7_XXJGID = sor.XLXSBJDYZZ7_XXJGID");
                                tSql.Add(" and tar.XLXSBJDYZZ7_ZXJMSX = sor.XLXSBJDYZZ7_ZXJMSX");
                                tSql.Add(" and tar.XLXSBJDYZZ7_ZXJMXX = sor.XLXSBJDYZZ7_ZXJMXX");
                                tSql.Add("   and tar.XLXSBJDYZZ7_YZID = sor.XLXSBJDYZZ7_YZID )");

                                tSql.Add("   when matched then update set  ");

                                // Without "Y" the value replaces YZZ; with "Y" it is added, e.g. 0
                                // plus 4 gives 4 for a new placeholder.
                                if (!sTJYZValueArray[i].Split('|')[2].Equals("Y"))
                                    tSql.Add(" tar.XLXSBJDYZZ7_YZZ =:pYZZ,");
                                else
                                    tSql.Add(" tar.XLXSBJDYZZ7_YZZ =tar.XLXSBJDYZZ7_YZZ +:pYZZ,");
                                tSql.Add(" tar.XLXSBJDYZZ7_WHR=:pWHR,tar.XLXSBJDYZZ7_WHRID=:pWHRID,tar.XLXSBJDYZZ7_WHSJ=:pWHSJ ");


                                tSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                tSql.ParamByName("pWHR").Value = tSession.UserName;
                                tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                tSql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(tSql);
                            }
                            //当报价因子带出为是时新增数据
                            else if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value=="True")
                            {
                                // YCLQDCXWSZ branch: inserts one row per XLXSCLQD XLXHID/DYDJID
                                // pair that has neither an exact-DYDJID nor a blank-DYDJID row for
                                // this factor, writing the posted value directly.
                                tSql.Clear();
                                tSql.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                tSql.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_DYDJID ,' ' as XXJGID ,0 as ZXJMSX ,0  as ZXJMXX, :pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                tSql.Add("   from XLXSCLQD ");
                                tSql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                tSql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                tSql.Add(" where not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID=:pYZID and XLXSBJDYZZ7_XLXHID=XLXSCLQD_XLXHID ");
                                tSql.Add("                     and  XLXSBJDYZZ7_DYDJID=XLXSCLQD_DYDJID)");
                                tSql.Add(" and not exists(select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID=:pYZID and XLXSBJDYZZ7_XLXHID=XLXSCLQD_XLXHID ");
                                tSql.Add("                     and  XLXSBJDYZZ7_DYDJID=' ')");
                                tSql.Add(" and XLXSCLQD_WPID='ZZZZ'");

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    tSql.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    tSql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    // The inserted rows have XXJGID ' ' and zero range values, so
                                    // these filters test those constants; for example, a ZXJMSDY
                                    // of 10 makes 0 >= 10 false and inserts nothing.
                                    tSql.Add(" and ' ' like :pXLJGID ");
                                    tSql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and convert(float,0) >= :pZXJMSDY ");
                                    tSql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and convert(float,0) <= :pZXJMSXY ");
                                    tSql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and convert(float,0) >= :pZXJMZDY ");
                                    tSql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and convert(float,0) <= :pZXJMZXY ");
                                    tSql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                }

                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        tSql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("     )");
                                        tSql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }

                                // Grouping by the pair yields a single insert per XLXHID/DYDJID
                                // even when XLXSCLQD holds several rows for it.
                                tSql.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_DYDJID ");
                                tSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                tSql.ParamByName("pWHR").Value = tSession.UserName;
                                tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(tSql);
                            }
                            else//否则补齐缺失的因子记录后更新数据
                            {
                                // Default branch, step one: every combination in this JGBID that
                                // has some other factor but not this one gets a row for this
                                // factor with YZZ 0, so the update below can reach it.
                                tSql.Clear();
                                tSql.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                tSql.Add(" select distinct :pJGBID,a.XLXSBJDYZZ7_XLXHID, a.XLXSBJDYZZ7_DYDJID, a.XLXSBJDYZZ7_XXJGID, a.XLXSBJDYZZ7_ZXJMSX,a.XLXSBJDYZZ7_ZXJMXX,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                                tSql.Add(" from XLXSBJDYZZ7 a");
                                tSql.Add(" where a.XLXSBJDYZZ7_JGBID = :pJGBID ");
                                // Existing rows of the same factor are excluded as sources; the
                                // NOT EXISTS below also stops duplicates for combinations that
                                // already have it.
                                tSql.Add("   and a.XLXSBJDYZZ7_YZID<>:pYZID");
                                tSql.Add("   and not exists(select 1 from XLXSBJDYZZ7 b where b.XLXSBJDYZZ7_JGBID=:pJGBID and b.XLXSBJDYZZ7_XLXHID=a.XLXSBJDYZZ7_XLXHID and b.XLXSBJDYZZ7_DYDJID=a.XLXSBJDYZZ7_DYDJID ");
                                tSql.Add("                    and b.XLXSBJDYZZ7_XXJGID=a.XLXSBJDYZZ7_XXJGID and b.XLXSBJDYZZ7_ZXJMSX=a.XLXSBJDYZZ7_ZXJMSX  and b.XLXSBJDYZZ7_ZXJMXX=a.XLXSBJDYZZ7_ZXJMXX and b.XLXSBJDYZZ7_YZID=:pYZID)");

                                tSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                tSql.ParamByName("pWHR").Value = tSession.UserName;
                                tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;

                                db.ExecSQL(tSql);

                                // Step two: the update joins XLXSBJDYZZ7 to a derived list of this
                                // factor's combinations, filtered like GetSQL. Replace sets YZZ,
                                // and accumulate adds to it, e.g. placeholder 0 plus 4 gives 4.
                                tSql.Clear();
                                tSql.Add("update XLXSBJDYZZ7 set ");
                                if (!sTJYZValueArray[i].Split('|')[2].Equals("Y"))
                                    tSql.Add(" XLXSBJDYZZ7_YZZ=:pYZZ,");
                                else
                                    tSql.Add(" XLXSBJDYZZ7_YZZ=XLXSBJDYZZ7_YZZ+:pYZZ,");
                                tSql.Add(" XLXSBJDYZZ7_WHR=:pWHR,XLXSBJDYZZ7_WHRID=:pWHRID,XLXSBJDYZZ7_WHSJ=:pWHSJ");
                                tSql.Add(" from");
                                tSql.Add(" (select  XLXSBJDYZZ7_XLXHID as XLXHID, XLXSBJDYZZ7_DYDJID as DYDJID, XLXSBJDYZZ7_XXJGID as XXJGID, XLXSBJDYZZ7_ZXJMSX as ZXJMSX, XLXSBJDYZZ7_ZXJMXX as ZXJMXX");
                                tSql.Add("    from XLXSBJDYZZ7");
                                tSql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJDYZZ7_XLXHID");
                                tSql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJDYZZ7_DYDJID");
                                tSql.Add(" where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_XLXHID = :pXLXHID ");
                                    tSql.ParamByName("pXLXHID").Value = CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_DYDJID = :pDYDJID ");
                                    tSql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_XXJGID like :pXLJGID ");
                                    tSql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                }

                                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX >= :pZXJMSDY ");
                                    tSql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX <= :pZXJMSXY ");
                                    tSql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX >= :pZXJMZDY ");
                                    tSql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                }

                                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                {
                                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX <= :pZXJMZXY ");
                                    tSql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                }


                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' '))");
                                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        tSql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        tSql.Add("     )");
                                        tSql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }

                                // The derived list is aliased a; the outer where ties each updated
                                // row to it on all five key columns.
                                tSql.Add(" ) a");
                                tSql.Add(" where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                                tSql.Add("   and XLXSBJDYZZ7_XLXHID=a.XLXHID and  XLXSBJDYZZ7_DYDJID=a.DYDJID and XLXSBJDYZZ7_XXJGID=a.XXJGID and XLXSBJDYZZ7_ZXJMSX=a.ZXJMSX and XLXSBJDYZZ7_ZXJMXX=a.ZXJMXX ");

                                tSql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                tSql.ParamByName("pYZID").Value = sTJYZValueArray[i].Split('|')[0].Trim();
                                tSql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(sTJYZValueArray[i].Split('|')[1], 0);
                                tSql.ParamByName("pWHR").Value = tSession.UserName;
                                tSql.ParamByName("pWHRID").Value = tSession.UserId;
                                tSql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(tSql);
                            }
                        }
                    }

                    db.CommitTrans();
                    ShowMessage("设置完成！");

                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    db.RollbackTrans();
                }
            }

            // Requeries after either branch, whether the transaction committed or rolled back.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 在系统右键导入Excel文件回调方法
        /// </summary>
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            // Only refreshes, by rebuilding the SQL and factor columns through the paging handler.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 批量设置
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            // A JGBID is required because the batch dialog is scoped to it.
            base.InitEntityByCondition();

            if (base.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                base.ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            // The hidden field is cleared so that btnRefresh1_Click sees only the values written
            // by this dialog.
            AdjustItemValuesField.Value = "";

            TPageParams tPageParams = new TPageParams();
            tPageParams.UrlPath = "TZYZBJA_PLSZList.aspx";
            tPageParams.AddString("JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            // The checked row indexes go to the dialog; btnRefresh1_Click later reads the same
            // CheckedRowIndexs to choose between its two branches.
            tPageParams.AddString("SelIndexs", this.grdContentGrid.CheckedRowIndexs);
            tPageParams.AddString("TJYZValueCID", this.AdjustItemValuesField.ClientID);
            tPageParams.AddString("btnRefresh1CID", this.btnRefresh1.ClientID);
            // TJYS "7" and the TJYZID page parameter tell the shared dialog which factor set to
            // offer.
            tPageParams.AddString("TJYS", "7");
            tPageParams.AddString("YZID", PageParam.GetRTrimString("TJYZID"));

            OpenDialog(tPageParams);
        }

        /// <summary>
        /// 批量设置右键菜单
        /// </summary>
        protected void btnPLSZ_MenuItemClick(object sender, string ItemIndex)
        {
            // Every item opens an import dialog wired to btnRefresh2. Each first checks
            // AdjustItemListField, which stays empty until a query has built the factor columns.
            switch (ItemIndex)
            {
                case "DRWJ"://导入Excel文件
                    base.InitEntityByCondition();
                    if (AdjustItemListField.Value.Trim().Equals(""))
                    {
                        base.ShowMessage("请先查询调价表！");
                        return;
                    }

                    TPageParams tPageParams = new TPageParams();
                    tPageParams.UrlPath = "TZYZJJ7_DRInfo.aspx";
                    tPageParams.AddString("JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    // DRWJ, LMDR and LMFW open the same page and differ only in the DRFS value
                    // passed.
                    tPageParams.AddString("DRFS", "DRWJ");

                    OpenDialogClickBtn(tPageParams, this.btnRefresh2.ClientID);
                    break;

                case "LMDR"://从列表导入
                    base.InitEntityByCondition();
                    if (AdjustItemListField.Value.Trim().Equals(""))
                    {
                        base.ShowMessage("请先查询调价表！");
                        return;
                    }
                    TPageParams tPageParams1 = new TPageParams();
                    tPageParams1.UrlPath = "TZYZJJ7_DRInfo.aspx";
                    tPageParams1.AddString("JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    tPageParams1.AddString("DRFS", "LMDR");

                    OpenDialogClickBtn(tPageParams1, this.btnRefresh2.ClientID);
                    break;

                case "LMFW"://从列表复制明细范围
                    base.InitEntityByCondition();
                    if (AdjustItemListField.Value.Trim().Equals(""))
                    {
                        base.ShowMessage("请先查询调价表！");
                        return;
                    }
                    TPageParams tPageParams2 = new TPageParams();
                    tPageParams2.UrlPath = "TZYZJJ7_DRInfo.aspx";
                    tPageParams2.AddString("JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    tPageParams2.AddString("DRFS", "LMFW");

                    OpenDialogClickBtn(tPageParams2, this.btnRefresh2.ClientID);

                    break;

                case "XHDYDR"://从型号电压元素页面导入
                    // This item checks the factor list before InitEntityByCondition, unlike the
                    // others, and opens a different page with TJYZList and the Add action.
                    if (AdjustItemListField.Value.Trim().Equals(""))
                    {
                        base.ShowMessage("请先查询调价表！");
                        return;
                    }
                    base.InitEntityByCondition();
                    TPageParams tPageParams3 = new TPageParams();
                    tPageParams3.UrlPath = "TZYZBJ7_PLSZInfo.aspx";
                    tPageParams3.AddString("XLXSBJDYZZ7_JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    tPageParams3.AddString("TJYZList", AdjustItemListField.Value.Trim());
                    tPageParams3.CallAction = TPageCallAction.Add;

                    OpenDialogClickBtn(tPageParams3, this.btnRefresh2.ClientID);
                    break;

                // Unknown item keys are ignored.
                default:
                    break;
            }
        }


        /// <summary>
        /// 删除查询结果按钮
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            // Runs across postbacks: the first click registers the question and asks. On the
            // answering postback, "N" clears; any other non-empty answer proceeds, and
            // Confirm.Clear is called only for "Y".
            string sConfirmMsg = "将删除所有当前查询结果记录，是否继续？";
            Confirm.Register("IsQD", sConfirmMsg);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            //询问
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            //不删
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // The factor list must exist; it also limits the delete to the factor IDs shown as
                // columns.
                if(AdjustItemListField.Value.Trim().Equals(""))
                {
                    base.ShowMessage("请先查询调价表！");
                    return;
                }

                base.InitEntityByCondition();

                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSql = new SqlBuilder(db);
                tSql.Clear();
                // Deletes every stored row matching the query filters: JGBID, XLXHID, DYDJID,
                // XXJGID substring, the factor list, the range bounds, the SQDH detail and the
                // category.
                tSql.Add("delete from XLXSBJDYZZ7");
                tSql.Add(" where 1=1 and  XLXSBJDYZZ7_JGBID = :pJGBID  ");
                tSql.ParamByName("pJGBID").Value = base.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    tSql.Add(" and XLXSBJDYZZ7_XLXHID = :pXLXHID ");
                    tSql.ParamByName("pXLXHID").Value = base.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                }
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                {
                    tSql.Add(" and XLXSBJDYZZ7_DYDJID = :pDYDJID ");
                    tSql.ParamByName("pDYDJID").Value = base.CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                }
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                {
                    tSql.Add(" and XLXSBJDYZZ7_XXJGID like :pXLJGID ");
                    tSql.ParamByName("pXLJGID").Value = "%" + base.CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                }

                string sYZIDList = TZYZBJAInfo.GetYZIDList(AdjustItemListField.Value.Trim());
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    tSql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", sYZIDList));
                }

                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                {
                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX  >= :pZXJMSDY ");
                    tSql.ParamByName("pZXJMSDY").Value = base.CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                }

                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                {
                    tSql.Add(" and XLXSBJDYZZ7_ZXJMXX  <= :pZXJMSXY ");
                    tSql.ParamByName("pZXJMSXY").Value = base.CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                }

                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                {
                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX  >= :pZXJMZDY ");
                    tSql.ParamByName("pZXJMZDY").Value = base.CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                }

                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                {
                    tSql.Add(" and XLXSBJDYZZ7_ZXJMSX  <= :pZXJMZXY ");
                    tSql.ParamByName("pZXJMZXY").Value = base.CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                }

                // The SQDH condition uses the same blank-DYDJID fallback as GetSQL, so rows stored
                // with a blank DYDJID are deleted for every detail DYDJID.
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                {
                    tSql.Add(" and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSBJDYZZ7_XLXHID "
                        + " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSBJDYZZ7_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSBJDYZZ7_DYDJID end) ");
                    tSql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                }
                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                {
                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                    {
                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' '))");
                        tSql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                    }
                    else
                    {
                        // For a specific category, the blank-DYDJID category counts only when no
                        // exact-DYDJID category row exists, matching the AA-then-BB preference in
                        // GetSQL.
                        tSql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                        tSql.Add("       or (not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJDYZZ7_DYDJID,' '))");
                        tSql.Add("           and exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJDYZZ7_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID))");
                        tSql.Add("     )");
                        tSql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                    }
                }

                // Runs as a single statement without an explicit transaction or a completion
                // message; the grid is requeried right after.
                db.ExecSQL(tSql);
                moduleGV_PageIndexChanging(null, null);
            }
        }

        /// <summary>
        /// 同步报价单数据至价格表因子设置表
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            // A JGBID is required because it is the source JGBID whose rows are copied.
            base.InitEntityByCondition();
            if (base.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                base.ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Clear();
            // Looks up XLXSTZYZ rows with MXBH 'JZJ' and TJYS '4', with no JGBID filter. No rows
            // shows a message, one row syncs after a confirm, and several rows open a selection
            // dialog.
            tsql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '4' ");
            DataSet ds = db.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count == 0)
            {
                base.ShowMessage("不存在调价因素为【4|型号&电压等级&芯线结构&主芯截面范围】的价格表调价因子！");
                return;
            }
            else if (ds.Tables[0].Rows.Count == 1)
            {
                // The source factor comes from the TJYZID page parameter, and its name is looked
                // up through CLQDYZList.GetFactorName with "BJD".
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = CLQDYZList.GetFactorName(sTJYZID, "BJD");
                string sConfirmMsg = "将同步【" + sTJYZMC + "】报价单因子调价表数据至【" + ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】" + "价格表因子调价表，是否确认？";
                Confirm.Register("IsQD", sConfirmMsg);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                //询问
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    // The first click only asks; the sync itself runs on the postback that carries
                    // the answer.
                    Confirm.Ask("IsQD");
                }
                //不同步
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    // Only an explicit "Y" runs the sync, unlike the bulk delete, where any answer
                    // other than "N" proceeds.
                    Confirm.Clear();
                    try
                    {
                        db.BeginTrans();
                        tsql.Clear();
                        // Full replace: all XLXSJGBYZZ4 rows for the target JGBID and factor are
                        // deleted, then every XLXSBJDYZZ7 row of the current JGBID and TJYZID is
                        // copied in with the target JGBID and factor, keeping the five keys and
                        // YZZ.
                        tsql.Add(" delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID = :pYZID  ");
                        tsql.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        tsql.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();

                        db.ExecSQL(tsql);

                        tsql.Clear();
                        tsql.Add(" insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                        tsql.Add(" select :XLXSJGBYZZ4_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,:XLXSJGBYZZ4_YZID,XLXSBJDYZZ7_YZZ,:XLXSJGBYZZ4_WHR,:XLXSJGBYZZ4_WHRID,:XLXSJGBYZZ4_WHSJ from XLXSBJDYZZ7 ");
                        tsql.Add(" where XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID and XLXSBJDYZZ7_YZID = :XLXSBJDYZZ7_YZID ");

                        tsql.ParamByName("XLXSJGBYZZ4_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        tsql.ParamByName("XLXSJGBYZZ4_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        tsql.ParamByName("XLXSBJDYZZ7_JGBID").Value = base.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        tsql.ParamByName("XLXSBJDYZZ7_YZID").Value = sTJYZID;
                        tsql.ParamByName("XLXSJGBYZZ4_WHR").Value = tSession.UserName;
                        tsql.ParamByName("XLXSJGBYZZ4_WHRID").Value = tSession.UserId;
                        tsql.ParamByName("XLXSJGBYZZ4_WHSJ").Value = System.DateTime.Now;

                        db.ExecSQL(tsql);

                        // The delete and the insert commit together; on any exception both are
                        // rolled back and the message is shown.
                        db.CommitTrans();
                        base.ShowMessage("同步成功！");
                    }
                    catch (Exception ex)
                    {
                        base.ShowMessage(ex.Message);
                        db.RollbackTrans();
                    }
                }
            }
            else if (ds.Tables[0].Rows.Count > 1)
            {
                // With several target factors the choice is left to TZYZBJ_YZXZInfo.aspx, which
                // receives the JGBID, the source factor ID and name, and LY "BJD".
                string sTJYZID = PageParam.GetRTrimString("TJYZID");
                string sTJYZMC = CLQDYZList.GetFactorName(sTJYZID, "BJD");

                TPageParams tPageParams = new TPageParams();
                tPageParams.UrlPath = "TZYZBJ_YZXZInfo.aspx";
                tPageParams.AddString("JGBID", base.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tPageParams.AddString("TJYZID", sTJYZID);
                tPageParams.AddString("TJYZMC", sTJYZMC);
                tPageParams.AddString("LY", "BJD");
                OpenDialog(tPageParams);
            }
        }
    }
}
