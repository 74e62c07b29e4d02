/*
 * Lists XLXSJGBYZZ4 rows for one JGBID as a grid in which each factor configured in XLXSTZYZ
 * becomes its own TZYZ_<YZID> column, and lets the user edit, delete, import and batch-set those
 * values. Page_Load copies the incoming page parameters into CurQueryEntity and then runs
 * Master_OnStandardQuery. That calls GetSQL, which first calls InitGridView to load the factor
 * rows into dsTJYS1 and the hidden fields, and only then assembles the SQL that depends on them.
 * Two flags choose the data source everywhere: YCLQDCXWSZ "True" builds candidate rows from
 * XLXSCLQD, and a non-empty CLYLZDDH limits rows to the XLXSBJYLZDMX lines of one SQDH. Batch
 * dialogs return their results through hidden fields and button client IDs, and btnRefresh1_Click
 * applies them in one transaction.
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
using System.Xml.XPath;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Grid page whose rows are groups keyed by JGBID, XLXHID, DYDJID, XXJGID, ZXJMSX and ZXJMXX.
    /// Each stored XLXSJGBYZZ4 row holds one factor value for such a key, and the grid pivots those
    /// values side by side. The hidden fields are posted back with the form and carry the factor
    /// list between requests, so most handlers read them instead of reloading XLXSTZYZ.
    /// </summary>
    public class TZYZJJ4List : SingleGridBase
    {
        protected System.Web.UI.WebControls.Table Table1;
        protected gtButton btnRefresh1;
        protected gtButton btnRefresh2;
        protected gtToolButton GtToolButton1;
        protected gtToolButton BatchSetButton;
        protected gtToolButton SyncToPriceTableButton;
        protected gtToolButton SyncFactorDataButton;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the YZID of the first factor row that InitGridView read. GetSQL uses it as the
        /// factor of placeholder rows, and it is forwarded to the detail page. InitGridView writes
        /// it only when at least one factor row exists, so with none it keeps the value posted back
        /// from the previous request.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated "YZID|caption" entries, one per factor column, rebuilt by InitGridView
        /// on every query. For example, factors F1 (JJ) and F2 (JD) give "F1|Name1(元),F2|Name2(%)".
        /// Several handlers read an empty value as "no query has been run yet" and refuse to
        /// continue.
        /// </summary>
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Batch input read by btnRefresh1_Click, made of comma-separated "YZID|value|flag"
        /// entries. Flag "Y" adds the value to the stored one; any other flag replaces it. Entries
        /// that are blank after trimming are skipped, and btnPLSZ_Click clears the field before
        /// opening the batch dialog.
        /// </summary>
        protected HiddenField txtTJYZValue;

        /// <summary>
        /// Its EntityTable receives the SQL built by GetSQL and the delete statement from
        /// BeforeDelete. Its Param collection gathers the named parameters those statements use,
        /// and GridDataBind fills grdContentGrid from it.
        /// </summary>
        private PriceAdjustmentFactor entity = new PriceAdjustmentFactor();
        private PriceItemQuery queryentity = new PriceItemQuery();
        /// <summary>
        /// Factor rows loaded by InitGridView. It starts as a DataSet with no tables, so GetSQL may
        /// index Tables[0] only after InitGridView has replaced it within the same call. Both loops
        /// in GetSQL read it, and they must see the same rows so that the outer and inner column
        /// lists match.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        public new MasterSingleGrid Master
        {
            get
            {
                // Casts through object to the concrete master type so the page can reach
                // StandardNewButton, the Right* flags and the other MasterSingleGrid members. A
                // page placed under a different master would throw InvalidCastException here.
                return (MasterSingleGrid)(object)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module settings are reassigned on every request, postbacks included, and all of them
            // are set before InitPage is called further down.
            UMID = 100860047;
            this.UMName = "按型号电压芯线结构主芯截面范围调表价";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;

            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;
            this.sURLTarget = "TZYZJJ4Info.aspx";
            this.sQueryURLTarget = "TZYZJJ4Query.aspx";

            PageHeight = 600;
            PageWidth = 750;

            // Seven key values are kept per grid row, and every handler that reads DataKeys or
            // SelectedDataKey indexes them by these names. minYZID is the smallest factor ID in
            // the row's group, computed in GetSQL, and the detail page receives it as
            // XLXSJGBYZZ4_YZID. These names must match the column names produced by the outer
            // SELECT in GetSQL.
            DataKeyNames = new string[] { "XLXSJGBYZZ4_JGBID" , "minYZID" , "XLXSJGBYZZ4_XLXHID" , "XLXSJGBYZZ4_DYDJID" , "XLXSJGBYZZ4_XXJGID" , "XLXSJGBYZZ4_ZXJMSX" , "XLXSJGBYZZ4_ZXJMXX" };
            // The JGBID column is hidden because every row of one query carries the same value:
            // GetSQL selects the :pJGBID parameter for it instead of a stored column.
            grdContentGrid.FindColumnByFieldName("XLXSJGBYZZ4_JGBID").Visible = false;
            #region 页面初始化进入前初始化参数
            // Incoming parameters are copied into the query entity only on first load. When no
            // JGBID is passed, GetDefaultJGBID supplies the lowest matching XLXSJGB_JGBID, or an
            // empty string when there is none. An empty JGBID later makes GetSQL return no rows.
            if (!IsPostBack)
            {
                //从其他界面跳转过来附带的条件值

                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else//否则取默认
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();


                // Without this parameter YCLQDCXWSZ is set to the text "False". That keeps GetSQL,
                // InitControl and btnRefresh1_Click out of the branch that builds candidate rows
                // from XLXSCLQD.
                if (!PageParam.GetRTrimString("YCLQDCXWSZ").Equals(""))
                {
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = PageParam.GetRTrimString("YCLQDCXWSZ").ToString();
                }
                else
                    CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";


                // ContainsKey copies XLXHID and DYDJID even when the passed value is empty, and
                // the non-empty XLXHID check further down assigns the same value again.
                // setBtnVisibled also tests ContainsKey("XLXHID"), so passing the key alone hides
                // SyncFactorDataButton.
                if (PageParam.ContainsKey("XLXHID"))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
                if (PageParam.ContainsKey("DYDJID"))
                    CurQueryEntity.FieldByName("DYDJID").Value = PageParam.GetRTrimString("DYDJID");
                
                //价格变更流转单查看时
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                {
                    // A non-empty SQDH turns on the CLYLZDDH mode. GetSQL then limits rows to the
                    // XLXSBJYLZDMX lines of that SQDH and adds placeholders for lines without a
                    // factor row. InitControl disables every standard button except New.
                    CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim();
                }

                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                    CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID");
            }
            #endregion

            CanDeleteCheckedRows = true;
            InitPage();

            #region 首次载入查询

            // First-load query. An explicit JGBID parameter always runs it; otherwise it runs only
            // when IsDefaultExecute is set. Without a query, New and Copy get a client-side alert,
            // because Master_OnStandardQuery has not yet passed the JGBID and factor list to
            // SetNewFormParam.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else
                {
                    if (IsDefaultExecute)
                    {
                        //表示为进入该界面后默认执行一次查询操作
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {
                        // setBtnVisibled still runs, so the two sync buttons reflect the incoming
                        // parameters even before any query.
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }

            #endregion
        }

        #region 事件响应

        /// <summary>
        /// Runs the query: the SQL and its parameters are placed on entity, the base query handler
        /// runs, and the grid is rebound from entity. Page_Load also calls it with null arguments.
        /// Afterwards the New and Copy client scripts, button visibility and enable state are
        /// refreshed. The new-record form parameters are then rebuilt from the hidden fields that
        /// GetSQL has just filled.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            // GetSQL adds its named parameters to entity.Param as a side effect, so it must run
            // before the base query and GridDataBind use them.
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.grdContentGrid, this.tSession);

            // With an empty JGBID the grid is empty, because GetSQL adds "1<>1", so New and Copy
            // only show an alert. With a JGBID they open the card form in INSERT or COPY mode, and
            // "return false" cancels the postback.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            InitControl();
            // The new-record form receives the current JGBID, the factor list and the first
            // factor. XLXHID is forwarded only when the page itself was opened with a non-empty
            // one.
            TPageParams newParam = new TPageParams();
            newParam.AddString("XLXSJGBYZZ4_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            newParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            newParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                newParam.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(newParam);
            
        }

        /// <summary>
        /// Deletes every stored factor row of the selected grid group, not just one value. The
        /// statement matches the six key columns taken from SelectedDataKey, plus the condition
        /// that CMISproDataBase.GetWhereEqual builds on XLXSJGBYZZ4_YZID from the IDs in
        /// txtTJYZList. Blank DYDJID and XXJGID keys are sent as a single space, and the SQL also
        /// wraps those parameters in isnull with a space, so rows stored with ' ' in those columns
        /// match.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID =:XLXSJGBYZZ4_JGBID  and XLXSJGBYZZ4_XLXHID=:XLXSJGBYZZ4_XLXHID and XLXSJGBYZZ4_DYDJID=isnull(:XLXSJGBYZZ4_DYDJID,' ') and XLXSJGBYZZ4_XXJGID=isnull(:XLXSJGBYZZ4_XXJGID,' ') and XLXSJGBYZZ4_ZXJMSX=:XLXSJGBYZZ4_ZXJMSX and XLXSJGBYZZ4_ZXJMXX=:XLXSJGBYZZ4_ZXJMXX and " +
                  CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_YZID", sYZIDList) + " ";

            entity.Param.Add("XLXSJGBYZZ4_JGBID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ4_XLXHID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ4_DYDJID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ4_XXJGID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_XXJGID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ4_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ4_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // A false result from the base handler is passed on unchanged and skips the reload. On
            // success the grid is requeried with freshly built SQL and the selection is cleared.
            // Otherwise the old selected index would point at whichever row now holds that
            // position.
            if (base.Master_AfterDeleteAction(sender, e) == false)
            {
                return false;
            }
            else
            {
                InitEntityByCondition();
                entity.EntityTable.QuerySelSql = GetSQL();
                entity.GridDataBind(this.grdContentGrid, this.tSession);
                //删除数据后修改当前行SelectedRowIndex为-1
                grdContentGrid.SelectedIndex = -1;
                return true;
            }
        }

        /// <summary>
        /// Before the base handler runs, each data row's keys are written into LinkPageParam.
        /// minYZID is passed as XLXSJGBYZZ4_YZID along with the factor list and first factor, the
        /// same values OpenInfo sends to the detail page.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBYZZ4_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_XXJGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ4_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the SQL and parameters before the base paging handler rebinds, and clears the
        /// selection so it does not carry over to another page. Several handlers call this with
        /// null arguments just to refresh the grid after changing data.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 初始化界面控件的显示
        /// </summary>
        private void InitControl()
        {
         // Switches to a read-only view when YCLQDCXWSZ is "True" or a CLYLZDDH is present. The
         // Right* flags on the master change only on first load, while the buttons' Enabled states
         // are reapplied on every query. In CLYLZDDH mode New stays enabled; the YCLQDCXWSZ mode
         // disables it too. Outside both modes every button, GtToolButton1 included, is enabled
         // again.
         if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if (!IsPostBack)
                {
                  if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                  {
                    Master.RightNewBtn = false;
                  }
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }
                if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                {
                  ((WebControl)Master.StandardNewButton).Enabled = false;//新增
                }
                ((WebControl)Master.StandardCopyButton).Enabled = false;//复制
                ((WebControl)Master.StandardEditButton).Enabled = false;//编辑
                ((WebControl)Master.StandardDeleteButton).Enabled = false;//删除
                ((WebControl)Master.StandardViewButton).Enabled = false;//查看
                ((WebControl)GtToolButton1).Enabled = false;
            }
            else
            {
                ((WebControl)Master.StandardNewButton).Enabled = true;//新增
                ((WebControl)Master.StandardCopyButton).Enabled = true;//复制
                ((WebControl)Master.StandardEditButton).Enabled = true;//编辑
                ((WebControl)Master.StandardDeleteButton).Enabled = true;//删除
                ((WebControl)Master.StandardViewButton).Enabled = true;//查看
                ((WebControl)GtToolButton1).Enabled = true;
            }
        }

        /// <summary>
        /// 判断是否显示维护人、维护时间列
        /// </summary>
        /// <returns>true 表示显示，否则不显示</returns>
        private bool XSWHR()
        {
            // Returns true only when the page was opened for exactly one factor (TJYZID non-empty
            // and without a comma), outside the CLYLZDDH and YCLQDCXWSZ modes. For example, TJYZID
            // "F1" gives true, while "F1,F2" or an empty value gives false. GetSQL and
            // InitGridView each call it and must agree: WHR and WHSJ are selected and grouped in
            // the inner query only when it is true, and otherwise the outer query uses blank
            // constants.
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",") && string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()) && !CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 判断是否有权限访问给出的模块
        /// </summary>
        /// <param name="sUMID">模块编码</param>
        /// <returns></returns>
        private bool CheckModule(string sUMID)
        {
            // The module code is converted with StrToInt. The result is true only when the module
            // is active and the user's right on it has Open set.
            int umID = CMISproConvert.StrToInt(sUMID);

            UserRight rightItem = OpRightUtils.GetUserRight(tSession.UserId, umID);
            return (DSActiveModule.IsActiveModule(umID) && rightItem.Open);
        }

        /// <summary>
        /// 设置功能按钮显示的内容
        /// </summary>
        /// <param name="sJGBID"></param>
        private void setBtnVisibled(string sJGBID)
        {

            //传入价格表不为空，且当前处于传入的价格表下
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                SyncToPriceTableButton.Visible = true;
            else
                SyncToPriceTableButton.Visible = false;

            // SyncFactorDataButton requires all of these: a single TJYZID, no CLYLZDDH, open right
            // on module 100860031, and no XLXHID key among the page parameters.
            // SyncToPriceTableButton, set above, shows only when XLJGBID was passed and the JGBID
            // parameter equals the JGBID being shown, so it disappears once the user queries a
            // different JGBID.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID"))
                && (!PageParam.GetRTrimString("TJYZID").Contains(","))
                && CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("")
                && CheckModule("100860031")
                && !PageParam.ContainsKey("XLXHID")
                )
                SyncFactorDataButton.Visible = true;
            else
                SyncFactorDataButton.Visible = false;

        }

        /// <summary>
        /// Builds the grid query on two levels. The inner query groups the source rows by the key
        /// columns and pivots one sum per factor; the outer query adds the CPMLMC text and the
        /// CPMLID filter. Every named parameter is added to entity.Param as a side effect, so the
        /// returned text only works together with that entity. pJGBID is always added last, even
        /// when JGBID is empty.
        /// </summary>
        private string GetSQL() {
            InitEntityByCondition();

            // InitGridView must come first. It reloads dsTJYS1, rebuilds txtTJYZList and
            // txtFirstYZID, and adds the grid columns, all of which the code below reads.
            InitGridView();

            // sYZIDList comes from the txtTJYZList just rebuilt. It limits rows to the listed
            // factors in the CLYLZDDH union and in the inner WHERE.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            #region sql组合

            StringBuilder sql = new StringBuilder();
            // JGBID comes back as the :pJGBID value, which is the same for every row. Each key
            // column is selected twice: once under a short alias and once under its XLXSJGBYZZ4_
            // name, which is the name DataKeyNames reads.
            sql.AppendLine(" select :pJGBID as XLXSJGBYZZ4_JGBID, XLXSJGBYZZ4_XLXHID as XLXHID,XLXSJGBYZZ4_DYDJID as DYDJID,  ");
            sql.AppendLine(" XLXSJGBYZZ4_XXJGID as XXJGID,XLXSJGBYZZ4_ZXJMSX as ZXJMSX, XLXSJGBYZZ4_ZXJMXX as ZXJMXX, ");
            sql.AppendLine(" XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, ");
            sql.AppendLine(" XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX ");

            // CPMLMC shows "CPMLID|name" when a CPMLID was found and a single space otherwise.
            // rtrim strips trailing padding from the ID before the two parts are joined.
            sql.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            sql.AppendLine(" ,minYZID");

            if (XSWHR())
            {
                sql.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
               sql.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }

            // Adds one outer column per factor row, named TZYZ_<YZID>. These names must equal the
            // aliases that the inner loop below generates from the same dsTJYS1 rows, and the
            // DataField of the columns InitGridView added.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sql.AppendLine(String.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sql.AppendLine(" from ");
            sql.AppendLine(" ( ");
            // The inner level returns one row per key group. minYZID is the smallest factor ID
            // found in that group, and OpenInfo and RowDataBound pass it on as the record's YZID.
            sql.AppendLine(@" select  XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX,min(XLXSJGBYZZ4_YZID) as minYZID ");
            // CPMLID prefers the XLXSBJTJXHML entry for the exact XLXHID and DYDJID (AA) and falls
            // back to the entry with a blank DYDJID (BB). Both IDs are in the GROUP BY, which is
            // what allows this expression in the aggregate query.
            sql.AppendLine(" ,case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");

            if (XSWHR())
            {
                sql.AppendLine(" ,XLXSJGBYZZ4_WHR as WHR,XLXSJGBYZZ4_WHSJ as WHSJ ");
            }

            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivot: each factor column sums XLXSJGBYZZ4_YZZ over the rows of that YZID only.
                // For example, a group with rows (F1, 2.5) and (F2, 10) yields TZYZ_F1 = 2.5 and
                // TZYZ_F2 = 10, and a listed factor F3 with no row yields 0. The YZID is written
                // into the SQL text because it serves both as a literal and as part of the column
                // alias.
                sql.AppendLine(String.Format(",sum(CASE XLXSJGBYZZ4_YZID WHEN '{0}' THEN XLXSJGBYZZ4_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // New-build mode: the source is one candidate per distinct XLXHID and DYDJID pair of
            // XLXSCLQD rows with WPID 'ZZZZ'. Each candidate has a blank XXJGID, zero ranges, the
            // first factor and value 0. For every listed factor, two NOT EXISTS tests drop a
            // candidate that already has a row for that factor, stored with either the same DYDJID
            // or a blank one. A pair with a row for any listed factor is therefore left out.
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))//新建调表
            {
                // Entries of txtTJYZList are "YZID|caption", and only the part before "|" is
                // bound, as pYZID0, pYZID1 and so on. If the list is empty, Split still returns
                // one empty entry, so a single pair of tests with an empty pYZID0 is emitted.
                String[] strSplit = txtTJYZList.Value.Split(",".ToCharArray());

                sql.AppendLine("  from (");
                sql.AppendLine(" select distinct :pJGBID as XLXSJGBYZZ4_JGBID,XLXSCLQD_XLXHID as XLXSJGBYZZ4_XLXHID,' ' as XLXSJGBYZZ4_XXJGID,0 as XLXSJGBYZZ4_ZXJMSX,0 as XLXSJGBYZZ4_ZXJMXX,XLXSCLQD_DYDJID as XLXSJGBYZZ4_DYDJID,:pFirstYZID as XLXSJGBYZZ4_YZID,0 as XLXSJGBYZZ4_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sql.AppendLine("   from XLXSCLQD ");
                sql.AppendLine("   where 1=1 ");
                for (int i = 0; i < strSplit.Length; i++)
                {
                    sql.AppendLine(" and not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_XLXHID=XLXSCLQD_XLXHID ");
                    sql.AppendLine(String.Format(" and XLXSJGBYZZ4_YZID=:pYZID{0} ", i));
                    sql.AppendLine("                     and XLXSJGBYZZ4_DYDJID=XLXSCLQD_DYDJID)");
                    sql.AppendLine(" and not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_XLXHID=XLXSCLQD_XLXHID ");
                    sql.AppendLine(String.Format(" and XLXSJGBYZZ4_YZID=:pYZID{0} ", i));
                    sql.AppendLine("                     and XLXSJGBYZZ4_DYDJID=' ')");
                    entity.Param.Add("pYZID" + i, strSplit[i].Split("|".ToCharArray())[0]);
                }
                sql.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZ4");
            }
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))//价格变更流转单查看/修改时根据查询存在的型号查询
            {
                // CLYLZDDH mode. The first half takes existing rows of this JGBID whose XLXHID
                // appears on the form's XLXSBJYLZDMX lines with a matching DYDJID. A stored blank
                // DYDJID matches any DYDJID on the form, because the CASE then compares the form's
                // column with itself.
                sql.AppendLine(" from ( ");
                sql.AppendLine("  select :pJGBID as XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ ");
                sql.AppendLine("         from XLXSJGBYZZ4");
                sql.AppendLine("         where  XLXSJGBYZZ4_JGBID = :pJGBID ");
                sql.AppendLine("         and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ4_XLXHID ");
                sql.AppendLine("         and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ4_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ4_DYDJID end) ");
                
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_YZID", sYZIDList));
                }

                // The second half adds a placeholder for each form line that has no matching row
                // among the listed factors: blank XXJGID, zero ranges and the first factor as
                // YZID. Its value is NULL from the left join, so after pivoting the first factor
                // column is NULL for such a group while the other factor columns are 0. UNION also
                // drops rows that appear in both halves.
                sql.AppendLine("  union ");
                sql.AppendLine("  select :pJGBID as XLXSJGBYZZ4_JGBID,XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ4_XLXHID,XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ4_DYDJID, ");
                sql.AppendLine("  ' ' as XLXSJGBYZZ4_XXJGID,0 as XLXSJGBYZZ4_ZXJMSX,0 as XLXSJGBYZZ4_ZXJMXX, ");
                sql.AppendLine(" case when isnull(XLXSJGBYZZ4_YZID,' ') = ' ' then  :pFirstYZID else  XLXSJGBYZZ4_YZID end as XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                sql.AppendLine("         from XLXSBJYLZDMX ");
                sql.AppendLine("         left join XLXSJGBYZZ4 on  XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ4_XLXHID and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ4_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ4_DYDJID end ");
                sql.AppendLine("         and XLXSJGBYZZ4_JGBID = :pJGBID  "); 
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_YZID", sYZIDList));
                }
                sql.AppendLine("          where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ4_YZID,' ') = ' '");
                sql.AppendLine("         ) YZZ4 ");
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());

            }
            else
                sql.AppendLine(" from XLXSJGBYZZ4 YZZ4");

            sql.AppendLine(@" left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZ4.XLXSJGBYZZ4_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZ4.XLXSJGBYZZ4_DYDJID, ' ')  ");
            sql.AppendLine(@" left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZ4.XLXSJGBYZZ4_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");

            // An empty JGBID yields a condition that is always false, so the grid comes back empty
            // instead of listing rows for every JGBID.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sql.AppendLine(" where 1<>1 ");//如果查询条件JGBID 为空，则查不出数据
            }
            else
            {
                sql.AppendLine(" where YZZ4.XLXSJGBYZZ4_JGBID = :pJGBID ");
            }

            // When XLXHIDJQPP is "TRUE" in any case, the XLXHID goes through GetWhereEqual.
            // Otherwise it is a substring match: XLXHID "AB" becomes LIKE '%AB%'.
            if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.AppendLine(" and  YZZ4.XLXSJGBYZZ4_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ4.XLXSJGBYZZ4_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                }
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_XXJGID like :pXLJGID ");
                entity.Param.Add("pXLJGID", "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%");
            }

            if (!string.IsNullOrEmpty(sYZIDList))
            {
                sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ4.XLXSJGBYZZ4_YZID", sYZIDList));
            }

            // Range bounds: the text "0" or an empty value means no bound. ZXJMSDY and ZXJMSXY
            // bound ZXJMXX from below and above, and ZXJMZDY and ZXJMZXY do the same for ZXJMSX.
            // For example, ZXJMSDY 10 and ZXJMSXY 100 keep rows with 10 <= ZXJMXX <= 100. A value
            // such as "0.0" is not treated as empty and adds a bound of zero.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim()!= "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() !="")
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_ZXJMXX >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_ZXJMXX <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_ZXJMSX >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and YZZ4.XLXSJGBYZZ4_ZXJMSX <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }

            // Every non-aggregated column of the inner SELECT must appear here, including both
            // CPMLID sources. WHR and WHSJ are added only under the same XSWHR condition that
            // selected them.
            sql.AppendLine(" group by YZZ4.XLXSJGBYZZ4_XLXHID, YZZ4.XLXSJGBYZZ4_DYDJID,YZZ4.XLXSJGBYZZ4_XXJGID,YZZ4.XLXSJGBYZZ4_ZXJMXX, YZZ4.XLXSJGBYZZ4_ZXJMSX,AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");

            if (XSWHR())
            {
                sql.AppendLine(" , XLXSJGBYZZ4_WHR, XLXSJGBYZZ4_WHSJ ");
            }
            sql.AppendLine(" ) a ");

            // Joins XLXSCPML on the CPMLID chosen inside. An ID with no XLXSCPML row leaves
            // XLXSCPML_CPMLID NULL, which the filter below treats as blank through isnull.
            sql.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID");

            sql.AppendLine(" where 1=1 ");

            if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                // CPMLID "空" keeps rows without a matching XLXSCPML entry. Any other non-empty
                // value must equal the XLXSCPML ID exactly.
                if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    sql.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    sql.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }

            sql.AppendLine(" order by XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX, XLXSJGBYZZ4_ZXJMSX  ");

            // pJGBID is used in the select list, the derived sources and the inner WHERE, so it is
            // added in every mode.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            #endregion

            return sql.ToString();
        }

        /// <summary>
        /// 设置gridview
        /// </summary>
        private void InitGridView()
        {
            // Loads the factor definitions with MXBH 'JZJ' and TJYS '4' for the queried JGBID,
            // optionally narrowed to the TJYZID parameter, ordered by YZID and then XSXH. Each row
            // becomes one numeric grid column and one txtTJYZList entry, and the DataSet is kept
            // in dsTJYS1 for GetSQL.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");

            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='4' ");

            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");

            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            DataSet ds = db.OpenDataSet(sql);

            dsTJYS1 = ds;
            // txtTJYZList is reset before the loop so entries never pile up across queries, and
            // the trailing comma is trimmed after it. txtFirstYZID is written only for the first
            // row.
            this.txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    this.txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strDW = "";
                // Decimal places start from XLBJDUtils.JGBYZZDecimal. JJ factors always use 5
                // places and the (元) suffix; JD and KD keep the configured places with the (%)
                // suffix; any other JJFS gets no suffix. The suffix appears in both the column
                // caption and the txtTJYZList entry.
                int intWS = XLBJDUtils.JGBYZZDecimal;//先去配置表取保留小数位数，取不到在如下赋值
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    intWS = 5;
                    strDW = "(元)";
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    strDW = "(%)";
                }

                // Adds the right-aligned numeric TZYZ_<YZID> column, 80 wide, whose name matches
                // the alias GetSQL generates for the same factor.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strDW, intWS, 80);
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strDW + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(",".ToCharArray());

            // The maintainer columns appear under the same XSWHR condition that GetSQL uses to
            // select real WHR and WHSJ values.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// 获取默认价格表主键ID
        /// </summary>
        private String GetDefaultJGBID()
        {
            // Picks the lowest XLXSJGB_JGBID with MXBH 'JZJ' and TJYS '4', trimmed, or an empty
            // string when none exists.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");

            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        /// <summary>
        /// 打开修改/查看记录 窗口
        /// </summary>
        /// <param name="tpCallAction">修改/查看 方式字段</param>
        private void OpenInfo(TPageCallAction tpCallAction, String sYCLQDCXWSZ)
        {
            // Opens the detail page for the selected row. It passes the row's six key values,
            // minYZID as the record's factor, the factor list, the first factor and the YCLQDCXWSZ
            // flag as "Y" or "N". It reads DataKeys at SelectedIndex, so an index of -1 throws
            // ArgumentOutOfRangeException.
            TPageParams newParam = new TPageParams();
            newParam.UrlPath = "TZYZJJ4Info.aspx";

            newParam.AddString("XLXSJGBYZZ4_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_JGBID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_XLXHID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_DYDJID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_XXJGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_XXJGID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());

            newParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            newParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            newParam.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            newParam.CallAction = tpCallAction;

            OpenDialog(newParam);
        }

        /// <summary>
        /// 打开修改/查看记录 窗口
        /// </summary>
        /// <param name="tpCallAction">修改/查看 方式字段</param>
        private void OpenInfo(TPageCallAction tpCallAction, String sYCLQDCXWSZ,String sYZID)
        {
            // Works like the first overload, but the record's factor is the supplied sYZID instead
            // of minYZID. The CLYLZDDH double-click uses it after finding a factor that is
            // actually stored.
            TPageParams newParam = new TPageParams();
            newParam.UrlPath = "TZYZJJ4Info.aspx";

            newParam.AddString("XLXSJGBYZZ4_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_JGBID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_XLXHID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_DYDJID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_XXJGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_XXJGID"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim());
            newParam.AddString("XLXSJGBYZZ4_YZID", sYZID);

            newParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            newParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            newParam.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            newParam.CallAction = tpCallAction;

            OpenDialog(newParam);
        }

        /// <summary>
        /// 获取当前选中记录已存在的第一个调价因子
        /// </summary>
        /// <returns></returns>
        private string GetCLFirstYZ() {
            // Looks up stored rows with the selected row's XLXHID, DYDJID and JGBID for the listed
            // factors. It returns the YZID of the first row returned, or an empty string. XXJGID
            // and the ZXJM bounds are not part of the lookup. A placeholder row from GetSQL has no
            // stored counterpart, so it yields an empty string.
            string JGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_JGBID"].ToString().Trim();
            string XLXH = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_XLXHID"].ToString().Trim();
            string DYDJ = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ4_DYDJID"].ToString().Trim();

            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            string sSQL = "select XLXSJGBYZZ4_YZID from XLXSJGBYZZ4 where XLXSJGBYZZ4_XLXHID = :pXLXHID  and XLXSJGBYZZ4_DYDJID =:pDYDJID  and XLXSJGBYZZ4_JGBID = :pJGBID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_YZID", sYZIDList);

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sSQL);
            sql.ParamByName("pXLXHID").Value = XLXH;
            sql.ParamByName("pDYDJID").Value = DYDJ;
            sql.ParamByName("pJGBID").Value = JGBID;
            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                //取第一条记录的调价因子
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }else
                return "";
        }

        #region GridView相关

        /// <summary>
        /// 增加一列
        /// </summary>
        /// <param name="sDataField">数据库字段名</param>
        /// <param name="HeadText">表头标题</param>
        /// <param name="Width">宽度</param>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Adds a bound column of the given width and a Number column setting for the same
            // field. The setting goes to index 0 of ColumnsEx, so the settings end up in the
            // reverse order of the grid columns.
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column gridColumConfig = new gtGridView_Column();
            gridColumConfig.DataField = sDataField;
            gridColumConfig.EditType = TEditType.Number;
            grdContentGrid.ColumnsEx.Insert(0, gridColumConfig);

        }

        /// <summary>
        /// 增加一列,不支持自动转换格式
        /// </summary>
        /// <param name="sDataField">数据库字段名</param>
        /// <param name="HeadText">表头标题</param>
        /// <param name="Width">宽度</param>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Text variant with hints enabled; its setting also goes to the front of ColumnsEx.
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column gridColumConfig = new gtGridView_Column();
            gridColumConfig.DataField = sDataField;
            gridColumConfig.EditType = TEditType.Text;
            gridColumConfig.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gridColumConfig);
        }

        /// <summary>
        /// 增加一列 gtDoubleTextbox样式
        /// </summary>
        /// <param name="sDataField">数据库字段名</param>
        /// <param name="HeadText">表头标题</param>
        /// <param name="NumberDecimalPlace">小数位数</param>
        /// /// <param name="Width">字段宽度</param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Variant used for the factor columns: right-aligned, with a Number setting that
            // carries the decimal places chosen by InitGridView.
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            bf.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bf);
            gtGridView_Column gridColumConfig = new gtGridView_Column();
            gridColumConfig.DataField = sDataField;
            gridColumConfig.EditType = TEditType.Number;
            gridColumConfig.ShowHint = true;
            gridColumConfig.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gridColumConfig);

        }

        /// <summary>
        /// 增加一列
        /// </summary>
        /// <param name="sDataField">数据库字段名</param>
        /// <param name="HeadText">表头标题</param>
        /// <param name="DataType">数据类型</param>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            // Date variant: 125 wide for DateTime and 72 for other kinds. InitGridView uses it for
            // WHSJ.
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            bf.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);

            grdContentGrid.Columns.Add(bf);
            gtGridView_Column gridColumConfig = new gtGridView_Column();
            gridColumConfig.DataField = sDataField;
            gridColumConfig.EditType = TEditType.DateTime;
            gridColumConfig.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gridColumConfig);
        }

        #endregion

        #endregion

        #region 事件

        /// <summary>
        /// Applies the entries in txtTJYZValue. With checked rows it works row by row on their
        /// keys; with none it works on every stored row matching the current query conditions. Both
        /// paths run in one transaction that rolls back and shows the message on any exception, and
        /// the grid is refreshed afterwards either way.
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();

            // CheckedRowIndexs is a comma-separated list of grid row indexes, such as "0,3". Each
            // index goes through StrToInt and selects a row of DataKeys.
            if (!grdContentGrid.CheckedRowIndexs.Equals(""))
            {
                //按勾选方式进行数据更新
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    string[] strIndex = grdContentGrid.CheckedRowIndexs.Split(",".ToCharArray());
                    for (int i = 0; i < strIndex.Length; i++)
                    {
                        string sJGBID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_JGBID"].ToString().Trim();
                        string sXLXHID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_XLXHID"].ToString().Trim();
                        string sDYDJID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_DYDJID"].ToString().Trim();
                        string sXXJGID = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_XXJGID"].ToString().Trim();
                        string sZXJMSX = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                        string sZXJMXX = grdContentGrid.DataKeys[CMISproConvert.StrToInt(strIndex[i])]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim();

                        // The value list is split again for every checked row; each entry has the
                        // form "YZID|value|flag".
                        string[] strSplit = txtTJYZValue.Value.Split(",".ToCharArray());

                        for (int j = 0; j < strSplit.Length; j++)
                        {
                            if (!strSplit[j].Trim().Equals(""))
                            {
                                //确认更新记录是否存在
                                bool bUpdate = false;
                                // In CLYLZDDH mode a grid row may be a placeholder with no stored
                                // row for this factor. bUpdate is set when no row exists for the
                                // exact XLXHID, DYDJID, JGBID and YZID, and the value is then
                                // inserted rather than updated. XXJGID and the ZXJM bounds play no
                                // part in this check.
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                                {
                                    SqlBuilder existsSql = new SqlBuilder(db);
                                    existsSql.Add("select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_XLXHID = :pXLXHID  and XLXSJGBYZZ4_DYDJID =:pDYDJID  and XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID = :pYZID ");
                                    existsSql.ParamByName("pXLXHID").Value = sXLXHID;
                                    existsSql.ParamByName("pDYDJID").Value = sDYDJID;
                                    existsSql.ParamByName("pJGBID").Value = sJGBID;
                                    existsSql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                    if (db.OpenDataSet(existsSql).Tables[0].Rows.Count == 0)
                                        bUpdate = true;//不存在记录则Y
                                }

                                // Insert path, used in YCLQDCXWSZ mode and for CLYLZDDH rows that
                                // lack this factor. The flag is not read here, so the given value
                                // is stored as it is.
                                if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || bUpdate)
                                {
                                    sql.Clear();
                                    sql.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                                    sql.Add(" values(:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");

                                    sql.ParamByName("pJGBID").Value = sJGBID;
                                    sql.ParamByName("pXLXHID").Value = sXLXHID;
                                    sql.ParamByName("pDYDJID").Value = sDYDJID;
                                    sql.ParamByName("pXXJGID").Value = sXXJGID;
                                    sql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                    sql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                    sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                    // The value is parsed by StrToFloat with 0 as its second
                                    // argument. The maintainer fields come from the session and
                                    // the current server time.
                                    sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                    sql.ParamByName("pWHR").Value = tSession.UserName;
                                    sql.ParamByName("pWHRID").Value = tSession.UserId;
                                    sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    db.ExecSQL(sql);
                                }
                                else
                                {
                                    //非累加方式时先删除再插入
                                    if (!strSplit[j].Split("|".ToCharArray())[2].Equals("Y"))
                                    {
                                        //先删除记录
                                        sql.Clear();
                                        sql.Add("delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                                        sql.Add("   and XLXSJGBYZZ4_XXJGID=:pXXJGID and XLXSJGBYZZ4_ZXJMSX=:pZXJMSX and XLXSJGBYZZ4_ZXJMXX=:pZXJMXX  ");
                                        sql.Add("   and XLXSJGBYZZ4_YZID=:pYZID");

                                        sql.ParamByName("pJGBID").Value = sJGBID;
                                        sql.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql.ParamByName("pDYDJID").Value = sDYDJID;
                                        sql.ParamByName("pXXJGID").Value = sXXJGID;
                                        sql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        sql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                        db.ExecSQL(sql);


                                        //插入记录
                                        sql.Clear();
                                        sql.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                                        sql.Add(" values(:pJGBID,:pXLXHID,:pDYDJID,:pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");

                                        sql.ParamByName("pJGBID").Value = sJGBID;
                                        sql.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql.ParamByName("pDYDJID").Value = sDYDJID;
                                        sql.ParamByName("pXXJGID").Value = sXXJGID;
                                        sql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        sql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                        sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                        sql.ParamByName("pWHR").Value = tSession.UserName;
                                        sql.ParamByName("pWHRID").Value = tSession.UserId;
                                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(sql);
                                    }
                                    else
                                    {
                                        sql.Clear();
                                        sql.Add("update XLXSJGBYZZ4 set XLXSJGBYZZ4_YZZ=XLXSJGBYZZ4_YZZ+:pYZZ,XLXSJGBYZZ4_WHR=:pWHR,XLXSJGBYZZ4_WHRID=:pWHRID,XLXSJGBYZZ4_WHSJ=:pWHSJ");
                                        sql.Add(" where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                                        sql.Add("   and XLXSJGBYZZ4_XXJGID=:pXXJGID and XLXSJGBYZZ4_ZXJMSX=:pZXJMSX and XLXSJGBYZZ4_ZXJMXX=:pZXJMXX  ");
                                        sql.Add("   and XLXSJGBYZZ4_YZID=:pYZID");

                                        sql.ParamByName("pJGBID").Value = sJGBID;
                                        sql.ParamByName("pXLXHID").Value = sXLXHID;
                                        sql.ParamByName("pDYDJID").Value = sDYDJID;
                                        sql.ParamByName("pXXJGID").Value = sXXJGID;
                                        sql.ParamByName("pZXJMSX").Value = sZXJMSX;
                                        sql.ParamByName("pZXJMXX").Value = sZXJMXX;
                                        sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                        sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                        sql.ParamByName("pWHR").Value = tSession.UserName;
                                        sql.ParamByName("pWHRID").Value = tSession.UserId;
                                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(sql);

                                    }
                                }


                            }
                        }
                    }

                    // Commits only after every checked row and entry has been written, so a failed
                    // batch leaves no partial changes behind.
                    db.CommitTrans();
                    ShowMessage("设置完成！");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                    db.RollbackTrans();
                }
            }
            else
            {
                //全部更新操作
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                // With no rows checked, each factor entry applies to every stored row matching the
                // query conditions, in one of three ways chosen by the mode.
                SqlBuilder sql = new SqlBuilder(db);

                try
                {
                    db.BeginTrans();

                    string[] strSplit = txtTJYZValue.Value.Split(",".ToCharArray());

                    for (int j = 0; j < strSplit.Length; j++)
                    {
                        if (!strSplit[j].Trim().Equals(""))
                        {

                            // CLYLZDDH mode first inserts a zero-valued row for this factor for
                            // each form line whose exact XLXHID and DYDJID have none, with a blank
                            // XXJGID and zero ranges. DISTINCT gives one insert when the form
                            // lists the same pair twice. The MERGE then sets or adds the value on
                            // the rows of this factor that match the form and the query
                            // conditions.
                            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))//是流转单查看编辑详细
                            {
                                sql.Clear();
                                sql.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                                sql.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_DYDJID,' ' as XXJGID ,0 as ZXJMSX ,0  as ZXJMXX,:pYZID, 0,:pWHR,:pWHRID,:pWHSJ ");
                                sql.Add("  from XLXSBJYLZDMX ");
                                sql.Add("  left join XLXSJGBYZZ4 on XLXSJGBYZZ4_XLXHID = XLXSBJYLZDMX_XLXHID ");
                                sql.Add("   and XLXSJGBYZZ4_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ4_JGBID = :pJGBID  and XLXSJGBYZZ4_YZID= :pYZID");
                                sql.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ4_YZID,' ') = ' ' ");
                                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                sql.ParamByName("pWHR").Value = tSession.UserName;
                                sql.ParamByName("pWHRID").Value = tSession.UserId;
                                sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                sql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(sql);


                                    // The source lists the matching rows of this factor. The
                                    // target is matched on JGBID and every key column including
                                    // YZID, so each source row updates the stored row with the
                                    // same key and factor. There is no WHEN NOT MATCHED clause, so
                                    // this statement only updates.
                                    sql.Clear();
                                    sql.Add(" merge into");
                                    sql.Add(" XLXSJGBYZZ4 tar");
                                    sql.Add(" using(");
                                    sql.Add(" select distinct  XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ");
                                    sql.Add(" from XLXSJGBYZZ4 ");
                                    sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ4_XLXHID");
                                    sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ4_DYDJID");
                                    sql.Add(" where XLXSJGBYZZ4_JGBID = :pJGBID ");
                                    sql.Add(" and exists(");
                                    sql.Add(" select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ4_XLXHID");
                                    sql.Add(" and XLXSBJYLZDMX_DYDJID = XLXSJGBYZZ4_DYDJID)");
                                    sql.Add("and XLXSJGBYZZ4_YZID=:pYZID");

                                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                    {
                                        if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            sql.Add(" and XLXSJGBYZZ4_XLXHID like :pXLXHID ");
                                            sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                                        }
                                        else
                                            sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                                    }
                                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_DYDJID = :pDYDJID ");
                                        sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                    }
                                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_XXJGID like :pXLJGID ");
                                        sql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                    }
                                    if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_ZXJMXX >= :pZXJMSDY ");
                                        sql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                    }
                                    if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_ZXJMXX <= :pZXJMSXY ");
                                        sql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                    }
                                    if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_ZXJMSX >= :pZXJMZDY ");
                                        sql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                    }
                                    if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_ZXJMSX <= :pZXJMZXY ");
                                        sql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                    }
                                    if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                    {
                                        if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                        {
                                            sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ4_DYDJID,' '))");
                                            sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                        }
                                        else
                                        {
                                            sql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ4_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                            sql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                            sql.Add("     )");
                                            sql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                        }

                                    }
                                    sql.Add(" ) sor ");
                                    sql.Add(" on  (tar.XLXSJGBYZZ4_JGBID = :pJGBID");
                                    sql.Add(" and tar.XLXSJGBYZZ4_XLXHID = sor.XLXSJGBYZZ4_XLXHID");
                                    sql.Add(" and tar.XLXSJGBYZZ4_DYDJID = sor.XLXSJGBYZZ4_DYDJID");
                                    sql.Add(" and tar.XLXSJGBYZZ4_XXJGID = sor.XLXSJGBYZZ4_XXJGID");
                                    sql.Add(" and tar.XLXSJGBYZZ4_ZXJMSX = sor.XLXSJGBYZZ4_ZXJMSX");
                                    sql.Add(" and tar.XLXSJGBYZZ4_ZXJMXX = sor.XLXSJGBYZZ4_ZXJMXX");
                                    sql.Add("   and tar.XLXSJGBYZZ4_YZID = sor.XLXSJGBYZZ4_YZID )");
                                    sql.Add("   when matched then update set  ");
                                    // Flag "Y" adds pYZZ to the stored value, and any other flag
                                    // overwrites it. For example, stored 3 with an entry value of
                                    // 1 gives 4 or 1.
                                    if (!strSplit[j].Split("|".ToCharArray())[2].Equals("Y"))
                                        sql.Add(" tar.XLXSJGBYZZ4_YZZ =:pYZZ,");
                                    else
                                        sql.Add(" tar.XLXSJGBYZZ4_YZZ =tar.XLXSJGBYZZ4_YZZ +:pYZZ,");
                                    sql.Add(" tar.XLXSJGBYZZ4_WHR=:pWHR,tar.XLXSJGBYZZ4_WHRID=:pWHRID,tar.XLXSJGBYZZ4_WHSJ=:pWHSJ ");

                                    sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim(); 
                                    sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                    sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                    sql.ParamByName("pWHR").Value = tSession.UserName;
                                    sql.ParamByName("pWHRID").Value = tSession.UserId;
                                    sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    sql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                    db.ExecSQL(sql);
                            }
                            else if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")//未设置时全部新建/修改
                            {
                                // New-build mode inserts the given value directly for each
                                // XLXSCLQD XLXHID and DYDJID pair with WPID 'ZZZZ' that has no row
                                // for this factor, under either the same DYDJID or a blank one.
                                // New rows always carry a blank XXJGID and zero ranges, so the
                                // XLJGID and range filters compare those constants with the bounds
                                // and admit either every candidate or none. GROUP BY gives one
                                // insert per pair.
                                sql.Clear();
                                sql.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                                sql.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_DYDJID ,' ' as XXJGID ,0 as ZXJMSX ,0  as ZXJMXX, :pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                sql.Add("   from XLXSCLQD ");

                                sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                sql.Add(" where not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID=:pYZID and XLXSJGBYZZ4_XLXHID=XLXSCLQD_XLXHID ");
                                sql.Add("                     and  XLXSJGBYZZ4_DYDJID=XLXSCLQD_DYDJID)");
                                sql.Add(" and not exists(select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID=:pYZID and XLXSJGBYZZ4_XLXHID=XLXSCLQD_XLXHID ");
                                sql.Add("                     and  XLXSJGBYZZ4_DYDJID=' ')");
                                sql.Add(" and XLXSCLQD_WPID='ZZZZ'");

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        sql.Add(" and XLXSCLQD_XLXHID like :pXLXHID ");
                                        sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                                    }
                                    else
                                        sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSCLQD_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    sql.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    sql.Add(" and ' ' like :pXLJGID ");
                                    sql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and convert(float,0) >= :pZXJMSDY ");
                                    sql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and convert(float,0) <= :pZXJMSXY ");
                                    sql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and convert(float,0) >= :pZXJMZDY ");
                                    sql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and convert(float,0) <= :pZXJMZXY ");
                                    sql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        sql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql.Add("     )");
                                        sql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }

                                }

                                sql.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_DYDJID ");

                                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim(); 

                                sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                sql.ParamByName("pWHR").Value = tSession.UserName;
                                sql.ParamByName("pWHRID").Value = tSession.UserId;
                                sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(sql);
                            }
                            else
                            {
                                //先补齐缺少该因子的记录，再按条件更新
                                sql.Clear();
                                // Default mode first fills in the key groups, without applying the
                                // query conditions. Every key of this JGBID that has some other
                                // factor but not this one gets a zero-valued row. For example, a
                                // key holding only F1 gets an F2 row with value 0 before F2 is
                                // set. The UPDATE below changes only existing rows, so this step
                                // is what lets it reach every key.
                                sql.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                                sql.Add(" select distinct :pJGBID,a.XLXSJGBYZZ4_XLXHID, a.XLXSJGBYZZ4_DYDJID, a.XLXSJGBYZZ4_XXJGID, a.XLXSJGBYZZ4_ZXJMSX,a.XLXSJGBYZZ4_ZXJMXX,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                                sql.Add(" from XLXSJGBYZZ4 a");
                                sql.Add(" where a.XLXSJGBYZZ4_JGBID = :pJGBID ");
                                // The YZID <> :pYZID test finds keys that have other factors, and
                                // the NOT EXISTS skips keys that already have this one. DISTINCT
                                // turns a key with several other factors into a single insert.
                                sql.Add("   and a.XLXSJGBYZZ4_YZID<>:pYZID");
                                sql.Add("   and not exists(select 1 from XLXSJGBYZZ4 b where b.XLXSJGBYZZ4_JGBID=:pJGBID and b.XLXSJGBYZZ4_XLXHID=a.XLXSJGBYZZ4_XLXHID and b.XLXSJGBYZZ4_DYDJID=a.XLXSJGBYZZ4_DYDJID ");
                                sql.Add("                    and b.XLXSJGBYZZ4_XXJGID=a.XLXSJGBYZZ4_XXJGID and b.XLXSJGBYZZ4_ZXJMSX=a.XLXSJGBYZZ4_ZXJMSX  and b.XLXSJGBYZZ4_ZXJMXX=a.XLXSJGBYZZ4_ZXJMXX and b.XLXSJGBYZZ4_YZID=:pYZID)");

                                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim(); 
                                sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                sql.ParamByName("pWHR").Value = tSession.UserName;
                                sql.ParamByName("pWHRID").Value = tSession.UserId;
                                sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(sql);

                                sql.Clear();
                                // The UPDATE with FROM limits the change to keys returned by the
                                // filtered subquery a. Flag "Y" adds the value, and any other flag
                                // replaces it.
                                sql.Add("update XLXSJGBYZZ4 set ");
                                if (!strSplit[j].Split("|".ToCharArray())[2].Equals("Y"))
                                    sql.Add(" XLXSJGBYZZ4_YZZ=:pYZZ,");
                                else
                                    sql.Add(" XLXSJGBYZZ4_YZZ=XLXSJGBYZZ4_YZZ+:pYZZ,");
                                sql.Add(" XLXSJGBYZZ4_WHR=:pWHR,XLXSJGBYZZ4_WHRID=:pWHRID,XLXSJGBYZZ4_WHSJ=:pWHSJ");
                                sql.Add(" from");
                                sql.Add(" (select  XLXSJGBYZZ4_XLXHID as XLXHID, XLXSJGBYZZ4_DYDJID as DYDJID, XLXSJGBYZZ4_XXJGID as XXJGID, XLXSJGBYZZ4_ZXJMSX as ZXJMSX, XLXSJGBYZZ4_ZXJMXX as ZXJMXX");
                                sql.Add("    from XLXSJGBYZZ4");
                                sql.Add(" left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ4_XLXHID");
                                sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ4_DYDJID");
                                sql.Add(" where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");

                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        sql.Add(" and XLXSJGBYZZ4_XLXHID like :pXLXHID ");
                                        sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                                    }
                                    else
                                        sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    sql.Add(" and XLXSJGBYZZ4_DYDJID = :pDYDJID ");
                                    sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    sql.Add(" and XLXSJGBYZZ4_XXJGID like :pXLJGID ");
                                    sql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and XLXSJGBYZZ4_ZXJMXX >= :pZXJMSDY ");
                                    sql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and XLXSJGBYZZ4_ZXJMXX <= :pZXJMSXY ");
                                    sql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and XLXSJGBYZZ4_ZXJMSX >= :pZXJMZDY ");
                                    sql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                                }
                                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                                {
                                    sql.Add(" and XLXSJGBYZZ4_ZXJMSX <= :pZXJMZXY ");
                                    sql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                                }
                                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ4_DYDJID,' '))");
                                        sql.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        sql.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ4_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ4_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        sql.Add("     )");
                                        sql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }

                                }
                                sql.Add(" ) a");
                                // Ties each target row to a key in a on all five key columns and
                                // to this factor, so only that factor's value changes.
                                sql.Add(" where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                                sql.Add("   and XLXSJGBYZZ4_XLXHID=a.XLXHID and  XLXSJGBYZZ4_DYDJID=a.DYDJID and XLXSJGBYZZ4_XXJGID=a.XXJGID and XLXSJGBYZZ4_ZXJMSX=a.ZXJMSX and XLXSJGBYZZ4_ZXJMXX=a.ZXJMXX ");

                                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim(); 
                                sql.ParamByName("pYZID").Value = strSplit[j].Split("|".ToCharArray())[0].Trim();
                                sql.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(strSplit[j].Split("|".ToCharArray())[1], 0);
                                sql.ParamByName("pWHR").Value = tSession.UserName;
                                sql.ParamByName("pWHRID").Value = tSession.UserId;
                                sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(sql);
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

            // The grid is rebuilt whether the batch was committed or rolled back.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Chooses how the detail page opens. YCLQDCXWSZ mode always opens it for viewing. CLYLZDDH
        /// mode edits with a factor that is actually stored for the row, or views when GetCLFirstYZ
        /// finds none, as for a placeholder row. Otherwise the row is edited with its minYZID.
        /// </summary>
        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                OpenInfo(TPageCallAction.View, "Y");
            else if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                //流转单跳转过来时，按该记录已存在的第一个因子打开详情
                string sYZ = GetCLFirstYZ();
                if (!sYZ.Equals(""))
                {
                    OpenInfo(TPageCallAction.Edit, "N",sYZ);
                }
                else
                {
                    //未发现存在的因子则以查看方式打开
                    OpenInfo(TPageCallAction.View, "Y");
                }
            }
            else
                OpenInfo(TPageCallAction.Edit, "N");
        }

        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            // Refreshes the grid through the paging handler, which rebuilds the SQL before
            // rebinding.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Opens the batch-setting dialog for the queried JGBID; an empty JGBID stops with a
        /// message. txtTJYZValue is emptied first so that btnRefresh1_Click cannot reapply an
        /// earlier batch. The dialog receives the client IDs of that field and of btnRefresh1,
        /// along with the checked row indexes, TJYS "4" and the TJYZID parameter.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            txtTJYZValue.Value = "";

            TPageParams newParam = new TPageParams();
            newParam.UrlPath = "CLQDYZ_PLSZList.aspx";
            newParam.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            newParam.AddString("SelIndexs", grdContentGrid.CheckedRowIndexs);
            newParam.AddString("TJYZValueCID", txtTJYZValue.ClientID);
            newParam.AddString("btnRefresh1CID", btnRefresh1.ClientID);
            newParam.AddString("TJYS", "4");
            newParam.AddString("YZID", PageParam.GetRTrimString("TJYZID"));
            OpenDialog(newParam);
        }

        protected void btnPLSZ_MenuItemClick(object sender, string ItemIndex)
        {
            // Every item needs a prior query, detected by a non-empty txtTJYZList. DRWJ, LMDR and
            // LMFW open the same import page and differ only in the DRFS value. XHDYDR opens
            // TZYZJJ4_PLSZInfo.aspx in Add mode with the factor list. Each gives
            // OpenDialogClickBtn the client ID of btnRefresh2, and an unknown item does nothing.
            switch (ItemIndex)
            {
                case "DRWJ":
                    InitEntityByCondition();
                    if (txtTJYZList.Value.Trim().Equals(""))
                    {
                        ShowMessage("请先查询调价表！");
                        return;
                    }
                    TPageParams newParam = new TPageParams();
                    newParam.UrlPath = "TZYZJJ4_DRInfo.aspx";
                    newParam.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    newParam.AddString("DRFS", "DRWJ");
                    OpenDialogClickBtn(newParam, btnRefresh2.ClientID);
                    break;
                case "LMDR":
                    InitEntityByCondition();
                    if (txtTJYZList.Value.Trim().Equals(""))
                    {
                        ShowMessage("请先查询调价表！");
                        return;
                    }
                    TPageParams newParam1 = new TPageParams();
                    newParam1.UrlPath = "TZYZJJ4_DRInfo.aspx";
                    newParam1.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    newParam1.AddString("DRFS", "LMDR");
                    OpenDialogClickBtn(newParam1, btnRefresh2.ClientID);
                    break;
                case "LMFW":
                    InitEntityByCondition();
                    if (txtTJYZList.Value.Trim().Equals(""))
                    {
                        ShowMessage("请先查询调价表！");
                        return;
                    }
                    TPageParams newParam2 = new TPageParams();
                    newParam2.UrlPath = "TZYZJJ4_DRInfo.aspx";
                    newParam2.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    newParam2.AddString("DRFS", "LMFW");
                    OpenDialogClickBtn(newParam2, btnRefresh2.ClientID);
                    break;
                case "XHDYDR":
                    if (txtTJYZList.Value.Trim().Equals(""))
                    {
                        ShowMessage("请先查询调价表！");
                        return;
                    }
                    InitEntityByCondition();
                    TPageParams pTPageParams = new TPageParams();
                    pTPageParams.UrlPath = "TZYZJJ4_PLSZInfo.aspx";
                    pTPageParams.AddString("XLXSJGBYZZ4_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                    pTPageParams.AddString("TJYZList", this.txtTJYZList.Value.Trim());
                    pTPageParams.CallAction = TPageCallAction.Add;
                    OpenDialogClickBtn(pTPageParams, btnRefresh2.ClientID);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes, after confirmation, every stored row that matches the current query conditions,
        /// not only the rows on the visible grid page. Confirmation takes two requests. The first
        /// click finds no stored answer, so it asks and returns. A later request finds "Y" or "N",
        /// clears it, and either deletes or stops.
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            string sConfirmID = "IsQD";

            string sMessage = "将删除所有当前查询结果记录，是否继续？";

            Confirm.Register(sConfirmID, sMessage);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue(sConfirmID).Trim().Equals(""))
            {
                Confirm.Ask(sConfirmID);
            }
            else if (Confirm.GetValue(sConfirmID).Trim().Equals("N"))
            {
                //确认页面处理之后还是要运行清除，否则确认记录一直在
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue(sConfirmID).Trim().Equals("Y"))
                {
                    Confirm.Clear();//确认页面处理之后还是要运行清除，否则确认记录一直在
                }

                // The factor-list check comes after the answer is cleared, so a confirmed delete
                // without a prior query only shows a message.
                if (txtTJYZList.Value.Trim().Equals(""))
                {
                    ShowMessage("请先查询调价表！");
                    return;
                }

                InitEntityByCondition();
                //执行删除操作
                TDatabase db = TContextDatabases.GetDatabase("DBERP");

                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add("delete from XLXSJGBYZZ4");
                sql.Add(" where 1=1 and  XLXSJGBYZZ4_JGBID = :pJGBID ");

                sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim(); 

                if (!CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                {
                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                    {
                        sql.Add(" and XLXSJGBYZZ4_XLXHID like :pXLXHID ");
                        sql.ParamByName("pXLXHID").Value = "%" + CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                    {
                        sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_XLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim()));
                    }
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                {
                    sql.Add(" and XLXSJGBYZZ4_DYDJID = :pDYDJID ");
                    sql.ParamByName("pDYDJID").Value = CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                }
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                {
                    sql.Add(" and XLXSJGBYZZ4_XXJGID like :pXLJGID ");
                    sql.ParamByName("pXLJGID").Value = "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%";
                }
                string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
                if (!string.IsNullOrEmpty(sYZIDList))
                {
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ4_YZID", sYZIDList));
                }
                if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSJGBYZZ4_ZXJMXX >= :pZXJMSDY ");
                    sql.ParamByName("pZXJMSDY").Value = CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSJGBYZZ4_ZXJMXX <= :pZXJMSXY ");
                    sql.ParamByName("pZXJMSXY").Value = CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSJGBYZZ4_ZXJMSX >= :pZXJMZDY ");
                    sql.ParamByName("pZXJMZDY").Value = CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim();
                }
                if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
                {
                    sql.Add(" and XLXSJGBYZZ4_ZXJMSX <= :pZXJMZXY ");
                    sql.ParamByName("pZXJMZXY").Value = CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim();
                }

                // In CLYLZDDH mode only rows whose XLXHID is on the form are deleted, using the
                // same blank-DYDJID rule as GetSQL.
                if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                {
                    sql.Add(" and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ4_XLXHID "
                        + " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ4_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ4_DYDJID end) ");
                    sql.ParamByName("pSQDH").Value = CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                }
                if (!CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                {
                    // This expression reproduces, inside the DELETE, the CPMLID the grid shows. It
                    // takes the exact-DYDJID entry first and otherwise the blank-DYDJID entry,
                    // keeps it only if XLXSCPML has that ID, and gives a single space when nothing
                    // is found. MAX turns each subquery into a single value, and "空" then matches
                    // rows whose expression is blank.
                    string sCPMLExpr = " isnull((select max(XLXSCPML_CPMLID) from XLXSCPML where XLXSCPML_CPMLID = isnull("
                        + "(select max(AA.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML AA where AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(XLXSJGBYZZ4_DYDJID, ' ')),"
                        + "(select max(BB.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML BB where BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '))),' ') ";
                    if (CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                    {
                        sql.Add(" and" + sCPMLExpr + "= ' ' ");
                    }
                    else
                    {
                        sql.Add(" and" + sCPMLExpr + "= :pCPMLID ");
                        sql.ParamByName("pCPMLID").Value = CurQueryEntity.FieldByName("CPMLID").Value;
                    }
                }
                db.ExecSQL(sql);

                moduleGV_PageIndexChanging(null, null);
            }
        }

        /// <summary>
        /// After the same two-step confirmation, this handler saves nothing itself. It emits client
        /// script that clicks the button in the opening window whose client ID arrived as
        /// btnRefreshTBCID, and then closes this dialog. The names in the question come from the
        /// XLJGBMC and XLJGBTJYZMC parameters.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string sConfirmID = "IsQD";

            string sMessage = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的"+ PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";

            Confirm.Register(sConfirmID, sMessage);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue(sConfirmID).Trim().Equals(""))
            {
                Confirm.Ask(sConfirmID);
            }
            else if (Confirm.GetValue(sConfirmID).Trim().Equals("N"))
            {
                //确认页面处理之后还是要运行清除，否则确认记录一直在
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue(sConfirmID).Trim().Equals("Y"))
                {
                    Confirm.Clear();//确认页面处理之后还是要运行清除，否则确认记录一直在
                }
                //执行保存并重算
                DialogOperationScript script = new DialogOperationScript(this);
                //点击父窗口的重算按钮
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshTBCID"));
                script.CloseSelf();
                script.Execute();
            }
        }

        /// <summary>
        /// 同步价格表因子至报价因子调价表
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            // Copies this JGBID's rows for the TJYZID factor into XLXSBJDYZZ7. The target factor
            // is looked up among all XLXSTZYZ rows with MXBH 'BJD' and TJYS '7', with no JGBID
            // filter. If there are none, a message is shown; if exactly one, the copy runs after
            // confirmation; if several, TZYZBJ_YZXZInfo.aspx opens so the user can pick one.
            InitEntityByCondition();
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            #region 判断是否存在价格表因子报价单因子形式的调价因子，如果存在唯一则直接同步，存在多个则打开同步界面由业务确认要同步到哪个调价因子
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = '7' ");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count == 0)
            {
                ShowMessage("不存在调价因素为【7|型号&电压等级&芯线结构&主芯截面范围】的报价单调价因子！");
                return;
            }
            // With a single target, the confirmation spans two requests and the lookup runs again
            // on the second. The copy happens only if that lookup again finds exactly one row.
            if (ds.Tables[0].Rows.Count == 1)
            {
                string sYZJGB = PageParam.GetRTrimString("TJYZID");
                string sYZMC = CLQDYZList.GetFactorName(sYZJGB, "JZJ");

                string sConfirmInfo = "将同步【" + sYZMC + "】价格表因子调价表数据至【" + ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim() + "】报价单因子调价表，是否确认？";

                Confirm.Register("IsQD", sConfirmInfo);
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    //同步页面处理之后还是要运行清除，否则同步记录一直在
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    //同步页面处理之后还是要运行清除，否则同步记录一直在
                    Confirm.Clear();
                    try
                    {
                        db.BeginTrans();
                        //同步删除之前的记录
                        sql.Clear();
                        // The sync replaces rather than merges. All XLXSBJDYZZ7 rows of the target
                        // JGBID and YZID are deleted. Every XLXSJGBYZZ4 row of the current JGBID
                        // for the TJYZID factor is then copied with the target's JGBID and YZID
                        // and new maintainer fields. The grid's filters play no part, and both
                        // steps share one transaction.
                        sql.Add(" delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID = :pYZID ");
                        sql.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        sql.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        db.ExecSQL(sql);

                        //同步之前的记录
                        sql.Clear();
                        sql.Add(" insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                        sql.Add(" select :XLXSBJDYZZ7_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,:XLXSBJDYZZ7_YZID,XLXSJGBYZZ4_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ from XLXSJGBYZZ4 ");
                        sql.Add(" where XLXSJGBYZZ4_JGBID = :XLXSJGBYZZ4_JGBID and XLXSJGBYZZ4_YZID = :XLXSJGBYZZ4_YZID ");
                        sql.ParamByName("XLXSBJDYZZ7_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        sql.ParamByName("XLXSBJDYZZ7_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        sql.ParamByName("XLXSJGBYZZ4_JGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        sql.ParamByName("XLXSJGBYZZ4_YZID").Value = sYZJGB;

                        sql.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJDYZZ7_WHSJ").Value = System.DateTime.Now;
                        db.ExecSQL(sql);


                        db.CommitTrans();
                        ShowMessage("同步成功！");
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                        db.RollbackTrans();
                    }
                }
            }
            else if (ds.Tables[0].Rows.Count > 1)
            {
                // With several targets, the dialog receives the JGBID, the source factor ID, its
                // name from CLQDYZList.GetFactorName, and LY "JGB".
                string sYZJGB = PageParam.GetRTrimString("TJYZID");
                string sYZMC = CLQDYZList.GetFactorName(sYZJGB, "JZJ");
                //打开弹框同步到报价单因子调价表 TZYZBJ_YZXZInfo.aspx
                TPageParams pTPageParams = new TPageParams();
                pTPageParams.UrlPath = "TZYZBJ_YZXZInfo.aspx";
                pTPageParams.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                pTPageParams.AddString("TJYZID", sYZJGB);
                pTPageParams.AddString("TJYZMC", sYZMC);
                pTPageParams.AddString("LY", "JGB");
                OpenDialog(pTPageParams);
            }
            #endregion

        }
        #endregion
    }
}
