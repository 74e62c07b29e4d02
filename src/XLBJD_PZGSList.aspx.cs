/*
 * Lists the rows of table XLXSBJDDRZ in a single grid keyed by XLXSBJDDRZ_PZXH, and the selected
 * row drives every action on the page. The grid's query comes from GetSQL, and it is set on the
 * shared entity before each bind: on first load, after a delete and on a page change. Deleting a
 * row also deletes the XLXSBJDDR rows that carry the same key. The detail button builds a
 * drop-down from those XLXSBJDDR rows and opens the detail dialog. The import button forwards this
 * page's incoming parameters, plus the selected key, to the import dialog.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Server;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_COMPRESS.N_ZSYSTEM;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_PZGSList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnMX;
        protected gtToolButton btnDR;
        protected gtGridView grdContentGrid;

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// The shared entity behind the grid; its EntityTable.QuerySelSql is overwritten from
        /// GetSQL before every bind, so the statement never carries state from an earlier request.
        /// </summary>
        private QuoteConfigRecord entity = new QuoteConfigRecord();

        // 列名称设置
        private Dictionary<string, string> ColumnNames = new Dictionary<string, string>();

        /// <summary>
        /// Assigns the module id, master page, grid, entity and dialog target to the base-class
        /// properties before InitPage is called; the grid is queried here only on the first
        /// request, while postbacks rebind through the handlers below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            ModuleGV = grdContentGrid;

            CurEntity = entity;
            sURLTarget = "XLBJD_PZGSInfo.aspx";
            PageHeight = 500;
            PageWidth = 700;

            Master.EnableQueryBtn = false;                  //不显示查询按钮

            //数据主键设置
            DataKeyNames = new String[] { "XLXSBJDDRZ_PZXH" };

            InitPage();

            if (!IsPostBack)
            {
                // Calls the override directly with null sender and arguments so the first load
                // sets QuerySelSql exactly as a query button would.
                Master_OnStandardQuery(null, null);
            }
        }

        #region 主模板按钮事件
        // 执行查询
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            //重新以过滤条件产生查询
            entity.EntityTable.QuerySelSql = GetSQL();
            // QuerySelSql is assigned before the base query so that both the base query and the
            // following GridDataBind use the current statement.
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        // 删除前处理
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The selected row's key, trimmed, is added to entity.Param under the column name
            // before the base delete runs.
            entity.Param.Add("XLXSBJDDRZ_PZXH", grdContentGrid.SelectedDataKey["XLXSBJDDRZ_PZXH"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        // 删除后处理
        protected override bool Master_AfterDeleteAction(object sender, System.EventArgs e)
        {
            // If the base after-delete step reports failure, nothing is rebound and false is
            // passed back up.
            if (!base.Master_AfterDeleteAction(sender, e))
                return (false);

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // The selection is cleared after the rebind because the old index would now point at a
            // different record or past the end of the list.
            grdContentGrid.SelectedIndex = -1;               //清除grid选择
            return (true);
        }
        #endregion

        #region grid事件
        // 数据绑定到grid后，设置某些cell绑定事件
        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row adds its own trimmed key to LinkPageParam before the base handler
                // runs; header and footer rows are skipped.
                LinkPageParam.AddString("XLXSBJDDRZ_PZXH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDDRZ_PZXH"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        //由分页控件触发的gridview的分页事件
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //重新以过滤条件产生查询
            entity.EntityTable.QuerySelSql = GetSQL();
            // The selection is cleared before the base page change, since a row index from the old
            // page would name a different record on the new one.
            grdContentGrid.SelectedIndex = -1;               //清除grid选择
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region 自定义事件
        //删除后，删除对应的XLXSBJDDR表数据
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The base delete step runs first, and then the child rows are removed on the same db
            // object. The key is parsed with StrToFloat and written with the invariant culture so
            // the SQL always uses '.' as the decimal separator; for example, "12" becomes 12 and
            // then "12".
            base.AfterDelete(db, ref ActionIsDone);
            double dPZXH = CMISproConvert.StrToFloat(grdContentGrid.SelectedDataKey["XLXSBJDDRZ_PZXH"].ToString().Trim());
            db.ExecSQL(string.Format("delete from XLXSBJDDR where XLXSBJDDR_PZXH={0}", dPZXH.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }
        #endregion

        #region 自定义方法
        //返回当前表数据查询语句
        private string GetSQL()
        {
            // Builds a fixed statement with no filter; the "where 1=1" line leaves room to append
            // conditions, and rows come back ordered by the key.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select XLXSBJDDRZ_PZXH,XLXSBJDDRZ_PZMC,XLXSBJDDRZ_BZ,XLXSBJDDRZ_WHR,XLXSBJDDRZ_WHRID,XLXSBJDDRZ_WHSJ ");
            sb.AppendLine("from XLXSBJDDRZ ");
            sb.AppendLine("where 1=1 ");
            sb.AppendLine("order by XLXSBJDDRZ_PZXH");
            return sb.ToString();
        }
        #endregion

        #region 明细
        //明细按钮显示下拉菜单项
        protected void btnMX_OnDropDown(object sender, EventArgs e)
        {
            // When no row is selected the handler returns before clearing, so the menu keeps its
            // previous items.
            int iSelectedIdx = grdContentGrid.SelectedIndex;
            if (iSelectedIdx < 0)
                return;

            //下拉菜单清空
            btnMX.Nodes.Clear();

            //取当前选中记录配置项序号
            double iPZXH = CMISproConvert.StrToFloat(grdContentGrid.DataKeys[iSelectedIdx]["XLXSBJDDRZ_PZXH"].ToString().Trim());
            // The child rows for the selected key are read from DBERP with a bound parameter,
            // ordered by the column-code field.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSBJDDR_PZXH,XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM ");
            sql.Add("from XLXSBJDDR ");
            sql.Add("where XLXSBJDDR_PZXH=:XLXSBJDDR_PZXH ");
            sql.Add("order by XLXSBJDDR_BJLM ");
            sql.ParamByName("XLXSBJDDR_PZXH").Value = iPZXH;
            DataSet ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string EXCELLM = ds.Tables[0].Rows[i]["XLXSBJDDR_EXCELLM"].ToString().Trim();
                string BJLM = ds.Tables[0].Rows[i]["XLXSBJDDR_BJLM"].ToString().Trim();
                string BJLM_NAME = "";
                // Column codes "1" to "12" are turned into display captions, and any other code is
                // used unchanged as its own caption.
                if (BJLM.Equals("1"))
                    BJLM_NAME = "型号";
                else if (BJLM.Equals("2"))
                    BJLM_NAME = "规格";
                else if (BJLM.Equals("3"))
                    BJLM_NAME = "电压等级";
                else if (BJLM.Equals("4"))
                    BJLM_NAME = "标准";
                else if (BJLM.Equals("5"))
                    BJLM_NAME = "颜色";
                else if (BJLM.Equals("6"))
                    BJLM_NAME = "计量单位";
                else if (BJLM.Equals("7"))
                    BJLM_NAME = "报价数量";
                else if (BJLM.Equals("8"))
                    BJLM_NAME = "报价";
                else if (BJLM.Equals("9"))
                    BJLM_NAME = "调整后报价金额";
                else if (BJLM.Equals("10"))
                    BJLM_NAME = "型号-规格";
                else if (BJLM.Equals("11"))
                    BJLM_NAME = "型号-电压等级 规格";
                else if (BJLM.Equals("12"))
                    BJLM_NAME = "备注";
                else
                    BJLM_NAME = BJLM;
                // The node key joins the Excel column name and the caption with '|'; for example,
                // Excel column "C" with code "2" gives "C|规格".
                string NodeKey = EXCELLM + "|" + BJLM_NAME;
                //添加菜单
                btnMX.Nodes.Add(new gtTreeNode(EXCELLM, NodeKey));
            }
            // Called after all nodes are added so the refreshed drop-down is sent back to the
            // page.
            MenuAreaUpdate();
        }

        //明细按钮
        protected void btnMX_Click(object sender, EventArgs e)
        {
            // Opens the detail dialog in Add mode and passes the selected key under the name
            // "PZXH".
            int iSelectedIdx = grdContentGrid.SelectedIndex;
            if (iSelectedIdx < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            TPageParams dlgParam = new TPageParams();
            dlgParam.UrlPath = "XLBJD_PZGSMXInfo.aspx";
            dlgParam.CallAction = TPageCallAction.Add;
            dlgParam.AddString("PZXH", grdContentGrid.DataKeys[iSelectedIdx]["XLXSBJDDRZ_PZXH"].ToString().Trim());
            OpenDialog(dlgParam);
        }

        //明细下拉菜单项
        protected void btnMX_MenuItemClick(object sender, string ItemIndex)
        {
            int iSelectedIdx = grdContentGrid.SelectedIndex;
            if (iSelectedIdx < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            // The menu's item value is used as the Excel column name. Edit mode passes its keys
            // under the XLXSBJDDR column names, unlike the Add path, which uses "PZXH".
            string sEXCELLM = ItemIndex;
            TPageParams dlgParam = new TPageParams();
            dlgParam.UrlPath = "XLBJD_PZGSMXInfo.aspx";
            dlgParam.CallAction = TPageCallAction.Edit;
            dlgParam.AddString("XLXSBJDDR_PZXH", grdContentGrid.DataKeys[iSelectedIdx]["XLXSBJDDRZ_PZXH"].ToString().Trim());
            dlgParam.AddString("XLXSBJDDR_EXCELLM", sEXCELLM); //Excel列名
            OpenDialog(dlgParam);
        }
        #endregion

        #region 导入
        //导入按钮
        protected void btnDR_Click(object sender, EventArgs e)
        {
            // The import dialog also needs a selected row, because its PZXH comes from the grid.
            int iSelectedIdx = grdContentGrid.SelectedIndex;
            if (iSelectedIdx < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            TPageParams dlgParam = new TPageParams();
            dlgParam.UrlPath = "XLBJD_DR.aspx";

            // These values are copied right-trimmed from this page's own incoming parameters, so
            // the import dialog receives whatever the opener of this list supplied; only PZXH
            // comes from the grid.
            dlgParam.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
            dlgParam.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            dlgParam.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            dlgParam.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
            dlgParam.AddString("JGCIDS", PageParam.GetRTrimString("JGCIDS"));
            dlgParam.AddString("BJLY", PageParam.GetRTrimString("BJLY"));

            dlgParam.AddString("XSQYID", PageParam.GetRTrimString("XSQYID"));
            dlgParam.AddString("PJLX", PageParam.GetRTrimString("PJLX"));
            dlgParam.AddString("FKQXNR", PageParam.GetRTrimString("FKQXNR"));
            dlgParam.AddString("SYDWID", PageParam.GetRTrimString("SYDWID"));
            dlgParam.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
            dlgParam.AddString("JCLLX", PageParam.GetRTrimString("JCLLX"));
            dlgParam.AddString("LJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
            dlgParam.AddString("NeedUpdBJDHQCLCB", PageParam.GetRTrimString("NeedUpdBJDHQCLCB"));

            dlgParam.AddString("PZXH", grdContentGrid.DataKeys[iSelectedIdx]["XLXSBJDDRZ_PZXH"].ToString().Trim());
            dlgParam.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
            dlgParam.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
            dlgParam.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
            dlgParam.AddString("TJ", PageParam.GetRTrimString("TJ"));
            dlgParam.AddString("LJ", PageParam.GetRTrimString("LJ"));
            dlgParam.AddString("CPBJMRXSWS", PageParam.GetRTrimString("CPBJMRXSWS"));
            dlgParam.AddString("ZDXJJCLLX", PageParam.GetRTrimString("ZDXJJCLLX"));
            OpenDialog(dlgParam);
        }
        #endregion
    }
}
