/*
 * Lists the price-adjustment values of one adjustment table in a grid that has one row per
 * combination of key columns and one column per adjustment factor. Page_Load picks the table id
 * (JGBID) and may run the query. Master_OnStandardQuery, paging and the after-delete step all
 * rebuild the SQL through GetSQL. GetSQL first calls InitGridView, which loads the factor list
 * into dsTJYS1, adds a numeric column for each factor and fills the txtTJYZList and txtFirstYZID
 * hidden fields. Those hidden fields then carry the factor list to the row links, the new-form
 * parameters and the delete statement, so GetSQL must run before any of them reads it.
 */
#region 引入名字空间;
using BraraRia.N_MISPRO ;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Text;
#endregion

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJHList : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the id of the first factor row loaded by InitGridView; it is passed on as
        /// FirstYZID to the new form and to each row link.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the loaded factors as "id|name(unit)" pairs joined by commas, for example
        /// "01|A(元),02|B(X)"; GetSQL and BeforeDelete turn it into an id list through
        /// TZYZBJAInfo.GetYZIDList.
        /// </summary>
        protected HiddenField txtTJYZList;

        /// <summary>
        /// Entity that runs the grid query and the delete; GetSQL and BeforeDelete add their named
        /// parameters to entity.Param.
        /// </summary>
        PriceFactorQuote entity = new PriceFactorQuote() ;
        /// <summary>
        /// Query conditions; GetSQL reads JGBID, XLXHID, DYDJID, XLYSID and the range fields from
        /// it.
        /// </summary>
        CablePriceAdjustmentQuery queryentity = new CablePriceAdjustmentQuery() ;
        /// <summary>
        /// 母版
        /// </summary>
        public MasterSingleGrid Master
        {
             // Casts the page's master to MasterSingleGrid so the query, new and copy buttons can
             // be reached.
             get { return (MasterSingleGrid)((Page)this).Master; }
        }

        /// <summary>
        /// Factor rows from the last InitGridView call, with the factor id in column 0; GetSQL
        /// reads it to emit one pivot column per factor, so it is empty until InitGridView has run.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();

        #region 页面事件
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and name identify this page to the base class.
            UMID = 100860135;
            UMName = "按型号电压颜色主芯截面范围报价数量区间加价/报价数量";

		    CurMaster = Master;
            ModuleGV = grdContentGrid;

            CurEntity = entity;
            CurQueryEntity = queryentity;

            // Detail page and query page targets used by the base class; PageHeight and PageWidth
            // size the popup.
            sURLTarget      = "TZYZBJHInfo.aspx";
            sQueryURLTarget = "TZYZBJHQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;
            // A grid row aggregates several stored rows, so its key is the table id plus the seven
            // grouping columns, with minYZID standing in for a single factor id; BeforeDelete and
            // the row links read these keys by name.
            DataKeyNames = new string[] { "XLXSBJDYZZH_JGBID", "minYZID","XLXSBJDYZZH_XLXHID", "XLXSBJDYZZH_DYDJID", "XLXSBJDYZZH_XLYSID", "XLXSBJDYZZH_ZXJMSX", "XLXSBJDYZZH_ZXJMXX", "XLXSBJDYZZH_BJSLSX", "XLXSBJDYZZH_BJSLXX" };

            // The table id is the same for every row, so its column is hidden.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZH_JGBID").Visible = false;
            if (!IsPostBack)
            {
                // On the first request the table id comes from the JGBID URL parameter, or else
                // from GetDefaultJGBID; it is set before base.InitPage runs so that it is already
                // in place there.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }
            base.InitPage();

            if (!IsPostBack)
            {
                // The query runs at once only when a table id was passed in the URL or the module
                // is set to execute by default; a default id picked by GetDefaultJGBID alone does
                // not trigger it.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
                else
                {
                    // Until a query has run, the new and copy buttons only show an alert instead
                    // of opening the card form.
                    Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }
        }

        /// <summary>
        /// 实作查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Builds the SQL before base.Master_OnStandardQuery so that the base query uses this
            // pivot statement.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(grdContentGrid, tSession);
            // With an empty table id the grid stays empty, so new and copy stay blocked; otherwise
            // they open the card form in INSERT or COPY mode.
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

            //页面辅助控件
            InitControl();
            //建立导出Excel参数
            TPageParams PP = new TPageParams();
            // Parameters handed to the new/copy form: the table id, the factor list and the first
            // factor id produced by InitGridView during GetSQL, plus XLXHID when it came in the
            // URL.
            PP.AddString("XLXSBJDYZZH_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            PP.AddString("TJYZList", txtTJYZList.Value.Trim());
            PP.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                PP.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(PP);
        }

        /// <summary>
        /// 删除数据前的删除条件设置
        /// </summary>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // One grid row stands for one stored row per factor, so the delete matches all eight
            // key values and any factor id in the current list; this removes every factor value of
            // the selected combination in one statement.
            string YZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            entity.EntityTable.DeleteSql =
                " delete from XLXSBJDYZZH where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID "+
                " and XLXSBJDYZZH_XLXHID=:XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID=:XLXSBJDYZZH_DYDJID "+
                " and XLXSBJDYZZH_XLYSID=:XLXSBJDYZZH_XLYSID "+
                " and XLXSBJDYZZH_ZXJMSX=:XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:XLXSBJDYZZH_ZXJMXX "+
                " and XLXSBJDYZZH_BJSLSX=:XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:XLXSBJDYZZH_BJSLXX "+
                " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZH_YZID", YZIDList);


            // Key values come from the selected grid row, so a row must be selected before delete;
            // they are trimmed the same way the row links trim them.
            entity.Param.Add("XLXSBJDYZZH_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_XLXHID", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_DYDJID", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_XLYSID", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_XLYSID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_ZXJMXX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_BJSLSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZH_BJSLXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZH_BJSLXX"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除数据后的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // When the base delete step reports failure, the grid is left as it was; otherwise the
            // query is rebuilt and rebound, and the selection is cleared because the deleted row's
            // index no longer points to it.
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        #endregion
        #region 表格事件
        /// <summary>
        /// 表格的数据绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // For each data row, the keys that identify the grouped row are put into LinkPageParam
            // before the base handler runs for that row. minYZID is sent as XLXSBJDYZZH_YZID, and
            // the whole factor list and first id go along with it.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZH_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_XLYSID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_XLYSID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZH_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZH_BJSLXX"].ToString().Trim());
                // minYZID is the lowest factor id found in the group, for example "01" when the
                // row combines factors "01" and "02".
                LinkPageParam.AddString("XLXSBJDYZZH_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging rebinds from QuerySelSql, so the SQL is rebuilt first; the selection is
            // cleared so an old index does not point into the new page.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion
        #region 自定义方法
        /// <summary>
        /// 页面辅助控件
        /// </summary>
        private void InitControl()
        {

        }

        /// <summary>
        /// 实作检查模块
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            // Returns true only when the module is active and the user's right for that module id
            // allows Open.
            int UMID = CMISproConvert.StrToInt(sUMID);
            UserRight MUR = OpRightUtils.GetUserRight(tSession.UserId, UMID);

            return DSActiveModule.IsActiveModule(UMID) && MUR.Open;
        }

        private string GetDefaultJGBID()
        {
            // Picks the lowest JGBID among tables whose MXBH is 'BJD' and TJYS is 'H', the same
            // filter InitGridView uses for factors; it returns "" when none exist.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            tSQL.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='H' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(tSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
        /// <summary>
        /// 获得查询的sql
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            //初始化查询条件
            InitEntityByCondition();
            //初使化网格
            InitGridView();

            string YZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            StringBuilder sb = new StringBuilder();
            // The outer select returns the table id from the :pJGBID parameter rather than from a
            // column, since the inner query does not group by it.
            sb.AppendLine(" select :pJGBID as XLXSBJDYZZH_JGBID, XLXSBJDYZZH_XLXHID as XLXHID,XLXSBJDYZZH_DYDJID as DYDJID,XLYSB_XLYSMC as XLYSMC, ");
            sb.AppendLine(" XLXSBJDYZZH_ZXJMSX as ZXJMSX, XLXSBJDYZZH_ZXJMXX as ZXJMXX,XLXSBJDYZZH_BJSLSX as BJSLSX, XLXSBJDYZZH_BJSLXX as BJSLXX, ");
            sb.AppendLine(" XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_ZXJMSX, XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_BJSLSX,  XLXSBJDYZZH_BJSLXX");
            sb.AppendLine(" ,minYZID");
            // One output column TZYZ_<id> per loaded factor, matching the column names that
            // InitGridView added to the grid.
            for (int j = 0; j < dsTJYS1.Tables[0].Rows.Count; j++)
            {
                sb.AppendLine(string.Format(",TZYZ_{0}",dsTJYS1.Tables[0].Rows[j][0].ToString().Trim()));
            }
            sb.AppendLine(" from ");
            sb.AppendLine(" ( ");
            // Pivot: stored rows are grouped by the key columns, and each factor's value is summed
            // only where YZID equals that factor. For example, the rows (K, 01, 5) and (K, 02, 2)
            // become one row K with TZYZ_01 = 5, TZYZ_02 = 2 and minYZID = 01; a factor with no
            // row gives 0.
            sb.AppendLine(" select  XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLYSB_XLYSMC,XLXSBJDYZZH_ZXJMSX, XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_BJSLXX, XLXSBJDYZZH_BJSLSX, min(XLXSBJDYZZH_YZID) as minYZID ");
            for (int j = 0; j < dsTJYS1.Tables[0].Rows.Count; j++)
            {
                sb.AppendLine(string.Format(",sum(CASE XLXSBJDYZZH_YZID WHEN '{0}' THEN XLXSBJDYZZH_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[j][0].ToString().Trim()));
            }
            sb.AppendLine(" from XLXSBJDYZZH");
            sb.AppendLine(" left join XLYSB on XLYSB_XLYSID = XLXSBJDYZZH_XLYSID ");
            // With no table id the condition 1<>1 returns no rows, yet :pJGBID is still added
            // below because the select list uses it.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sb.AppendLine(" where 1<>1 ");
            }
            else
            {
                sb.AppendLine(" where XLXSBJDYZZH_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJDYZZH_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJDYZZH_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLYSID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJDYZZH_XLYSID = :pXLYSID ");
                entity.Param.Add("pXLYSID", CurQueryEntity.FieldByName("XLYSID").Value.Trim());
            }
            // Limits the rows to the factors shown, so the pivot sums only cover the listed
            // columns.
            if (!string.IsNullOrEmpty(YZIDList))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZH_YZID", YZIDList));
            }
            // Each range filter is skipped when its field is empty or "0", so 0 cannot be used as
            // a bound. The SDY and SXY fields bound ZXJMXX, the ZDY and ZXY fields bound ZXJMSX,
            // and the BJSL fields do the same for BJSLXX and BJSLSX.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_ZXJMXX >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_ZXJMXX <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_ZXJMSX >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_ZXJMSX <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_BJSLXX >= :pBJSLSDY ");
                entity.Param.Add("pBJSLSDY", CurQueryEntity.FieldByName("BJSLSDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_BJSLXX <= :pBJSLSXY ");
                entity.Param.Add("pBJSLSXY", CurQueryEntity.FieldByName("BJSLSXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_BJSLSX >= :pBJSLZDY ");
                entity.Param.Add("pBJSLZDY", CurQueryEntity.FieldByName("BJSLZDY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                sb.AppendLine(" and XLXSBJDYZZH_BJSLSX <= :pBJSLZXY ");
                entity.Param.Add("pBJSLZXY", CurQueryEntity.FieldByName("BJSLZXY").Value.Trim());
            }
            sb.AppendLine(" group by XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLYSB_XLYSMC,XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX, XLXSBJDYZZH_BJSLSX ");
            sb.AppendLine(" ) a ");
            sb.AppendLine(" where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX, XLXSBJDYZZH_BJSLSX  ");
            // Added after the optional parameters; every branch that adds a placeholder also adds
            // its value, so the statement and entity.Param stay in step.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sb.ToString();
        }

        #region 动态添加
        /// <summary>
        /// 初使化表格
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            tSQL.Clear();
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tSQL.Add("  from XLXSTZYZ");
            // Loads the factors of the current table with the same MXBH and TJYS filter as
            // GetDefaultJGBID; a TJYZID URL parameter narrows them to the given ids.
            tSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='H' ");
            tSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
          
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                tSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            tSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH"); 
            tSQL.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds1 = db.OpenDataSet(tSQL);
            // Kept for GetSQL, which builds its pivot columns from the same rows in the same
            // order.
            this.dsTJYS1 = ds1;

            // The list is rebuilt from scratch on each call; txtFirstYZID is only written when at
            // least one factor exists, so with none it keeps its earlier value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string dec = "";
                int nWidth = 2;
                // JJFS picks the unit suffix and decimal places: "JJ" gives "(元)" with 2 places,
                // "MX" or "DX" gives "(X)" with 4 places, and anything else gives "(%)" with 2
                // places.
                if (ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    dec = "(元)";
                    nWidth = 2;
                }
                else if (ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    dec = "(X)";
                    nWidth = 4; 
                }
                else
                {
                    dec = "(%)";
                    nWidth = 2;
                }
                // Calls the (field, header, decimals, width) overload, so nWidth sets the decimal
                // places and 80 the width. "(X)" is dropped from the header but kept in the list,
                // so MX factor "B" shows as "B" while the list holds "02|B(X)".
                AddColumn("TZYZ_" + ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dec.Replace("(X)", ""), nWidth,80);
                txtTJYZList.Value += ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + dec + ",";
            }
            // Removes the trailing comma left by the loop, giving "01|A(元),02|B(X)".
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
        }

        /// <summary>
        /// 在表格里动态添加复选框绑定列
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="Width"></param>
        private void AddColumn(String sDataField, String HeadText, int Width, TEditType CheckBox)
        {
            BoundField strColumn = new BoundField();
            strColumn.DataField = sDataField;
            strColumn.HeaderText = HeadText;
            strColumn.ItemStyle.Width = Width;
            strColumn.HeaderStyle.Width = Width;

            // The bound field is appended to Columns while its gtGridView_Column settings are
            // inserted at the front of ColumnsEx, so ColumnsEx holds these entries in reverse
            // order of addition.
            grdContentGrid.Columns.Add(strColumn);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.CheckBox;
           
            grdContentGrid.ColumnsEx.Insert(0, Column);
        }

        /// <summary>
        /// 添加指定的column列
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, int Width)
        {

            BoundField strColumn = new BoundField();
            strColumn.DataField = sDataField;
            strColumn.HeaderText = HeadText;
            strColumn.ItemStyle.Width = Width;
            strColumn.HeaderStyle.Width = Width;

            grdContentGrid.Columns.Add(strColumn);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            // Read-only text column with hints.
            Column.EditType = TEditType.ReadOnly;
            Column.ShowHint = true; 
            grdContentGrid.ColumnsEx.Insert(0, Column);

        }

        private void AddColumn(String sDataField, String HeadText,int NumberDecimalPlace, int Width)
        {

            BoundField strColumn = new BoundField();
            strColumn.DataField = sDataField;
            strColumn.HeaderText = HeadText;
            strColumn.ItemStyle.Width = Width;
            strColumn.HeaderStyle.Width = Width;
            // Numeric column, right-aligned, whose decimal places come from NumberDecimalPlace;
            // InitGridView uses it for every factor column.
            strColumn.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

            grdContentGrid.Columns.Add(strColumn);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.Number;
            Column.ShowHint = true;
            Column.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, Column);
        }

        private void AddColumn( String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField strColumn = new BoundField();
            strColumn.DataField = sDataField;
            strColumn.HeaderText = HeadText;
            // Date-time columns are 125 wide and date-only columns 72.
            strColumn.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            strColumn.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;

            grdContentGrid.Columns.Add(strColumn);

            gtGridView_Column Column = new gtGridView_Column();
            Column.DataField = sDataField;
            Column.EditType = TEditType.DateTime;
            Column.DateTimeEditKins = DateTimeKind;

            grdContentGrid.ColumnsEx.Insert(0, Column);
        }

        #endregion
        #endregion
    }
}
