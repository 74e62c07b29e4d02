/*
 * Shows, for one JGBID and an optional BJDID, a pivoted grid of XLXSBJDYZZC values: one row per
 * CPMLID/ZXJMSX/ZXJMXX group and four columns (CPML, RDT, PB, NH) for each XLXSTZYZ factor defined
 * for that JGBID. Every query goes through GetSQL, which first calls InitGridView. InitGridView
 * reloads the factor rows into dsTJYSC, adds the matching grid columns and rebuilds the
 * txtTJYZList/txtFirstYZID hidden fields, so GetSQL, row binding and the dialogs all read the same
 * factor list. Without a BJDID the grid is editable through the master toolbar. With a BJDID,
 * editing is switched off, cells become CellClick links, and btnGXBJD recalculates the quote
 * inside a database transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Kernel;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The list page built on SingleGridBase. It works in two modes, chosen by whether the BJDID
    /// page parameter is empty; setBtnVisible, moduleGV_RowDataBound, GetSQL and InitGridView each
    /// branch on that value.
    /// </summary>
    public class TZYZBJCList : SingleGridBase
    {
        /// <summary>
        /// Server controls declared by hand and bound by ID from the markup; the Refresh buttons
        /// are clicked from dialogs through their ClientID.
        /// </summary>
        protected Table CustomButton;
        protected gtToolButton btnGXBJD;
        protected gtButton btnRefresh2;
        protected gtButton btnRefresh3;
        protected gtButton btnYZZTZ;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Holds the YZID of the first factor row InitGridView read; it is passed to the new/copy
        /// form, the row links and the dialog.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated "YZID|YZMC+suffix" entries rebuilt by InitGridView on every query;
        /// btnGXBJD_Click splits it back into YZIDs.
        /// </summary>
        protected HiddenField txtTJYZList;
        protected HiddenField txtTJYZValue;
        protected HiddenField txtBJDID;
        /// <summary>
        /// The txtYZZ_* fields are only read here, by btnYZZTZ_Click, which needs both JGBID and
        /// CPMLID to be non-empty.
        /// </summary>
        protected HiddenField txtYZZ_JGBID;
        protected HiddenField txtYZZ_CPMLID;
        protected HiddenField txtYZZ_ZXJMSX;
        protected HiddenField txtYZZ_ZXJMXX;
        /// <summary>
        /// Set in the markup and read by btnRefresh3_Click, which copies it into a control on the
        /// owner page.
        /// </summary>
        protected HiddenField txtTZZ;
        protected HiddenField txtPLSZAll;

        /// <summary>
        /// Row entity whose EntityTable.QuerySelSql and Param collection GetSQL fills before each
        /// bind or delete.
        /// </summary>
        private QuoteFactorEntity entity = new QuoteFactorEntity();
        /// <summary>
        /// Query entity holding the JGBID and CPMLID filter fields; JGBID is seeded from the URL on
        /// first load.
        /// </summary>
        private AdjustmentTableQuery queryentity = new AdjustmentTableQuery();
        /// <summary>
        /// Factor definitions for the current JGBID, replaced by InitGridView on each call. The
        /// initial empty DataSet has no tables, so any code reading Tables[0] depends on
        /// InitGridView having run earlier in the same request.
        /// </summary>
        private DataSet dsTJYSC = new DataSet();

        #region {网页事件函数}

        /// <summary>
        /// Casts the page's master to MasterSingleGrid so its toolbar buttons and Enable* flags can
        /// be reached.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((Page)this).Master;
            }
        }

        /// <summary>
        /// Sets up the base class on every request: the module id, the grid and entities, the card
        /// and query pages, and the dialog size. InitPage is called only after all of these are
        /// assigned.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860072;
            UMName = "按产品目录&主芯截面范围&产品特性调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "TZYZBJCInfo.aspx";
            sQueryURLTarget = "TZYZBJCQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;
            // Composite key for each row. minYZID is not a table column; it is the
            // min(XLXSBJDYZZC_YZID) that GetSQL selects per group, and the row link passes it on
            // as XLXSBJDYZZC_YZID.
            DataKeyNames = new String[] { "XLXSBJDYZZC_JGBID", "minYZID", "XLXSBJDYZZC_CPMLID", "XLXSBJDYZZC_ZXJMSX", "XLXSBJDYZZC_ZXJMXX" };//设置数据主键（没有的尽量设置个虚拟的主键，否则有些控件会不能使用）
            // The JGBID column is filled by the constant :pJGBID in the outer select, so it is
            // hidden; it stays a data key for delete and the links.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZC_JGBID").Visible = false;
            if (!IsPostBack)
            {
                // On the first load only, the JGBID filter is taken from the URL. On postbacks the
                // query entity keeps whatever the query page set.
                CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");

            }
            // BJDID is re-read from the URL on every request, so the mode cannot change across
            // postbacks.
            txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            setBtnVisible();
            CanDeleteCheckedRows = true;
            InitPage();

            if (!IsPostBack)
            {
                // The initial bind runs only on the first load. Later binds come from the query,
                // delete, paging or refresh handlers.
                Master_OnStandardQuery(null, null);
            }
        }

        //设置查询的SQL
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL rebuilds the grid columns and parameters. It has to run before the base query
            // so the base binds with the new SQL and the new columns.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
            // With no JGBID, New and Copy only show an alert, because new rows must belong to a
            // JGBID. With a JGBID, they open the card form in INSERT or COPY mode.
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
            // Gives the new/copy card form the current JGBID and factor list, so it can build the
            // same factor columns.
            TPageParams pageParams = new TPageParams();
            pageParams.AddString("XLXSBJDYZZC_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
            pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            SetNewFormParam(pageParams);
        }

        /// <summary>
        /// 删除之前
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone">如果为true，删除操作不会执行</param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Delete parameters come from the selected row's data keys, so a row must be selected.
            // Empty ZXJMSX/ZXJMXX keys are sent as "0"; for example a group with no lower bound is
            // deleted with XLXSBJDYZZC_ZXJMXX = "0".
            entity.Param.Add("XLXSBJDYZZC_JGBID", grdContentGrid.SelectedDataKey["XLXSBJDYZZC_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZC_BJDID", txtBJDID.Value.Trim());
            entity.Param.Add("XLXSBJDYZZC_CPMLID", grdContentGrid.SelectedDataKey["XLXSBJDYZZC_CPMLID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZC_ZXJMSX", grdContentGrid.SelectedDataKey["XLXSBJDYZZC_ZXJMSX"].ToString().Trim().Equals("") ? "0" : grdContentGrid.SelectedDataKey["XLXSBJDYZZC_ZXJMSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZC_ZXJMXX", grdContentGrid.SelectedDataKey["XLXSBJDYZZC_ZXJMXX"].ToString().Trim().Equals("") ? "0" : grdContentGrid.SelectedDataKey["XLXSBJDYZZC_ZXJMXX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除之后
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The grid is rebuilt only if the base delete reports success. Clearing SelectedIndex
            // stops a stale selection from pointing at a row that may have moved or been removed.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }


        //Grid数据绑定处理
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are changed. Header, footer and pager rows go straight to the base
            // handler.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string sBJDID = txtBJDID.Value.Trim();
                string bjid = PageParam.GetRTrimString("BJDID");
                // In BJDID mode, each factor's four cells are wrapped in a red CellClick link
                // carrying this row's JGBID, CPMLID, ZXJMSX and ZXJMXX, so the client can fill the
                // txtYZZ_* fields and open the value dialog.
                if (!sBJDID.Equals(""))
                {
                    string jgbid = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_JGBID"].ToString().Trim();
                    string cpmlid = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_CPMLID"].ToString().Trim();
                    string zxjmsx = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_ZXJMSX"].ToString().Trim();
                    string zxjmxx = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim();
                    string[] TJYZList = txtTJYZList.Value.Trim().Split(',');
                    // ngt is the precision handed to XLBJDUtils.strPadRight and follows the rule
                    // in InitGridView: JJFS "JJ" gives 2, "MX" or "DX" gives 4, and anything else
                    // gives 2. For example, a factor with JJFS "DX" and a cell text of 1.5 is
                    // formatted with 4.
                    int ngt = 2;
                    //取值列
                    for (int i = 0; i < dsTJYSC.Tables[0].Rows.Count; i++)
                    {
                        if (dsTJYSC.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                        {
                            ngt = 2;
                        }
                        else if (dsTJYSC.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || dsTJYSC.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                        {
                            ngt = 4;
                        }
                        else
                        {
                            ngt = 2;
                        }
                        // Columns are found by the names InitGridView generated from the factor's
                        // first column (XLXSTZYZ_YZID). The lookup therefore relies on dsTJYSC and
                        // the grid columns coming from the same InitGridView call.
                        int cpmlygtindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName(string.Format("CPMLTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim())));
                        int rdtygtindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName(string.Format("RDTTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim())));
                        int pbygtindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName(string.Format("PBTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim())));
                        int nhygtindex = grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName(string.Format("NHTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim())));
                        e.Row.Cells[cpmlygtindex].Text = "<A href='#' style=\"color:red;\" onclick=\"CellClick('" + jgbid + "','" + cpmlid + "','" + zxjmsx + "','" + zxjmxx + "') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[cpmlygtindex].Text.Trim(), ngt) + "</U></A>";
                        e.Row.Cells[rdtygtindex].Text = "<A href='#' style=\"color:red;\" onclick=\"CellClick('" + jgbid + "','" + cpmlid + "','" + zxjmsx + "','" + zxjmxx + "') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[rdtygtindex].Text.Trim(), ngt) + "</U></A>";
                        e.Row.Cells[pbygtindex].Text = "<A href='#' style=\"color:red;\" onclick=\"CellClick('" + jgbid + "','" + cpmlid + "','" + zxjmsx + "','" + zxjmxx + "') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[pbygtindex].Text.Trim(), ngt) + "</U></A>";
                        e.Row.Cells[nhygtindex].Text = "<A href='#' style=\"color:red;\" onclick=\"CellClick('" + jgbid + "','" + cpmlid + "','" + zxjmsx + "','" + zxjmxx + "') \"><U>" + XLBJDUtils.strPadRight(e.Row.Cells[nhygtindex].Text.Trim(), ngt) + "</U></A>";

                    }
                }
                // LinkPageParam is filled per row with the keys the card page needs to open this
                // group, including the hidden factor list.
                LinkPageParam.AddString("XLXSBJDYZZC_JGBID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZC_BJDID", txtBJDID.Value.Trim());
                LinkPageParam.AddString("XLXSBJDYZZC_CPMLID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_CPMLID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZC_ZXJMSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_ZXJMSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZC_ZXJMXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZC_YZID", grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        //当Grid换页时，从新设置SQL
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //对条件进行初始化
            InitEntityByCondition();
            //设置查询条件
            entity.EntityTable.QuerySelSql = GetSQL();
            // Paging rebuilds the SQL, because dsTJYSC and the dynamic columns are not kept across
            // postbacks. It also clears the selection before the base handler changes the page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region {私有函数实现区}
        //查询函数SQL
        private String GetSQL()
        {
            //对条件进行初始化
            InitEntityByCondition();
            //拼装表头
            InitGridView();

            // Builds a pivot. The inner query groups XLXSBJDYZZC by CPMLID/ZXJMSX/ZXJMXX and turns
            // each factor into four summed columns; the outer query adds the catalogue display
            // text and filters to the quote. For example, two factors A and B give eight value
            // columns: CPMLTZYZ_A, RDTTZYZ_A, PBTZYZ_A, NHTZYZ_A, then the same four for B.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.AppendLine(" select :pJGBID as XLXSBJDYZZC_JGBID ,XLXSBJDYZZC_CPMLID ,XLXSBJDYZZC_ZXJMSX,XLXSBJDYZZC_ZXJMXX, BZ,  ");
            // Shows "CPMLID|CPMLMC" when the left join found a catalogue row, otherwise a single
            // space. The result is aliased XLXSBJDYZZC_XSQYID.
            sqlstr.AppendLine(" case when ISNULL(XLXSCPML_CPMLID,' ') = ' ' then  ' ' else RTRIM(XLXSCPML_CPMLID)|| '|' || RTRIM(XLXSCPML_CPMLMC) end as XLXSBJDYZZC_XSQYID ");
            sqlstr.AppendLine(" ,minYZID");
            //YZList参数串
            for (int i = 0; i < dsTJYSC.Tables[0].Rows.Count; i++)
            {
                sqlstr.AppendLine(string.Format(",CPMLTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",RDTTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",PBTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",NHTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sqlstr.AppendLine(" from ");
            sqlstr.AppendLine(" ( ");
            sqlstr.AppendLine(" select  XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMSX, XLXSBJDYZZC_ZXJMXX,min(XLXSBJDYZZC_YZID) as minYZID,min(XLXSBJDYZZC_BZ) as BZ ");
            //YZList子列
            for (int i = 0; i < dsTJYSC.Tables[0].Rows.Count; i++)
            {
                // Within a group, only rows whose YZID equals this factor's ID add to the sum; all
                // other rows add 0. A factor with no row in the group therefore shows 0, not null.
                sqlstr.AppendLine(string.Format(",sum(CASE XLXSBJDYZZC_YZID WHEN '{0}' THEN XLXSBJDYZZC_CPMLYZZ ELSE 0 END) as CPMLTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",sum(CASE XLXSBJDYZZC_YZID WHEN '{0}' THEN XLXSBJDYZZC_RDTYZZ ELSE 0 END) as RDTTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",sum(CASE XLXSBJDYZZC_YZID WHEN '{0}' THEN XLXSBJDYZZC_PBYZZ ELSE 0 END) as PBTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
                sqlstr.AppendLine(string.Format(",sum(CASE XLXSBJDYZZC_YZID WHEN '{0}' THEN XLXSBJDYZZC_NHYZZ ELSE 0 END) as NHTZYZ_{0}", dsTJYSC.Tables[0].Rows[i][0].ToString().Trim()));
            }
            //FROM
            sqlstr.AppendLine(" from XLXSBJDYZZC ");

            // With no JGBID, the always-false filter returns no rows. pJGBID is still bound
            // because the outer select refers to :pJGBID.
            if (String.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sqlstr.AppendLine(" where 1<>1 ");
                entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            }
            else
            {
                sqlstr.AppendLine(" where XLXSBJDYZZC_JGBID = :pJGBID ");
                entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());//[IMP]网页与SQL关联变量名称不一致
            }
            sqlstr.AppendLine(" and XLXSBJDYZZC_BJDID = :pBJDID ");
            // An empty BJDID is bound as a single space, so without a quote the filter matches
            // only rows stored with a blank BJDID.
            entity.Param.Add("pBJDID", txtBJDID.Value.Trim().Equals("") ? " " : txtBJDID.Value.Trim());
            // The CPMLID filter is added only when the query page supplied one.
            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
            {
                sqlstr.AppendLine(" and XLXSBJDYZZC_CPMLID = :pCPMLID ");
                entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value.Trim());//[IMP]网页与SQL关联变量名称不一致
            }

            // The group key matches the DataKeyNames triple apart from JGBID, which the WHERE
            // clause already fixes.
            sqlstr.AppendLine(" group by XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMSX, XLXSBJDYZZC_ZXJMXX ");
            sqlstr.AppendLine(" ) a ");
            // A left join keeps groups whose CPMLID has no XLXSCPML row.
            sqlstr.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJDYZZC_CPMLID ");
            sqlstr.AppendLine(" where 1=1 ");
            // In BJDID mode, only catalogues used by the quote's detail lines are kept. A detail
            // line's CPMLID is taken from the XLXSBJXHML row with the same XLXHID and DYDJID (AA);
            // when that is blank, the row with a blank DYDJID (BB) is used instead.
            if (!txtBJDID.Value.Trim().Equals(""))
            {
                sqlstr.AppendLine(" and exists (select 1 from XLXSBJDMX ");
                sqlstr.AppendLine("          left join XLXSBJXHML AA on AA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and AA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                sqlstr.AppendLine("          left join XLXSBJXHML BB on BB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and BB.XLXSBJXHML_DYDJID = ' '   ");
                sqlstr.AppendLine("      where 1=1 ");
                sqlstr.AppendLine("      and XLXSBJDMX_BJDID = :pExBJDID ");
                sqlstr.AppendLine("      and case when ISNULL(AA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(BB.XLXSBJXHML_CPMLID,' ') else ISNULL(AA.XLXSBJXHML_CPMLID,' ') end =a.XLXSBJDYZZC_CPMLID ");
                sqlstr.AppendLine("    ) ");
                entity.Param.Add("pExBJDID", txtBJDID.Value.Trim());
            }
            sqlstr.AppendLine(" order by XLXSBJDYZZC_CPMLID  ");

            return sqlstr.ToString();
        }

        //拼装表头
        private void InitGridView()
        {
            //原材料调整依据
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='C' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // Shared with GetSQL and moduleGV_RowDataBound, which loop over the same rows.
            dsTJYSC = ds;

            // The list is rebuilt from scratch. txtFirstYZID is written only when there is at
            // least one row, so with no factors it keeps its previous value.
            txtTJYZList.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string txt = "";
                // The header suffix and decimal count depend on JJFS: "JJ" gives (元) and 2, "MX"
                // or "DX" gives (X) and 4, and any other value gives (%) and 2.
                int ngt = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    txt = "(元)";
                    ngt = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    txt = "(X)";
                    ngt = 4;
                }
                else
                {
                    txt = "(%)";
                    ngt = 2;
                }
                // Without a BJDID, the numeric overload sets ngt decimals and right alignment.
                // With a BJDID, the text overload is used, because moduleGV_RowDataBound replaces
                // these cells with link HTML.
                if (txtBJDID.Value.Trim().Equals(""))
                {
                    // The "(X)" suffix is removed from column headers only; txtTJYZList still
                    // keeps it.
                    AddColumn("CPMLTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "产品目录" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), ngt, 80);
                    AddColumn("RDTTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "软导体" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), ngt, 80);
                    AddColumn("PBTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "屏蔽" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), ngt, 80);
                    AddColumn("NHTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "耐火" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), ngt, 80);
                }
                else
                {
                    AddColumn("CPMLTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "产品目录" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), 80);
                    AddColumn("RDTTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "软导体" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), 80);
                    AddColumn("PBTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "屏蔽" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), 80);
                    AddColumn("NHTZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), "耐火" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt.Replace("(X)", ""), 80);
                }
                // Appends "YZID|YZMC" plus the unit suffix and a comma. For example, YZID "01",
                // YZMC "N" and JJFS "JJ" add "01|N(元),".
                txtTJYZList.Value += ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + txt + ",";
            }
            // The trailing comma is removed; no factor rows leave the list as an empty string.
            txtTJYZList.Value = txtTJYZList.Value.TrimEnd(',');
            //备注
            AddColumn("BZ", "备注", 150);
        }

        //默认调价表ID
        private String GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='C' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }
        #endregion

        /// <summary>
        /// In BJDID mode, btnGXBJD is shown, the row checkboxes are removed, and
        /// New/Copy/Edit/Delete are disabled. Without a BJDID, the reverse.
        /// </summary>
        private void setBtnVisible()
        {
            if (txtBJDID.Value.Trim().Equals(""))
            {
                btnGXBJD.Visible = false;
                Master.EnableNewBtn = true;
                Master.EnableCopyBtn = true;
                Master.EnableEditBtn = true;
                Master.EnableDeleteBtn = true;
            }
            else
            {
                btnGXBJD.Visible = true;
                grdContentGrid.CheckBox = false;
                Master.EnableNewBtn = false;
                Master.EnableCopyBtn = false;
                Master.EnableEditBtn = false;
                Master.EnableDeleteBtn = false;
            }
        }

        /// <summary>
        /// Opens the value dialog for the group whose keys the client put into the txtYZZ_* fields.
        /// RefreshCtrlID2 tells the dialog which button to click so this grid refreshes when the
        /// dialog closes.
        /// </summary>
        protected void btnYZZTZ_Click(object sender, EventArgs e)
        {
            if (!txtYZZ_JGBID.Value.Trim().Equals("") && !txtYZZ_CPMLID.Value.Trim().Equals(""))
            {
                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "TZYZBJC_YZZTZInfo.aspx";
                pageParams.AddString("BJDID", txtBJDID.Value);
                pageParams.AddString("JGBID", txtYZZ_JGBID.Value);
                pageParams.AddString("CPMLID", txtYZZ_CPMLID.Value);
                pageParams.AddString("ZXJMSX", txtYZZ_ZXJMSX.Value);
                pageParams.AddString("ZXJMXX", txtYZZ_ZXJMXX.Value);
                pageParams.AddString("TJYZList", txtTJYZList.Value.Trim());
                pageParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());

                pageParams.AddString("RefreshCtrlID2", btnRefresh2.ClientID);
                base.OpenDialog(pageParams);
            }
        }

        /// <summary>
        /// Reuses the paging handler to rebuild the SQL and clear the selection after the value
        /// dialog.
        /// </summary>
        protected void btnRefresh2_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// Runs when this page is itself open as a dialog. The owner page's control IDs arrive as
        /// URL parameters: this copies txtTZZ and txtPLSZAll into those controls, clicks the
        /// owner's refresh button, closes this page, and then executes the queued script.
        /// </summary>
        protected void btnRefresh3_Click(object sender, EventArgs e)
        {
            DialogOperationScript OpScript = new DialogOperationScript(this);
            OpScript.SetOwnerControlValue(PageParam.GetRTrimString("txtTZZCID"), txtTZZ.Value.Trim());
            OpScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), txtPLSZAll.Value);
            OpScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshLJJCL"));
            OpScript.CloseSelf();
            OpScript.Execute();
        }
        /// <summary>
        /// 更新报价单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnGXBJD_Click(object sender, EventArgs e)
        {
            // Recalculates the quote given by BJDID, using settings read from the XLXSBJFL record
            // for sBJFLID.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dbSql = new SqlBuilder(db);
            string bjdid = txtBJDID.Value.Trim();
            string sBJU003 = PageParam.GetRTrimString("sBJU003");
            string bjflid = PageParam.GetRTrimString("sBJFLID");
            string sBJU002 = PageParam.GetRTrimString("sBJU002");

            txtPLSZAll.Value = PageParam.GetRTrimString("PLSZAll");

            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(bjflid);
            string sXLBJD_TBJCLID = bjflxx.XLXSBJFL_TBJCLID;
            string sXLBJD_LBJCLID = bjflxx.XLXSBJFL_LBJCLID;
            string bjjcllx = bjflxx.XLXSBJFL_BJJCLLX;
            string ljjcllx = bjflxx.XLXSBJFL_LJJCLLX;
            string zdxjjcllx = bjflxx.XLXSBJFL_ZDXJJCLLX;
            string jyf = bjflxx.XLXSBJFL_JYF;
            string yfwlid = bjflxx.XLXSBJFL_YFWLID;
            string bjhyf = bjflxx.XLXSBJFL_BJHYF;
            // bjxswss defaults to 5 and is replaced by XLXSBJFL_CPBJMRXSWS when that value is not
            // empty.
            int bjxswss = 5;
            if (!string.IsNullOrEmpty(bjflxx.XLXSBJFL_CPBJMRXSWS))
                bjxswss = CMISproConvert.StrToInt(bjflxx.XLXSBJFL_CPBJMRXSWS);
            // jjxswss comes from sBJU002, defaults to 5 and is clamped to 0..8. For example, "12"
            // becomes 8, "-1" becomes 0, and an empty value stays 5.
            int jjxswss = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (jjxswss < 0)
            {
                jjxswss = 0;
            }
            else if (jjxswss > 8)
            {
                jjxswss = 8;
            }
            try
            {
                // All updates below share this transaction. Any exception, including a non-empty
                // retMessage, rolls everything back and shows the message.
                db.BeginTrans();
                string[] arrTJYZList = txtTJYZList.Value.Trim().Split(',');
                foreach (var item in arrTJYZList)
                {
                    // Only the YZID before the "|" is used. If txtTJYZList is empty, Split returns
                    // a single empty string, so the loop still runs once with an empty ID.
                    string orderInfo = item.Split('|')[0];
                    //添加价格依据
                    Dictionary<string, string> dicValue = new Dictionary<string, string>();
                    dicValue.Add("sTJYSListC", orderInfo);
                    string retMessage = "";
                    XLBJDUtils.AddXLXSBJDYZZ0(db, bjdid, bjflid, sBJU003, dicValue, false, "", 0, false, false, false, ref retMessage);
                    if (!retMessage.Equals(""))
                    {
                        throw new Exception(retMessage);
                    }
                }
                //更新成本组价
                XLBJDUtils.UpdateBJDMX(db, dbSql, bjflid, bjdid, jjxswss, bjjcllx, ljjcllx, bjxswss + "", "", 0);
                //直单小计
                XLBJDUtils.UpdateZDXJGS(bjdid, bjflid, bjxswss + "", "", 0);
                XLBJDUtils.UpdateJSJGS(bjdid, bjflid, bjxswss + "", "", 0);
                XLBJDUtils.UpdateXLXSBJD(db, dbSql, bjdid, bjjcllx, ljjcllx, zdxjjcllx, jyf, "", "", yfwlid, bjhyf);

                db.CommitTrans();
            }
            catch (Exception ex)
            {
                // After a rollback the method returns, so the follow-up dialog and the success
                // message below only happen after a commit.
                db.RollbackTrans();
                base.ShowMessage(ex.Message);
                return;
            }

            // Checks whether the category has any factor with TJYS 'C' and BCYTJ 'Y'. If it does,
            // the XLBJD_MX_YZInfo dialog opens with this page's control IDs, so btnRefresh3 can be
            // triggered when it closes. If it does not, a success message is shown and the window
            // closes.
            dbSql.Clear();
            dbSql.Add(" select 1 from XLXSBJFLYZ ");
            dbSql.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID ");
            dbSql.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID ");
            dbSql.Add(" and XLXSTZYZ_TJYS='C' ");
            dbSql.Add(" and XLXSTZYZ_BCYTJ='Y' ");
            dbSql.ParamByName("pBJFLID").Value = bjflid;
            DataSet ds = db.OpenDataSet(dbSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "XLBJD_MX_YZInfo.aspx";
                pageParams.Title = "料价价差率%";
                pageParams.AddString("TZYZBJCList", "FromPage");
                pageParams.AddString("TZBZ", "LJJCLLX");
                pageParams.AddString("BJFLID", bjflid);
                pageParams.AddString("PLSZAll", txtPLSZAll.Value);
                pageParams.AddString("txtTZZCID", txtTZZ.ClientID);
                pageParams.AddString("btnRefreshLJJCL", btnRefresh3.ClientID);
                pageParams.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);

                OpenFuncModuleDialog(100860000, pageParams, btnRefresh3.ClientID);
            }
            else
            {
                base.ShowMessage("更新成功！");
                base.CloseWindow();
            }
        }

        /// <summary>
        /// Each AddColumn overload adds a BoundField to Columns and also inserts a
        /// gtGridView_Column at index 0 of ColumnsEx. ColumnsEx therefore lists the dynamic columns
        /// in reverse order of addition.
        /// </summary>
        private BoundField AddColumn(String sDataField, String HeadText, Int32 Width, TEditType CheckBox)
        {
            BoundField col = new BoundField();
            col.DataField = sDataField;
            col.HeaderText = HeadText;
            col.ItemStyle.Width = Width;
            col.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(col);

            gtGridView_Column gv_col = new gtGridView_Column();
            gv_col.DataField = sDataField;
            gv_col.EditType = TEditType.CheckBox;
            grdContentGrid.ColumnsEx.Insert(0, gv_col);

            return col;
        }

        /// <summary>
        /// Plain text column with hints, used in BJDID mode and for the remark.
        /// </summary>
        private BoundField AddColumn(String sDataField, String HeadText, Int32 Width)
        {
            BoundField col = new BoundField();
            col.DataField = sDataField;
            col.HeaderText = HeadText;
            col.ItemStyle.Width = Width;
            col.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(col);
            gtGridView_Column gv_col = new gtGridView_Column();
            gv_col.DataField = sDataField;
            gv_col.EditType = TEditType.Text;
            gv_col.ShowHint = true;
            grdContentGrid.ColumnsEx.Insert(0, gv_col);
            return col;
        }

        /// <summary>
        /// Numeric column: right-aligned, with NumberDecimalPlace decimals, for example 4 for MX/DX
        /// factors.
        /// </summary>
        private BoundField AddColumn(String sDataField, String HeadText, Int32 NumberDecimalPlace, Int32 Width)
        {
            BoundField col = new BoundField();
            col.DataField = sDataField;
            col.HeaderText = HeadText;
            col.ItemStyle.Width = Width;
            col.HeaderStyle.Width = Width;
            col.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(col);
            gtGridView_Column gv_col = new gtGridView_Column();
            gv_col.DataField = sDataField;
            gv_col.EditType = TEditType.Number;
            gv_col.ShowHint = true;
            gv_col.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Insert(0, gv_col);
            return col;
        }

        /// <summary>
        /// Date column whose width depends on the kind: 125 for DateTime, 72 for anything else.
        /// </summary>
        private BoundField AddColumn(String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField col = new BoundField();
            col.DataField = sDataField;
            col.HeaderText = HeadText;
            col.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            col.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            grdContentGrid.Columns.Add(col);

            gtGridView_Column gv_col = new gtGridView_Column();
            gv_col.DataField = sDataField;
            gv_col.EditType = TEditType.DateTime;
            gv_col.DateTimeEditKins = DateTimeKind;
            grdContentGrid.ColumnsEx.Insert(0, gv_col);
            return col;
        }
    }
}
