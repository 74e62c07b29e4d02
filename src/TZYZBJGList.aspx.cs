/*
 * Maintains a grid of adjustment-factor values for one price table. Each grid row is one group of
 * XLXSBJDYZZG rows that share DTCLID, XXJGID, DYDJID and the ZXJM and BJSL bounds, with one column
 * per factor defined for that table. The price-table id lives in the query entity's JGBID field.
 * GetSQL first calls InitGridView, which loads the factors, adds one numeric column per factor and
 * fills two hidden fields, and then builds a pivot query whose TZYZ_<id> columns match those grid
 * columns. Querying, paging and refreshing after a delete all rebuild the SQL this way.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Config;
using BraraRia.N_MISPRO.Utility;
using System.Text;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Form;
using BraraRia.N_MISPRO.EntityProfile;
using BraraRia.N_MISPRO.IntegrationService;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_WORKFLOW.Relation;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// TZYZBJGList 的摘要说明
    /// 功能：报价调整因子码表管理界面
    /// </summary>
    /// <UMID>100860133</UMID>
    public class TZYZBJGList : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Id of the first factor in display order, set by InitGridView and forwarded to the card
        /// form and to the row links.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the factor list as comma-separated id|name(unit) entries. InitGridView rebuilds
        /// it, and GetSQL, BeforeDelete and the link and new-form parameters read it back.
        /// </summary>
        protected HiddenField txtTJYZList;

        /// <summary>
        /// The entity whose QuerySelSql, DeleteSql and Param this page rewrites before each query,
        /// bind and delete.
        /// </summary>
        private ConductorPriceAdjust entity = new ConductorPriceAdjust();
        private ConductorPriceAdjustQuery queryentity = new ConductorPriceAdjustQuery();
        /// <summary>
        /// Factor rows from the last InitGridView call. It starts as a DataSet without tables, so
        /// GetSQL may only read Tables[0] after InitGridView has replaced it.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();             //调整因子
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }
        /// <summary>
        /// Connects the base grid page to this entity pair, the card page TZYZBJGInfo.aspx and the
        /// query page TZYZBJGQuery.aspx, then seeds the price table and possibly runs the first
        /// query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860133;
            this.UMName = "按电压芯线结构导体材料主芯截面报价数量";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJGInfo.aspx";
            sQueryURLTarget = "TZYZBJGQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // These keys identify a grid row for deleting and for links. minYZID is the smallest
            // factor id in the group and is passed on as the row's YZID. The JGBID key is not
            // taken from the grouped rows; it is the :pJGBID value echoed by GetSQL.
            DataKeyNames = new string[] 
            {
                        "XLXSBJDYZZG_JGBID",
                        "minYZID",             
                        "XLXSBJDYZZG_DTCLID",
                        "XLXSBJDYZZG_XXJGID",
                        "XLXSBJDYZZG_DYDJID",
                        "XLXSBJDYZZG_ZXJMSX",
                        "XLXSBJDYZZG_ZXJMXX",
                        "XLXSBJDYZZG_BJSLSX",
                        "XLXSBJDYZZG_BJSLXX"
            };

            //隐藏一些不能编辑的字段
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZG_JGBID").Visible = false;

            // On the first load the price table comes from the JGBID page parameter, otherwise
            // from GetDefaultJGBID, which may return an empty string. It is seeded before InitPage
            // and before the automatic query below, which reads it.
            if (!IsPostBack)
            {
                //带过来的值
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }

            //载入页面
            this.InitPage();
            // The first query runs automatically when a JGBID was passed in or IsDefaultExecute is
            // set. Otherwise nothing is loaded, and New and Copy only show a reminder alert
            // instead of opening the card form.
            if (!IsPostBack)
            {
                //带过来的值
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);                    //查询
                else    // 自动查询配置不为空，则自动查询
                    if (this.IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
            }
        }

        /// <summary>
        /// GetSQL also rebuilds the factor columns and the hidden fields, so it runs before the
        /// base query and the bind. The New and Copy buttons are then switched according to whether
        /// a price table is selected.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
            //根据调价表决定新增与复制是否激活
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                // With an empty price-table id GetSQL returns no rows, so New and Copy are
                // blocked. Otherwise they open the card form in INSERT or COPY mode and return
                // false so the button does not post back.
                Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            InitControl();

            #region 查询器中需要传递的参数
            // Values handed to a new or copied card: the price table, plus the factor list and
            // first factor id just refreshed by InitGridView. XLXHID is added only when this page
            // itself received one.
            TPageParams queryParam = new TPageParams();
            queryParam.AddString("XLXSBJDYZZG_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            queryParam.AddString("TJYZList", txtTJYZList.Value.Trim());
            queryParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!PageParam.GetRTrimString("XLXHID").Equals(""))
                queryParam.AddString("XLXHID", PageParam.GetRTrimString("XLXHID").Trim());
            SetNewFormParam(queryParam);
            #endregion
        }

        /// <summary>
        /// A grid row pivots several XLXSBJDYZZG rows, one per factor. The delete therefore removes
        /// every row matching the selected key columns whose YZID satisfies the condition built
        /// from TZYZBJAInfo.GetYZIDList applied to the hidden factor list.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());
            // DYDJID is compared with isnull(:XLXSBJDYZZG_DYDJID,' '), and the parameter below
            // turns an empty key into a single space. An empty grade in the grid is therefore
            // matched against a space in the table.
            entity.EntityTable.DeleteSql = "delete from XLXSBJDYZZG where " +
                        " XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID" +
                        " and XLXSBJDYZZG_DTCLID=:XLXSBJDYZZG_DTCLID" +
                        " and XLXSBJDYZZG_XXJGID=:XLXSBJDYZZG_XXJGID" +
                        " and XLXSBJDYZZG_DYDJID=isnull(:XLXSBJDYZZG_DYDJID,' ') " +
                        " and XLXSBJDYZZG_ZXJMSX=:XLXSBJDYZZG_ZXJMSX" +
                        " and XLXSBJDYZZG_ZXJMXX=:XLXSBJDYZZG_ZXJMXX" +
                        " and XLXSBJDYZZG_BJSLSX=:XLXSBJDYZZG_BJSLSX" +
                        " and XLXSBJDYZZG_BJSLXX=:XLXSBJDYZZG_BJSLXX" +
                        " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZG_YZID", sYZList);

            // Every value comes from SelectedDataKey, so this relies on a selected row. Each value
            // is trimmed, just as the keys are trimmed for the row links.
            entity.Param.Add("XLXSBJDYZZG_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_DTCLID", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_DTCLID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_XXJGID", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_XXJGID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_DYDJID", (grdContentGrid.SelectedDataKey["XLXSBJDYZZG_DYDJID"].ToString().Trim().Equals("") ? " " : grdContentGrid.SelectedDataKey["XLXSBJDYZZG_DYDJID"].ToString().Trim()));
            entity.Param.Add("XLXSBJDYZZG_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_ZXJMXX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_BJSLSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZG_BJSLXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZG_BJSLXX"].ToString().Trim());
            // The base handler is called last, so it sees the DeleteSql and parameters set above.
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// Stops if the base step fails. Otherwise it reruns GetSQL and rebinds so the deleted
        /// group disappears.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // The old selected index could now point at a different row, so the selection is
            // cleared.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }
        /// <summary>
        /// For each data row, fills LinkPageParam with that row's trimmed keys, with minYZID as
        /// XLXSBJDYZZG_YZID plus the current factor list and first factor id. This happens before
        /// the base handler, which runs for every row type.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDYZZG_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_DTCLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_DTCLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_XXJGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_XXJGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_BJSLSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZG_BJSLXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZG_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Paging rebuilds the SQL first so the factor columns and parameters exist again before
        /// the base handler changes the page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetSQL();
            // Row indexes refer to the previous page, so the selection is cleared.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
        }

        /// <summary>
        /// 检查是否有该模块的使用权限
        /// </summary>
        /// <param name="sUMID">模块编码</param>
        /// <returns>有权限返回true，否则返回false</returns>
        private bool CheckModule(string sUMID)
        {
            // Returns true only when DSActiveModule reports the module active and the user's right
            // for it has Open set. The string id is converted with CMISproConvert.StrToInt first.
            int UMID = CMISproConvert.StrToInt(sUMID);
            UserRight rt = OpRightUtils.GetUserRight(this.tSession.UserId, UMID);
            return (DSActiveModule.IsActiveModule(UMID) && rt.Open);
        }

        /// <summary>
        /// 获取默认的调价表
        /// </summary>
        private string GetDefaultJGBID()
        {
            // Picks the lowest XLXSJGB_JGBID among price tables with MXBH 'BJD' and TJYS 'G', the
            // same filter InitGridView applies to the factors. With no match it returns an empty
            // string, which leads GetSQL to its 1<>1 branch and an empty grid.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='G' order by XLXSJGB_JGBID");

            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// 获取程序的SQL
        /// </summary>
        private string GetSQL() //获取SQL语句
        {
            // InitGridView must run before the loops below, because it replaces dsTJYS1 and
            // refreshes the txtTJYZList value read on the next line.
            InitEntityByCondition();
            InitGridView();
            string sYZList = TZYZBJAInfo.GetYZIDList(txtTJYZList.Value.Trim());

            StringBuilder sql = new StringBuilder();
            // The outer select echoes :pJGBID as the price-table column because the inner grouping
            // leaves JGBID out. Each key is returned twice: under a short alias and under its full
            // name, and the full names are the grid's DataKeyNames.
            sql.AppendLine(" select :pJGBID as XLXSBJDYZZG_JGBID, XLXSBJDYZZG_DTCLID as DTCLID,XLXSBJDYZZG_DYDJID as DYDJID,XLXSBJDYZZG_XXJGID as XXJGID, ");
            sql.AppendLine(" XLXSBJDYZZG_ZXJMSX as ZXJMSX, XLXSBJDYZZG_ZXJMXX as ZXJMXX,XLXSBJDYZZG_BJSLSX as BJSLSX, XLXSBJDYZZG_BJSLXX as BJSLXX, ");
            sql.AppendLine(" XLXSBJDYZZG_DTCLID, XLXSBJDYZZG_DYDJID, XLXSBJDYZZG_XXJGID,");
            sql.AppendLine(" XLXSBJDYZZG_ZXJMSX, XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_BJSLSX,  XLXSBJDYZZG_BJSLXX");
            sql.AppendLine(" ,minYZID");

            //动态构造SQL语句
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Adds one TZYZ_<id> column per loaded factor, in the same order as the columns
                // InitGridView added.
                sql.AppendLine(string.Format(",TZYZ_{0}"
                            , dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()
                            ));
            }

            sql.AppendLine(" from ");
            sql.AppendLine(" ( ");
            // The inner query collapses each set of rows sharing the seven key columns into one
            // row, and min(XLXSBJDYZZG_YZID) supplies the row's link id.
            sql.AppendLine(" select  XLXSBJDYZZG_DTCLID, XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_ZXJMSX, XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_BJSLXX, XLXSBJDYZZG_BJSLSX, min(XLXSBJDYZZG_YZID) as minYZID ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivots the factor values. For factors F1 and F2, a group holding (F1, 1.5) and
                // (F2, 3) gives TZYZ_F1 = 1.5 and TZYZ_F2 = 3, and a factor with no row in the
                // group gives 0. The id is written into the SQL text both as the CASE literal and
                // in the column alias.
                sql.AppendLine(string.Format(",sum(CASE XLXSBJDYZZG_YZID WHEN '{0}' THEN XLXSBJDYZZG_YZZ ELSE 0 END) as TZYZ_{0}"
                            , dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()
                            ));
            }

            sql.AppendLine(" from XLXSBJDYZZG");
            // With no price table the condition is always false, so the grid is empty but still
            // gets its factor columns.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sql.AppendLine(" where XLXSBJDYZZG_JGBID = :pJGBID ");
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJDYZZG_DTCLID = :pDTCLID ");
                entity.Param.Add("pDTCLID", CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJDYZZG_DYDJID = :pDYDJID ");
                entity.Param.Add("pDYDJID", CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                // XLJGID is matched as a substring of XXJGID, wrapped in % on both sides, while
                // DTCLID and DYDJID need exact equality.
                sql.AppendLine(" and XLXSBJDYZZG_XXJGID like :pXLJGID ");
                entity.Param.Add("pXLJGID", "%" + CurQueryEntity.FieldByName("XLJGID").Value.Trim() + "%");
            }

            // Limits the rows to the factor ids taken from the hidden list; an empty list adds no
            // limit.
            if (!string.IsNullOrEmpty(sYZList))
            {
                sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZG_YZID", sYZList));
            }


            // In the range filters, the *SDY and *SXY values bound the ZXJMXX and BJSLXX columns,
            // and the *ZDY and *ZXY values bound ZXJMSX and BJSLSX; DY gives >= and XY gives <=.
            // "0" or empty skips a filter, so zero cannot be a bound. For example, ZXJMSDY 10 and
            // ZXJMSXY 50 keep groups with ZXJMXX from 10 to 50.
            if (CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSDY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_ZXJMXX >= :pZXJMSDY ");
                entity.Param.Add("pZXJMSDY", CurQueryEntity.FieldByName("ZXJMSDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMSXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_ZXJMXX <= :pZXJMSXY ");
                entity.Param.Add("pZXJMSXY", CurQueryEntity.FieldByName("ZXJMSXY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZDY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_ZXJMSX >= :pZXJMZDY ");
                entity.Param.Add("pZXJMZDY", CurQueryEntity.FieldByName("ZXJMZDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("ZXJMZXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_ZXJMSX <= :pZXJMZXY ");
                entity.Param.Add("pZXJMZXY", CurQueryEntity.FieldByName("ZXJMZXY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_BJSLXX >= :pBJSLSDY ");
                entity.Param.Add("pBJSLSDY", CurQueryEntity.FieldByName("BJSLSDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_BJSLXX <= :pBJSLSXY ");
                entity.Param.Add("pBJSLSXY", CurQueryEntity.FieldByName("BJSLSXY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_BJSLSX >= :pBJSLZDY ");
                entity.Param.Add("pBJSLZDY", CurQueryEntity.FieldByName("BJSLZDY").Value.Trim());
            }

            if (CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                sql.AppendLine(" and XLXSBJDYZZG_BJSLSX <= :pBJSLZXY ");
                entity.Param.Add("pBJSLZXY", CurQueryEntity.FieldByName("BJSLZXY").Value.Trim());
            }


            // Grouping by the seven key columns makes each output row unique per key. The outer
            // query orders by the same columns.
            sql.AppendLine(" group by XLXSBJDYZZG_DTCLID, XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_ZXJMSX,XLXSBJDYZZG_BJSLXX, XLXSBJDYZZG_BJSLSX  ");
            sql.AppendLine(" ) a ");
            sql.AppendLine(" where 1=1 ");
            sql.AppendLine(" order by XLXSBJDYZZG_DTCLID, XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_ZXJMSX,XLXSBJDYZZG_BJSLXX, XLXSBJDYZZG_BJSLSX  ");
            // pJGBID is bound even when empty, because the outer select always references it.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sql.ToString();
        }

        /// <summary>
        /// Loads this price table's factors from XLXSTZYZ, optionally narrowed by the TJYZID page
        /// parameter and ordered by id, then display order. For each factor it appends a numeric
        /// grid column and an entry in txtTJYZList.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            #region 查询出报价调整因子
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='G' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            // A TJYZID page parameter narrows both the grid columns and, through the hidden list,
            // the rows GetSQL and BeforeDelete touch.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet dsTJYS = db.OpenDataSet(sql);
            // Kept for GetSQL, whose column loops rely on exactly these rows in this order.
            dsTJYS1 = dsTJYS;
            //预先清空YZID列表
            txtTJYZList.Value = "";

            for (int i = 0; i < dsTJYS.Tables[0].Rows.Count; i++)
            {
                // The first factor id is stored separately so it can be forwarded on its own.
                if (i == 0) txtFirstYZID.Value = dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                //形成单位
                string sUnit = "";
                int DecimalCount = 2;  //默认小数位2
                // XLXSTZYZ_JJFS decides the unit suffix and decimals: "JJ" gives "(元)" with 2
                // places, "MX" or "DX" give "(X)" with 4, and anything else gives "(%)" with 2.
                if (dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ")) //金额
                {
                    sUnit = "(元)";
                    DecimalCount = 2;      //小数位
                }
                else if (dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))  //明细或电销因子
                {
                    sUnit = "(X)";
                    DecimalCount = 4;      //小数位
                }
                else
                {
                    sUnit = "(%)";
                    DecimalCount = 2;      //小数位
                }

                // The header drops the "(X)" suffix but keeps the others. Columns are 80 wide, and
                // the DataField TZYZ_<id> must equal the alias GetSQL generates for that factor.
                AddColumn("TZYZ_" + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + (sUnit.Replace("(X)", "")), DecimalCount, 80);

                // Builds entries such as "F1|Name(元),F2|Name(X)" once the trailing comma is
                // trimmed below. Unlike the header, the list keeps "(X)".
                txtTJYZList.Value = txtTJYZList.Value + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sUnit + ",";
            }
            //去除最后一个,号
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
            #endregion
        }
        /// <summary>
        /// Like every overload, adds a BoundField to Columns and inserts the matching
        /// gtGridView_Column at the front of ColumnsEx, so ColumnsEx lists columns in reverse order
        /// of addition. This one sets the CheckBox edit type.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField bountcolumn = new BoundField();
            bountcolumn.DataField = sDataField;
            bountcolumn.HeaderText = HeadText;
            bountcolumn.ItemStyle.Width = Width;
            bountcolumn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bountcolumn);
            gtGridView_Column GVColumn = new gtGridView_Column();
            GVColumn.DataField = sDataField;
            GVColumn.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, GVColumn);

        }
        /// <summary>
        /// Text variant: the edit type is Text and ShowHint is on.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bountcolumn = new BoundField();
            bountcolumn.DataField = sDataField;
            bountcolumn.HeaderText = HeadText;
            bountcolumn.ItemStyle.Width = Width;
            bountcolumn.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(bountcolumn);
            gtGridView_Column GVColumn = new gtGridView_Column();
            GVColumn.DataField = sDataField;
            GVColumn.EditType = TEditType.Text;
            GVColumn.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, GVColumn);
        }
        /// <summary>
        /// Numeric variant used for the factor columns. Values are right-aligned and edited with
        /// NumberDecimalPlace decimals, 2 or 4 as chosen in InitGridView.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bountcolumn = new BoundField();
            bountcolumn.DataField = sDataField;
            bountcolumn.HeaderText = HeadText;
            bountcolumn.ItemStyle.Width = Width;
            bountcolumn.HeaderStyle.Width = Width;
            bountcolumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(bountcolumn);
            gtGridView_Column GVColumn = new gtGridView_Column();
            GVColumn.DataField = sDataField;
            GVColumn.EditType = TEditType.Number;
            GVColumn.ShowHint = true;
            GVColumn.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, GVColumn);
        }
        /// <summary>
        /// Date variant: the width is 125 when DateTimeKind is DateTime and 72 for any other kind,
        /// applied to both the item and the header.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bountcolumn = new BoundField();
            bountcolumn.DataField = sDataField;
            bountcolumn.HeaderText = HeadText;
            bountcolumn.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            bountcolumn.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            grdContentGrid.Columns.Add(bountcolumn);
            gtGridView_Column GVColumn = new gtGridView_Column();
            GVColumn.DataField = sDataField;
            GVColumn.EditType = TEditType.DateTime;
            GVColumn.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, GVColumn);
        }
    }
}
