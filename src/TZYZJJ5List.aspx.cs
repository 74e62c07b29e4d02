/*
 * Shows adjustment factor values from XLXSJGBYZZ5 as a pivoted grid, with one row per model,
 * voltage and set of four range bounds, and one numeric column per factor row found in XLXSTZYZ
 * for the queried JGBID. Page_Load hands the grid, the two entities and the edit and query page
 * targets to SingleGridBase, fills the query entity from page parameters on first load, and runs
 * the query when a JGBID was passed or IsDefaultExecute is set. Each query calls GetSQL, which
 * first calls InitGridView to load the factors into dsTJYS1, add one column per factor and refresh
 * the two hidden fields. The column loops in the SQL then read dsTJYS1. When the query carries a
 * CLYLZDDH value, rows are limited to the models and voltages on that request, request lines with
 * no stored row get a zero-range filler row, and copy, edit, delete and view are disabled. Row
 * links, double-click and the toolbar buttons open TZYZJJ5Info.aspx or TZYZJJ5_AXHKCInfo.aspx,
 * passing the composite row key and the factor list.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// SingleGridBase drives query, delete, paging and row binding. This class overrides those
    /// hooks to supply the pivot SQL, the composite-key delete and the per-row link parameters.
    /// </summary>
    public class TZYZJJ5List : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected Table Table1;
        protected gtButton btnRefresh;
        protected gtToolButton btnOpenAxhkcInfo;
        protected gtToolButton btnSyncToPriceTable;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the YZID of the first factor row that InitGridView read, ordered by YZID and then
        /// XSXH. It feeds :pFirstYZID for filler rows and is passed on to the child pages. It is
        /// only written when at least one factor row exists, so with none it keeps its posted
        /// value.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the factor list as "YZID|name(unit)" entries joined by commas with no trailing
        /// comma. InitGridView rebuilds it on every query, GetSQL turns it into the YZID filter
        /// through TZYZBJAInfo.GetYZIDList, and it is passed to every opened page.
        /// </summary>
        protected HiddenField txtTJYZList;

        /// <summary>
        /// Carries QuerySelSql, DeleteSql and the Param collection. GetSQL and BeforeDelete add
        /// named parameters to Param before the base class executes the statement.
        /// </summary>
        private CableFactorValue entity = new CableFactorValue();
        private CableVoltageSectionEntity queryentity = new CableVoltageSectionEntity();
        /// <summary>
        /// Starts with no tables. GetSQL reads Tables[0] in its column loops, so the field is only
        /// usable after InitGridView has replaced it with the factor data set.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        public MasterSingleGrid Master { get { return (MasterSingleGrid)Page.Master; } }

        #region Event Handler
        #region Page
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860058;
            UMName = "按型号电压主芯截面范围总芯数范围调表价";

            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;

            // The base class reads query conditions through CurQueryEntity and runs list and
            // delete SQL through CurEntity. Every FieldByName lookup below reads queryentity.
            this.CurEntity = entity;
            this.CurQueryEntity = queryentity;

            //设置通用打开编辑、查询界面
            this.sURLTarget = "TZYZJJ5Info.aspx";
            this.sQueryURLTarget = "TZYZJJ5Query.aspx";

            //设置通用打开窗体大小
            PageHeight = 600;
            PageWidth = 750;

            //设置平台界面中的DataKeyNames
            this.DataKeyNames = new string[] { "XLXSJGBYZZ5_JGBID", "minYZID", "XLXSJGBYZZ5_XLXHID", "XLXSJGBYZZ5_DYDJID",
            "XLXSJGBYZZ5_ZXJMSX", "XLXSJGBYZZ5_ZXJMXX", "XLXSJGBYZZ5_ZXSSX", "XLXSJGBYZZ5_ZXSXX"};

            // The data keys set above form the composite row identity: JGBID, model, voltage and
            // the four range bounds, plus minYZID as the factor to open. Every selected-row and
            // DataKeys read below uses these names. The JGBID column is hidden because GetSQL
            // selects the same :pJGBID value into every row.
            grdContentGrid.FindColumnByFieldName("XLXSJGBYZZ5_JGBID").Visible = false;

            // Seeds the query entity only on first load; later postbacks keep whatever the query
            // dialog set. Without a JGBID parameter, GetDefaultJGBID supplies the smallest
            // matching JGBID, or "" when none exists.
            if (!Page.IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                { CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID"); }
                else 
                {CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID(); }

                // ContainsKey copies XLXHID even when it is blank. The check further down assigns
                // the same non-empty value again.
                if (PageParam.ContainsKey("XLXHID"))
                { CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID"); }
                if (PageParam.ContainsKey("DYDJID"))
                { CurQueryEntity.FieldByName("DYDJID").Value = PageParam.GetRTrimString("DYDJID"); }
                // A non-empty SQDH becomes CLYLZDDH. That switches GetSQL to its request-based
                // union and makes InitControl disable the row buttons.
                if (!PageParam.GetRTrimString("SQDH").Equals(""))
                {CurQueryEntity.FieldByName("CLYLZDDH").Value = PageParam.GetRTrimString("SQDH").Trim(); }
                if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                { CurQueryEntity.FieldByName("XLXHID").Value = PageParam.GetRTrimString("XLXHID"); }
            }

            CanDeleteCheckedRows = true;

            //init page
            InitPage();

            // Queries at once when a JGBID was passed or IsDefaultExecute is set. Otherwise the
            // grid stays unbound and New and Copy only show an alert until a query sets their
            // OpenCardForm script.
            if (!Page.IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                { Master_OnStandardQuery(null, null); }
                else
                {
                    if (IsDefaultExecute)
                    {
                        Master_OnStandardQuery(null, null);
                    }
                    else
                    {
                        // Runs with the default JGBID, so the sync button can still appear before
                        // any query when XLJGBID is passed and the JGBID parameter equals that
                        // default.
                        setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        #endregion

        #region Query
        /// <summary>
        /// Steps run in this order: SQL and factor columns are built, the base query runs, then the
        /// grid is bound. New and Copy become usable only when a JGBID is set. Finally the button
        /// rights and the new-form parameters are refreshed from the hidden fields that GetSQL has
        /// just rewritten.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            // Binds explicitly after the base query, so the grid shows the pivot SQL assigned just
            // above.
            entity.GridDataBind(grdContentGrid, tSession);

            // An empty JGBID yields no rows and no target table for new entries, so New and Copy
            // get an alert script instead of opening the card form.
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

            setBtnVisibled(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            //设置界面按钮使用权限
            InitControl();

            //设置查询传递参数
            TPageParams pageParams = new TPageParams();
            // The new-entry form gets the queried JGBID, the current factor list and first factor,
            // and XLXHID only when it was passed as a page parameter.
            pageParams.AddString("XLXSJGBYZZ5_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
            {
                pageParams.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            }

            //设置新建传递参数
            SetNewFormParam(pageParams);
        }

        #endregion


        /// <summary>
        /// Removes every stored factor row of the selected group, meaning all YZIDs that the
        /// JGBID's factor list contains, rather than a single YZID. The list comes fresh from the
        /// database through GetJoinYZID, not from the posted hidden field.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref Boolean ActionIsDone)
        {
            string sJoinYZID = GetJoinYZID(grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_JGBID"].ToString().Trim());
            
            // A blank voltage is sent as a single space and compared through isnull(...,' '). For
            // example, a selected DYDJID of "" becomes " " and matches rows stored with ' '.
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID " +
                " and XLXSJGBYZZ5_XLXHID=:XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=isnull(:XLXSJGBYZZ5_DYDJID,' ') " +
                " and XLXSJGBYZZ5_ZXJMSX=:XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:XLXSJGBYZZ5_ZXJMXX " +
                " and XLXSJGBYZZ5_ZXSSX=:XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:XLXSJGBYZZ5_ZXSXX and " +
                CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", sJoinYZID);
            entity.Param.Add("XLXSJGBYZZ5_JGBID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_XLXHID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_DYDJID", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_ZXSSX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_ZXSSX"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZ5_ZXSXX", grdContentGrid.SelectedDataKey["XLXSJGBYZZ5_ZXSXX"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Stops with false when the base delete reports failure. Otherwise it rebuilds the SQL,
        /// because the factor set and hidden fields are regenerated, rebinds the grid and clears
        /// the selection so no stale key stays selected.
        /// </summary>
        protected override bool Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            if (base.Master_AfterDeleteAction(sender, e) == false)
            { return false; }

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Fills LinkPageParam with the row's composite key before the base handler runs for the
        /// same row. minYZID is passed as the YZID to open, so a row with several factors opens on
        /// its smallest YZID.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //通过RowDataBound事件设置ContentGrid的LinkPageParam
                LinkPageParam.AddString("XLXSJGBYZZ5_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_ZXSSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_ZXSSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_ZXSXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZ5_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// The page and its entity are recreated on each request, so QuerySelSql is assigned again
        /// before the base handler rebinds the new page. The selection is cleared because the row
        /// index would point into a different page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region Private Function
        //设置界面按钮使用权限
        private void InitControl()
        {
            // In request mode the Right* flags are turned off on first load only, while the
            // standard buttons are disabled on every call. Outside request mode the four buttons
            // are re-enabled on each query.
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())) //处理临时申请单
            {
                if (!Page.IsPostBack)
                {
                    Master.RightCopyBtn = false;
                    Master.RightViewBtn = false;
                    Master.RightEditBtn = false;
                    Master.RightDeleteBtn = false;
                }

                Master.StandardCopyButton.Enabled = false;
                Master.StandardEditButton.Enabled = false;
                Master.StandardDeleteButton.Enabled = false;
                Master.StandardViewButton.Enabled = false;
            }
            else
            {
                Master.StandardCopyButton.Enabled = true;
                Master.StandardEditButton.Enabled = true;
                Master.StandardDeleteButton.Enabled = true;
                Master.StandardViewButton.Enabled = true;
            }
        }

        private void setBtnVisibled(string sJGBID)
        {
            // The sync button shows only when an XLJGBID parameter exists and the queried JGBID is
            // still the one passed in. For example, if the page opened with JGBID A and the user
            // queries B, the button is hidden.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID))
                btnSyncToPriceTable.Visible = true;
            else 
                btnSyncToPriceTable.Visible = false;
        }


        /// <summary>
        /// The inner query groups XLXSJGBYZZ5 rows by model, voltage and range bounds, and pivots
        /// each factor into a sum(CASE) column. For example, with factors 01 and 02, a group
        /// holding rows (01, 3.5) and (02, 10) yields TZYZ_01=3.5, TZYZ_02=10 and minYZID=01. A
        /// factor missing from a group yields 0.
        /// </summary>
        private string GetSQL()
        {
            InitEntityByCondition();

            // Must run before the column loops and before GetYZIDList below, because it loads
            // dsTJYS1 and rewrites txtTJYZList and txtFirstYZID.
            InitGridView();
            // An empty result leaves out every YZID filter below, so rows are then not restricted
            // by factor.
            string sJoinYZID = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            
            StringBuilder strSqlText = new StringBuilder();

            // The queried JGBID is selected as a constant, so every row, including request filler
            // rows, carries it as its hidden key column.
            strSqlText.AppendLine(" select :pJGBID as XLXSJGBYZZ5_JGBID, XLXSJGBYZZ5_XLXHID as XLXHID,XLXSJGBYZZ5_DYDJID as DYDJID,  ");
            strSqlText.AppendLine(" XLXSJGBYZZ5_ZXJMSX as ZXJMSX, XLXSJGBYZZ5_ZXJMXX as ZXJMXX,XLXSJGBYZZ5_ZXSSX as ZXSSX, XLXSJGBYZZ5_ZXSXX as ZXSXX, ");
            strSqlText.AppendLine(" XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, ");
            strSqlText.AppendLine(" XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX,XLXSJGBYZZ5_ZXSXX ");
            strSqlText.AppendLine(" ,minYZID");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count ; i++)
            {
                strSqlText.AppendLine(string.Format(",TZYZ_{0}",dsTJYS1.Tables[0].Rows[i][0].ToString().Trim() ));
            }
            strSqlText.AppendLine(" from ");
            strSqlText.AppendLine(" ( ");
            strSqlText.AppendLine(" select  XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX,XLXSJGBYZZ5_ZXSXX,min(XLXSJGBYZZ5_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                strSqlText.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ5_YZID WHEN '{0}' THEN XLXSJGBYZZ5_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // Request mode replaces the table with a union. The first part holds stored rows whose
            // model is on the request and whose voltage matches, where a blank stored voltage
            // matches any request voltage. The second part turns request lines with no stored row
            // into rows with zero bounds, YZID :pFirstYZID and value 0. For example, a request
            // line for model M and voltage V with nothing stored shows as one row M/V/0/0/0/0 with
            // all factor columns 0.
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())) //处理临时申请单
            {
                strSqlText.AppendLine("  from (  ");
                strSqlText.AppendLine("  select :pJGBID as  XLXSJGBYZZ5_JGBID,XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX,XLXSJGBYZZ5_ZXSXX, ");
                strSqlText.AppendLine("  XLXSJGBYZZ5_YZID,XLXSJGBYZZ5_YZZ  from XLXSJGBYZZ5 where  XLXSJGBYZZ5_JGBID = :pJGBID  ");
                strSqlText.AppendLine("  and exists(select 1 from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ5_XLXHID" +
                    " and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ5_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ5_DYDJID end ) ");
                if (!String.IsNullOrEmpty(sJoinYZID))
                {
                    strSqlText.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", sJoinYZID));
                }

                // union, not union all, drops identical rows from the two parts before grouping.
                strSqlText.AppendLine("  union  ");
                strSqlText.AppendLine("  select :pJGBID as  XLXSJGBYZZ5_JGBID, XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ5_XLXHID,XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ5_DYDJID, ");
                strSqlText.AppendLine("  0 as XLXSJGBYZZ5_ZXJMSX,0 as XLXSJGBYZZ5_ZXJMXX,0 as XLXSJGBYZZ5_ZXSSX,0 as XLXSJGBYZZ5_ZXSXX, ");
                strSqlText.AppendLine("  case when isnull(XLXSJGBYZZ5_YZID,' ') = ' ' then  :pFirstYZID else  XLXSJGBYZZ5_YZID end as XLXSJGBYZZ5_YZID,isnull(XLXSJGBYZZ5_YZZ,0) as XLXSJGBYZZ5_YZZ  ");
                entity.Param.Add("pFirstYZID", txtFirstYZID.Value.Trim());
                strSqlText.AppendLine("   from XLXSBJYLZDMX   ");
                strSqlText.AppendLine("   left join XLXSJGBYZZ5   ");
                strSqlText.AppendLine("   on XLXSBJYLZDMX_XLXHID = XLXSJGBYZZ5_XLXHID and XLXSBJYLZDMX_DYDJID = case when isnull(XLXSJGBYZZ5_DYDJID,' ') = ' ' then XLXSBJYLZDMX_DYDJID else XLXSJGBYZZ5_DYDJID end    ");
                strSqlText.AppendLine("   and XLXSJGBYZZ5_JGBID = :pJGBID   ");
                if (!String.IsNullOrEmpty(sJoinYZID))
                {
                    strSqlText.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", sJoinYZID));
                }
                // Keeping only rows whose left-joined YZID is null or blank leaves the unmatched
                // request lines, so the CASE above yields :pFirstYZID and isnull yields 0 for
                // them.
                strSqlText.AppendLine("  where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ5_YZID,' ') = ' '  ");
                strSqlText.AppendLine("  ) YZZ5 ");
                entity.Param.Add("pSQDH", CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
            }
            else
                strSqlText.AppendLine(" from XLXSJGBYZZ5 ");
            // Without a JGBID the where clause matches nothing. The grid then binds empty, but the
            // factor columns are still built.
            if (String.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                strSqlText.AppendLine(" where 1<>1 ");
            }
            else
            {
                strSqlText.AppendLine(" where XLXSJGBYZZ5_JGBID = :pJGBID ");
            }
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            if (!String.IsNullOrEmpty(sJoinYZID))
            {
                strSqlText.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", sJoinYZID));
            }
            // Each range condition is skipped when it is "" or "0", so 0 cannot act as a bound.
            // The ZXJMS pair limits ZXJMXX, the ZXJMZ pair limits ZXJMSX, and the ZXS pairs do the
            // same for ZXSXX and ZXSSX. For example, ZXJMSDY=10 and ZXJMSXY=50 keep rows with
            // ZXJMXX from 10 to 50 inclusive.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXJMXX >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXJMXX <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXJMSX >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXJMSX <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXSSDY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXSSDY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXSXX >= :pZXSSDY ");
                entity.Param.Add("pZXSSDY", CurQueryEntity.FieldByName("ZXSSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXSSXY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXSSXY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXSXX <= :pZXSSXY ");
                entity.Param.Add("pZXSSXY", CurQueryEntity.FieldByName("ZXSSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXSZDY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXSZDY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXSSX >= :pZXSZDY ");
                entity.Param.Add("pZXSZDY", CurQueryEntity.FieldByName("ZXSZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXSZXY").Value.ToString().Trim() != "0"
                && CurQueryEntity.FieldByName("ZXSZXY").Value.ToString().Trim() != "")
            {
                strSqlText.AppendLine(" and XLXSJGBYZZ5_ZXSSX <= :pZXSZXY ");
                entity.Param.Add("pZXSZXY", CurQueryEntity.FieldByName("ZXSZXY").Value.Trim());
            }
            // Rows that differ only in YZID collapse into one grid row here, which is what lets
            // the CASE sums spread their values across the factor columns.
            strSqlText.AppendLine(" group by XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID,XLXSJGBYZZ5_ZXJMXX, XLXSJGBYZZ5_ZXJMSX,XLXSJGBYZZ5_ZXSSX,XLXSJGBYZZ5_ZXSXX ");
            strSqlText.AppendLine(" ) a ");
            strSqlText.AppendLine(" where 1=1 ");
            strSqlText.AppendLine(" order by XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID,XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSXX  ");
            // pJGBID is added once at the end but referenced in several places across the select,
            // union and where clauses.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return strSqlText.ToString();
        }

        /// <summary>
        /// Reads the factors configured for one JGBID under the fixed MXBH and TJYS filters. A
        /// TJYZID page parameter narrows this to the listed YZIDs. The YZID, XSXH ordering decides
        /// which factor InitGridView stores as the first one.
        /// </summary>
        private DataSet OpenTJYZDataSet(string sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='5' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = sJGBID;
            return db.OpenDataSet(sql);
        }

        /// <summary>
        /// Gives the same unit suffix that InitGridView appends: JJ yields (元), JD or KD yields
        /// (%), anything else yields "". This keeps list strings built here identical in form to
        /// txtTJYZList.
        /// </summary>
        private static string GetDWLX(string sJJFS)
        {
            if (sJJFS.Equals("JJ"))
                return "(元)";
            if (sJJFS.Equals("JD") || sJJFS.Equals("KD"))
                return "(%)";
            return "";
        }

        //根据价格表从数据库获取调价因子ID列表
        private string GetJoinYZID(string sJGBID)
        {
            DataSet ds = OpenTJYZDataSet(sJGBID);
            StringBuilder sbTJYZList = new StringBuilder();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                sbTJYZList.Append(dr["XLXSTZYZ_YZID"].ToString().Trim() + "|" + dr["XLXSTZYZ_YZMC"].ToString().Trim()
                    + GetDWLX(dr["XLXSTZYZ_JJFS"].ToString().Trim()) + ",");
            }
            return TZYZBJAInfo.GetYZIDList(sbTJYZList.ToString().TrimEnd(',').Trim());
        }

        /// <summary>
        /// Adds one right-aligned numeric column per factor, 80 wide, named TZYZ_&lt;YZID&gt; so it
        /// matches the aliases in GetSQL. JJ factors show 5 decimals and all others show 2. The
        /// list field is cleared first and its trailing comma is trimmed at the end.
        /// </summary>
        private void InitGridView()
        {
            DataSet ds = OpenTJYZDataSet(CurQueryEntity.FieldByName("JGBID").Value.Trim());
            dsTJYS1 = ds;
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0) 
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sDWLX = "";
                int iDecimalPlace = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    iDecimalPlace = 5;
                    sDWLX = "(元)";
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") 
                    || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    sDWLX = "(%)";
                }

                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDWLX, iDecimalPlace, 80);

                txtTJYZList.Value = txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + 
                    "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sDWLX + ",";
            }
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }

        /// <summary>
        /// Returns the smallest JGBID with the fixed MXBH and TJYS values, or "" when none exists.
        /// An empty result later leads GetSQL to its match-nothing where clause.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='5' order by XLXSJGB_JGBID");
            DataSet dt = db.OpenDataSet(sql);
            if (dt.Tables[0].Rows.Count > 0)
            {
                return dt.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        //获取处理临时申请单厂家调价策略
        private string GetCLFirstYZ()
        {
            string sJGBID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_JGBID"].ToString().Trim();
            string sXLXHID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_XLXHID"].ToString().Trim();
            string sDYDJID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_DYDJID"].ToString().Trim();
            string sJoinYZID = GetJoinYZID(sJGBID);
            string sSQL = "select XLXSJGBYZZ5_YZID from XLXSJGBYZZ5 where XLXSJGBYZZ5_XLXHID = :pXLXHID "+
                " and XLXSJGBYZZ5_DYDJID = :pDYDJID "+
                " and XLXSJGBYZZ5_JGBID = :pJGBID and " + 
                CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", sJoinYZID);

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sSQL);
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        
        }
        #endregion

        #region Open Form
        //处理临时申请单，默认调价策略
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZJJ5Info.aspx";
            pageParams.AddString("XLXSJGBYZZ5_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_JGBID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_XLXHID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_DYDJID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXSSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXSSX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXSXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_YZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            pageParams.AddString("CLYLZDSQ", sCLYLZDSQ);
            pageParams.CallAction = tpCallAction;

            OpenDialog(pageParams);
        }

        /// <summary>
        /// Same as the overload above, except that the caller supplies the YZID. Double-click
        /// passes the stored YZID found by GetCLFirstYZ.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sCLYLZDSQ, string sYZID)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZJJ5Info.aspx";
            pageParams.AddString("XLXSJGBYZZ5_JGBID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_JGBID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_XLXHID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_DYDJID"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXJMSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXJMXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXSSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXSSX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_ZXSXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim());
            pageParams.AddString("XLXSJGBYZZ5_YZID", sYZID);
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            pageParams.AddString("CLYLZDSQ", sCLYLZDSQ);
            pageParams.CallAction = tpCallAction;

            OpenDialog(pageParams);
        }
        #endregion

        #region Button
        /// <summary>
        /// Takes two round trips. On the first click the answer is empty, so Ask shows the prompt
        /// built from the XLJGBMC and XLJGBTJYZMC parameters. After the reply, N just clears the
        /// answer. Any other non-empty answer clears it for Y, then clicks the opener's button
        /// whose id came in btnRefreshTBCID and closes this dialog. This page performs no sync
        /// itself.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string sMsg = "当前数据将同步至价格表【" + PageParam.GetRTrimString("XLJGBMC") + "】的" + PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";
            Confirm.Register("IsQD", sMsg);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                { Confirm.Clear(); }

                DialogOperationScript js = new DialogOperationScript(this);
                js.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshTBCID"));
                js.CloseSelf();
                js.Execute();
            }
        }

        //编辑价格级设为可编辑
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // Adds a plain bound column plus a matching extended column with Number edit type. The
            // extended entries go in at index 0, so later additions come first in ColumnsEx while
            // Columns grows at the end.
            BoundField bc = new BoundField();
            bc.DataField = sDataField;
            bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bc);

            gtGridView_Column gtc = new gtGridView_Column();
            gtc.DataField = sDataField;
            gtc.EditType = TEditType.Number;
            grdContentGrid.ColumnsEx.Insert(0, gtc);
        }

        //处理GridView列
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Variant with Text edit type and hint display.
            BoundField bc = new BoundField();
            bc.DataField = sDataField;
            bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bc);

            gtGridView_Column gtc = new gtGridView_Column();
            gtc.DataField = sDataField;
            gtc.EditType = TEditType.Text;
            gtc.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gtc);
        }

        //新增列控制浮点数精度(分组后会出现精度丢失)
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Variant used for every factor column. It sets right alignment and a fixed decimal
            // count on the extended column so that summed values display at the requested
            // precision.
            BoundField bc = new BoundField();
            bc.DataField = sDataField;
            bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            bc.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bc);

            gtGridView_Column gtc = new gtGridView_Column();
            gtc.DataField = sDataField;
            gtc.EditType = TEditType.Number;
            gtc.ShowHint = true;
            gtc.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gtc);
        }

        //新增日期列(gridview强制显示带时分格式)
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bc = new BoundField();
            bc.DataField = sDataField;
            bc.HeaderText = HeadText;
            // A full DateTime column gets 125 width, and any other kind gets 72.
            if (DateTimeKind == TDateTimeEditKinds.DateTime)
            {
                bc.ItemStyle.Width = 125;
                bc.HeaderStyle.Width = 125;
            }
            else
            {
                bc.ItemStyle.Width = 72;
                bc.HeaderStyle.Width = 72;
            }
            grdContentGrid.Columns.Add(bc);

            gtGridView_Column gtc = new gtGridView_Column();
            gtc.DataField = sDataField;
            gtc.EditType = TEditType.DateTime;
            gtc.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gtc);
        }

        protected void btnAXHKC_Click(object sender, EventArgs e)
        {
            // Opens TZYZJJ5_AXHKCInfo.aspx in Add mode with the queried JGBID and the current
            // factor list. btnRefresh's client id goes with the call, and btnRefresh_Click re-runs
            // the query and rebuilds the factor columns.
            InitEntityByCondition();
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "TZYZJJ5_AXHKCInfo.aspx";
            pageParams.AddString("XLXSJGBYZZ5_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.CallAction = TPageCallAction.Add;

            OpenDialogClickBtn(pageParams, btnRefresh.ClientID);
        }

        //按型号电压刷新
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            //刷新列
            Master_OnStandardQuery(null, null);
            //刷新GridView数据
            FormAreaUpdate();
        }
        #endregion

        #region GridView Event
        //双击事件
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // In request mode, a selected row that already has a stored factor row opens for
            // editing on that YZID with flag N. Otherwise it opens in Add mode with flag Y, using
            // minYZID, which for filler rows is the first factor. Outside request mode it always
            // edits with minYZID.
            InitEntityByCondition();
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())) //处理临时申请单
            {
                string sCLFirstYZ = GetCLFirstYZ();
                if (!sCLFirstYZ.Equals(""))
                    OpenInfo(TPageCallAction.Edit, "N", sCLFirstYZ);
                else 
                    OpenInfo(TPageCallAction.Add, "Y");
            }
            else
                OpenInfo(TPageCallAction.Edit, "N");
        }

        #endregion
    }
}
