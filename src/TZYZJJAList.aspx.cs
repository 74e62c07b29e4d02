/*
 * Shows price-adjustment factor values for one price table as a pivoted grid, with one row per
 * product catalog and spec and one column per factor. Page_Load wires the page into the grid
 * framework, picks the price table id from the JGBID page parameter or from the first matching
 * table, and may run the first query. GetSQL calls InitGridView first, which reads the factor
 * list, adds one grid column per factor, fills dsTJYSA and rebuilds txtTJYZList. GetSQL then emits
 * one summed column per row of that same dataset, so the two must run in that order on every
 * query, page change and post-delete refresh. The delete, the row links and the info dialog all
 * pass the catalog/spec key plus the factor list on to the detail page.
 */
using System;
using System.Web;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.TableCache;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJAList : SingleGridBase
    {
        /// <summary>
        /// Holds the grid's query SQL and its named parameters; GetSQL, BeforeDelete and the row
        /// handlers all add to entity.Param.
        /// </summary>
        private PriceAdjustmentTable entity = new PriceAdjustmentTable();//明细查询控制
        private CatalogSpecPriceAdjustQuery qryEntity = new CatalogSpecPriceAdjustQuery();//采编明细查询控制
        /// <summary>
        /// Starts as a DataSet with no tables, so Tables[0] only exists after InitGridView has
        /// replaced it with the factor query result.
        /// </summary>
        private DataSet dsTJYSA = new DataSet();//调价因子

        protected Table CustomButton;
        protected gtToolButton btnDR;
        protected gtButton btnRefresh2;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Holds the first factor id from the latest InitGridView; it is passed to the new-record
        /// form.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds "YZID|name(unit)" entries joined by commas, rebuilt by each InitGridView; the
        /// delete filter and the detail links derive the factor ids from it.
        /// </summary>
        protected HiddenField txtTJYZList;
        protected HiddenField txtTJYZValue;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860164;
            UMName = "按产品目录规格调表价";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;

            sURLTarget = "TZYZJJAInfo.aspx";
            sQueryURLTarget = "TZYZJJAQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;

            // Rows are keyed by price table, catalog and spec; minYZID is carried along so a link
            // can open one concrete factor record for that row.
            DataKeyNames = new string[] { "XLXSJGBYZZA_JGBID", "XLXSJGBYZZA_CPMLID", "XLXSJGBYZZA_XLGGID", "minYZID" };

            // Every row shows the same queried table id, because GetSQL selects :pJGBID into this
            // column, so the column is hidden.
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZA_JGBID").Visible = false;

            if (!IsPostBack)
            {
                //如果传入了调价表参数，则自动查询调价表
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }

            CanDeleteCheckedRows = true;

            InitPage();
            // Fills the catalog id column's item list from XLXSCPML id/name pairs.
            TGtGridView.SetGrdColItems("DBERP", ContentGrid.FindColumnExByFieldName("XLXSJGBYZZA_CPMLID"), "select XLXSCPML_CPMLID, XLXSCPML_CPMLMC from XLXSCPML ");

            InitControl();
            if (!IsPostBack)
            {
                //第一次自动查询：如果传入了前台页面的参数，则先自动查询基价表民用，否则只有当IsDefaultExecute属性设置为true时，才自动执行默认查询
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        // Until a price table has been queried, New and Copy only alert, because
                        // the card form needs a price table id.
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }          
        }

        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler with null arguments, so the SQL is rebuilt from the
            // current conditions and the selection is cleared before the base handler runs.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 单行查询数据，如果修改了查询语句和然后重新查询时用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL also reloads the factor columns and parameters, so it runs before the base
            // query and the bind.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
            // New and Copy open the card form only when a price table id is present; otherwise
            // they keep the alert.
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

            TPageParams tpInsertAction = new TPageParams();

            // The new form receives the table id, the factor list and the first factor id, taken
            // from the state that the query just rebuilt.
            tpInsertAction.AddString("XLXSJGBYZZA_JGBID",  CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tpInsertAction.AddString("TJYZList", txtTJYZList.Value.Trim());
            tpInsertAction.AddString("FirstYZID", txtFirstYZID.Value.Trim());

            SetNewFormParam(tpInsertAction);
        }

        /// <summary>
        /// 删除明细数据时的处理
        /// </summary>
        /// <param name="db"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The factor ids are derived from the list that the last InitGridView stored in the
            // hidden field.
            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            //只删除系数为调价因子的基础表价值
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZA where XLXSJGBYZZA_JGBID=:XLXSJGBYZZA_JGBID and XLXSJGBYZZA_CPMLID =:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID =:XLXSJGBYZZA_XLGGID  and "
                + CMISproDataBase.GetWhereEqual("XLXSJGBYZZA_YZID", sYZIDList);
            entity.Param.Add("XLXSJGBYZZA_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZA_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZA_CPMLID", ContentGrid.SelectedDataKey["XLXSJGBYZZA_CPMLID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZA_XLGGID", ContentGrid.SelectedDataKey["XLXSJGBYZZA_XLGGID"].ToString().Trim());
            
            base.BeforeDelete(db,ref ActionIsDone);
        }

        /// <summary>
        /// 删除明细数据后的处理
        /// </summary>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is refreshed only when the base delete action reports success; the
            // selection is then cleared because the selected row no longer exists.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;           
            return true;
        }


        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before paging so the new page uses the current conditions and
            // factor columns.
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSJGBYZZA_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZA_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZA_CPMLID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZA_CPMLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZA_XLGGID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZA_XLGGID"].ToString().Trim());
                // minYZID is the smallest factor id among this row's values.
                LinkPageParam.AddString("XLXSJGBYZZA_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 初始化模块控件
        /// </summary>
        private void InitControl()
        {
        }

        /// <summary>
        /// Returns true only when exactly one TJYZID is passed (non-empty and without a comma) and
        /// SQDH is empty; then maintainer and time are selected, grouped and shown as columns. For
        /// example, a single factor id with no SQDH gives true, while two comma-separated ids give
        /// false.
        /// </summary>
        private bool XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && string.IsNullOrEmpty(PageParam.GetRTrimString("SQDH")))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取SQL语句
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            InitEntityByCondition();
            InitGridView();

            string sYZIDList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder strSQL = new StringBuilder();

            // The inner query does not carry the table id, so the outer select fills it back in
            // from the parameter.
            strSQL.AppendLine("select :pJGBID as XLXSJGBYZZA_JGBID,XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID ");
            strSQL.AppendLine(" ,minYZID");

            if(XSWHR())
            {
                strSQL.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                // Blank placeholders keep WHR and WHSJ in the result set when those columns are
                // not grouped.
                strSQL.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }

            //展示的调价因子
            for(int i=0;i<dsTJYSA.Tables[0].Rows.Count;i++)
            {
                // Relies on dsTJYSA having been filled by InitGridView above; the outer column
                // names match the aliases built in the inner query below.
                strSQL.AppendLine(string.Format(",TZYZ_{0}",dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));              
            }

            strSQL.AppendLine(" from ");
            strSQL.AppendLine(" ( ");
            // Collapses each catalog/spec to a single row; min(YZID) gives it one representative
            // factor id.
            strSQL.AppendLine(" select XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID,min(XLXSJGBYZZA_YZID) as minYZID ");
            if(XSWHR())
            {
                strSQL.AppendLine(" ,WHR,WHSJ ");
            }

            for(int i=0;i<dsTJYSA.Tables[0].Rows.Count;i++)
            {
                // Pivots the rows into columns: each factor's value goes to its own column and
                // other rows add 0. For example, rows (F1, 3.5) and (F2, 10) give TZYZ_F1 = 3.5
                // and TZYZ_F2 = 10, and any factor without a row shows 0.
                strSQL.AppendLine(string.Format(",sum(CASE XLXSJGBYZZA_YZID WHEN '{0}' THEN XLXSJGBYZZA_YZZ ELSE 0 END)" +
                    " as TZYZ_{0}",dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));
            }

            strSQL.AppendLine(" from ");
            strSQL.AppendLine(" (");
            // distinct drops fully identical rows, so an exact duplicate value is not summed
            // twice.
            strSQL.AppendLine("   select distinct XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID,XLXSJGBYZZA_YZID,XLXSJGBYZZA_YZZ");
            if(XSWHR())
            {
                strSQL.AppendLine(" ,XLXSJGBYZZA_WHR as WHR,XLXSJGBYZZA_WHSJ as WHSJ ");
            }

            strSQL.AppendLine("    from XLXSJGBYZZA YZZ1");
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim())) //无调价表，则查询为空
            {
                // With no price table id, the query keeps its columns but returns no rows.
                strSQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                strSQL.AppendLine(" where YZZ1.XLXSJGBYZZA_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGG").Value.Trim()))
            {
                // The spec and catalog conditions are contains-matches, because the typed text is
                // wrapped in % on both sides.
                strSQL.AppendLine(" and YZZ1.XLXSJGBYZZA_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPML").Value.Trim()))
            {
                strSQL.AppendLine(" and YZZ1.XLXSJGBYZZA_CPMLID like :CPML ");
                entity.Param.Add("CPML", "%" + CurQueryEntity.FieldByName("CPML").Value.Trim() + "%");
            }

            if(!string.IsNullOrEmpty(sYZIDList))
            {
                // An empty factor list adds no filter here.
                strSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZA_YZID",sYZIDList));
            }

            strSQL.AppendLine("   ) tmp");
            strSQL.AppendLine(" group by XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID ");
            if(XSWHR())
            {
                // In maintainer mode the grouping also splits by WHR and WHSJ, so a single
                // catalog/spec can appear on several rows.
                strSQL.AppendLine(" , WHR, WHSJ ");
            }
            strSQL.AppendLine(" ) a ");
            strSQL.AppendLine(" where 1=1 ");
            strSQL.AppendLine(" order by XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID ");

            // pJGBID is bound even when empty, because the outer select always references it.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return strSQL.ToString();
        }

        /// <summary>
        /// 初始化GridView
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder myQuery = new SqlBuilder(db);
            myQuery.Clear();
            // Loads the JZJ/A factors of the queried price table, optionally narrowed to the
            // TJYZID page parameter, ordered by id and then XSXH; this order sets the column order
            // and the first factor id.
            myQuery.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            myQuery.Add("  from XLXSTZYZ");
            myQuery.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='A' ");
            myQuery.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                myQuery.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID",PageParam.GetRTrimString("TJYZID").Trim()));
            }
                
            myQuery.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            myQuery.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();

            DataSet ds = db.OpenDataSet(myQuery);
            dsTJYSA = ds;

            // The list is cleared first so that each call rebuilds it from the current factors.
            txtTJYZList.Value = "";
            
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string sJJDW = "";//调价单位，元/%
                int iNumberDecimalPlace = 2;
                // JJ factors get 5 decimals and a (元) unit, JD and KD get (%) with 2 decimals, and
                // any other code gets 2 decimals and no unit.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    iNumberDecimalPlace = 5;
                    sJJDW = "(元)";
                }
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")
                    || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    sJJDW = "(%)";
                }

               
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJDW, iNumberDecimalPlace, 80);

                txtTJYZList.Value = txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()
                    + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim()
                    + sJJDW + ",";
            }
            // Drops the trailing comma, leaving for example "F1|name(元),F2|name(%)".
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');

            if (XSWHR())
            {
                // The maintainer columns are added only in the same mode in which GetSQL selects
                // WHR and WHSJ.
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DateTime);
            }
        }

        /// <summary>
        /// 获取默认调价表ID
        /// </summary>
        /// <returns></returns>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder myQuery = new SqlBuilder(db);
            // The lowest JZJ/A price table id is taken as the default; an empty string is returned
            // when there is none.
            myQuery.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='A' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(myQuery);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// Looks up a factor's name by model code and factor id, and returns an empty string when
        /// no row matches.
        /// </summary>
        public static string GetTJYZMC(string sTJYZID,string sMXBH)
        {
            string sTJYZMC = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder myQuery = new SqlBuilder(db);
            myQuery.Clear();
            myQuery.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            myQuery.ParamByName("pMXBH").Value = sMXBH;
            myQuery.ParamByName("pYZID").Value = sTJYZID;
            DataSet ds = db.OpenDataSet(myQuery);
            if(ds.Tables[0].Rows.Count>0)
            {
                sTJYZMC = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return sTJYZMC;
        }

        /// <summary>
        /// Opens the detail dialog for the selected row with the given call action, so
        /// SelectedIndex must point at a data row.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams tpInfoAction = new TPageParams();
            tpInfoAction.UrlPath = "TZYZJJAInfo.aspx";
            //设置URL中的传递参数
            tpInfoAction.AddString("XLXSJGBYZZA_JGBID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZA_JGBID"].ToString().Trim());
            tpInfoAction.AddString("XLXSJGBYZZA_CPMLID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZA_CPMLID"].ToString().Trim());
            tpInfoAction.AddString("XLXSJGBYZZA_XLGGID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZA_XLGGID"].ToString().Trim());
            tpInfoAction.AddString("XLXSJGBYZZA_YZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            tpInfoAction.AddString("TJYZList", txtTJYZList.Value.Trim());

            tpInfoAction.CallAction = tpCallAction;

            OpenDialog(tpInfoAction);

            return;
        }
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            OpenInfo(TPageCallAction.Query);
        }

        /// <summary>
        /// 打开导入界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            // Loads the query conditions first, so the JGBID check below sees the current value.
            InitEntityByCondition();
            if(CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
           TPageParams tpInfoAction = new TPageParams();
            tpInfoAction.UrlPath = "DRJGBYZZA.aspx";
            //设置URL中的传递参数
            tpInfoAction.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            // The import dialog gets the refresh button's client id, so it can refresh this grid
            // afterwards.
            tpInfoAction.AddString("btnRefresh1CID", btnRefresh2.ClientID);
            OpenDialog(tpInfoAction);

            return;
        }

        #region 增加列
        /// <summary>
        /// 增加文本列
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Each column is registered twice: once as a BoundField for rendering and once as a
            // gtGridView_Column for edit metadata, inserted at the front of ColumnsEx.
            BoundField bfColumn = new BoundField();
            bfColumn.DataField = sDataField;
            bfColumn.HeaderText = HeadText;
            bfColumn.ItemStyle.Width = Width;
            bfColumn.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(bfColumn);

            gtGridView_Column column = new gtGridView_Column();
            column.DataField = sDataField;
            column.EditType = TEditType.Text;
            column.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, column);
        }

        /// <summary>
        /// 增加数字列
        /// </summary>
        /// <param name="sDataField">列名</param>
        /// <param name="HeadText">标题</param>
        /// <param name="Width">宽度</param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bfColumn = new BoundField();
            bfColumn.DataField = sDataField;
            bfColumn.HeaderText = HeadText;
            bfColumn.ItemStyle.Width = Width;
            bfColumn.HeaderStyle.Width = Width;
            // Numeric columns are right-aligned and carry the decimal places chosen in
            // InitGridView.
            bfColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(bfColumn);

            gtGridView_Column column = new gtGridView_Column();
            column.DataField = sDataField;
            column.EditType = TEditType.Number;
            column.ShowHint = true;
            column.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, column);
        }

        /// <summary>
        /// 增加日期列
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bfColumn = new BoundField();
            bfColumn.DataField = sDataField;
            bfColumn.HeaderText = HeadText;
            // Full date-time columns are 125 wide and other date kinds are 72.
            bfColumn.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            bfColumn.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;

            ContentGrid.Columns.Add(bfColumn);

            gtGridView_Column column = new gtGridView_Column();
            column.DataField = sDataField;
            column.EditType = TEditType.DateTime;
            column.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, column);
        }
        #endregion   
    }
}
