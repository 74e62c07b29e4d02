/*
 * Lists quotation categories from XLXSBJFL in one grid. Each row is joined to XLXSCPML for its
 * catalog name, and stored comma lists are rewritten into readable "id|label" text while rows
 * bind. Page_Load sets the SingleGridBase fields, calls InitPage, and runs the standard query on
 * the first request. The query, paging and after-delete paths all reassign
 * entity.EntityTable.QuerySelSql from GetSql before binding. Deletion checks the selected key,
 * passes it to the base delete, then removes child rows in three related tables through the same
 * database object. Two buttons open dialogs for the selected category.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC2.Model;
using System.Data;
using System.Text;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class BJFLList : SingleGridBase
    {
        protected Table tblToolButton;
        protected TableRow TableRow1;
        protected gtToolButton BtnPriceVerify;
        protected gtToolButton BtnCustomer;
        protected gtGridView CategoryGrid;

        /// <summary>
        /// Shared by every handler on this page: it carries the select statement, the delete
        /// parameter and the grid binding. It is created with each page instance, so its SQL has to
        /// be set again on every request that binds.
        /// </summary>
        private QuotationCategoryEntity entity = new QuotationCategoryEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Module identity, master, grid, entity and detail page are all assigned before
            // base.InitPage is called further down.
            UMID = 100860023;
            UMName = "线缆销售报价分类";
            CurMaster = Master;
            ModuleGV = CategoryGrid;
            CurEntity = entity;
            sURLTarget = "BJFLInfo.aspx";

            this.PageHeight = 600;
            this.PageWidth = 750;

            // The single key that row binding, the delete checks and both button handlers read
            // through DataKeys[index]["XLXSBJFL_BJFLID"].
            DataKeyNames = new String[] { "XLXSBJFL_BJFLID" };

            // The query button is switched off, which matches GetSql: it has no filter conditions
            // and only a fixed "where 1=1".
            this.Master.EnableQueryBtn = false;
            base.InitPage();

            // Only the first request binds here; postbacks are left to the event handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// Hides the base Master with a cast to MasterSingleGrid, so EnableQueryBtn is reachable.
        /// Any other master type throws InvalidCastException.
        /// </summary>
        public new N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)base.Master; }
        }

        //查询语句
        private String GetSql()
        {
            // Builds one fixed statement. isnull reports an empty stop flag as 'N'. The catalog
            // column is replaced by RTRIM(id)||'|'||RTRIM(name), so 'A01  ' with 'Copper' becomes
            // "A01|Copper". Rows are sorted by display sequence, then ID.
            StringBuilder tSql = new StringBuilder();

            tSql.AppendLine(" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_XSXH,XLXSBJFL_JGBTJYSS,XLXSBJFL_JGBIDS,XLXSBJFL_XSQYIDS,XLXSBJFL_QYRQ,isnull(XLXSBJFL_TYBZ,'N') AS XLXSBJFL_TYBZ,XLXSBJFL_TYRQ,");
            tSql.AppendLine(" XLXSBJFL_BZ, XLXSBJFL_WHR,XLXSBJFL_WHRID,XLXSBJFL_WHSJ,XLXSBJFL_MRCKC, ");
            tSql.AppendLine(" RTRIM(XLXSBJFL_CPMLID) ||'|'|| RTRIM(XLXSCPML_CPMLMC) AS XLXSBJFL_CPMLID,XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_XSJGBJJ,XLXSBJFL_XSJGBBJJCE,XLXSBJFL_BJJCLLX, ");
            tSql.AppendLine(" XLXSBJFL_TZCLHQ,XLXSBJFL_TZJGBBJ, XLXSBJFL_BJDHQLY,XLXSBJFL_LJJCLLX, ");
            tSql.AppendLine(" XLXSBJFL_XSTZCPBJ, XLXSBJFL_ZDXJGS, XLXSBJFL_XSTZBJJE,XLXSBJFL_XTCPBJYZ,XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF ");
            tSql.AppendLine(" from XLXSBJFL ");
            // A left join keeps categories that have no matching catalog row.
            tSql.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJFL_CPMLID ");
            tSql.AppendLine(" where 1=1 order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");

            return tSql.ToString();
        }

        #region 表格事件
        #region Master_OnStandardQuery 标准查询功能
        /// <summary>
        /// The SQL is assigned before the base handler runs, so both the base query and the
        /// GridDataBind that follows use this statement.
        /// </summary>
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            //过滤条件SQL的保存
            entity.EntityTable.QuerySelSql = GetSql();

            base.Master_OnStandardQuery(sender, e);

            //数据初始化
            entity.GridDataBind(CategoryGrid, tSession);
        }
        #endregion

        #region ModuleGV_PageIndexChanging 表格翻页事件
        /// <summary>
        /// The SQL is reassigned because the entity does not keep it between requests. Clearing
        /// SelectedIndex stops handlers that read DataKeys[SelectedIndex] from using a row position
        /// from the previous page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            //过滤条件SQL的保存
            entity.EntityTable.QuerySelSql = GetSql();

            base.moduleGV_PageIndexChanging(sender, e);
            CategoryGrid.SelectedIndex = -1;
        }
        #endregion

        #region ModuleGV_RowDataBound 行数据绑定事件
        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data key and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns 3, 4 and 5 must keep the order of the bound columns; a null cell renders
                // as "&nbsp;", so both blank forms are skipped before the comma-list text is
                // rewritten.
                if (e.Row.Cells[3].Text.Trim() != "" && e.Row.Cells[3].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[3].Text = GetJGBTJYSS(e.Row.Cells[3].Text.Trim());
                }

                //价格表特殊值处理，获取价格表名称
                if (e.Row.Cells[4].Text.Trim() != "" && e.Row.Cells[4].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[4].Text = GetJGBXX(e.Row.Cells[4].Text.Trim());
                }

                //销售区域id值处理，获取名称
                if (e.Row.Cells[5].Text.Trim() != "" && e.Row.Cells[5].Text.Trim() != "&nbsp;")
                {
                    e.Row.Cells[5].Text = GetXSQYXX(e.Row.Cells[5].Text.Trim());
                }

                // The current row's key is added before the base row handler runs for the same
                // row.
                LinkPageParam.AddString("XLXSBJFL_BJFLID", CategoryGrid.DataKeys[e.Row.RowIndex]["XLXSBJFL_BJFLID"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion

        #region BeforeDelete 删除前事件
        /// <summary>
        /// Needs a selected row: DataKeys[-1] would throw. The key is placed in entity.Param before
        /// the base delete runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref Boolean ActionIsDone)
        {
            entity.Param.Add("XLXSBJFL_BJFLID", CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }
        #endregion

        #region Master_BeforeDeleteAction 删除前判断
        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            // The base checks run first; if they refuse, the checks below are skipped.
            if (!base.Master_BeforeDeleteAction(sender, e))
            {
                return false;
            }

            // The row whose key is exactly "--------" is never deleted.
            if (CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim().Equals("--------"))
            {
                ShowMessage("演示分类不允许删除！");
                return false;
            }

            // Deletion is blocked while any XLXSBJD row refers to this category. Single quotes in
            // the key are doubled, so O'K is written as 'O''K'.
            string tSql = String.Format("select 1 from XLXSBJD where XLXSBJD_BJFLID = '{0}'", CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim().Replace("'", "''"));
            if (CMISproDataBase.ExistsRecord("DBERP", tSql))
            {
                ShowMessage("已被报价单使用，不允许删除！");
                return false;
            }

            return true;
        }
        #endregion

        #region AfterDelete 删除后事件
        protected override void AfterDelete(TDatabase db, ref Boolean ActionIsDone)
        {
            // The base delete runs first. Then child rows in XLXSBJFLKH, XLXSBJFLYZ and
            // XLXSBJFLJSLM for the same key are deleted through the same db.
            base.AfterDelete(db, ref ActionIsDone);

            db.ExecSQL(String.Format("delete from XLXSBJFLKH where XLXSBJFLKH_BJFLID='{0}'", CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim().Replace("'", "''")));

            db.ExecSQL(String.Format("delete from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}'", CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim().Replace("'", "''")));

            db.ExecSQL(String.Format("delete from XLXSBJFLJSLM  where XLXSBJFLJSLM_BJFLID='{0}'", CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim().Replace("'", "''")));
        }
        #endregion

        #region Master_AfterDeleteAction 删除后的查询语句
        protected override bool Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            //过滤条件SQL的保存
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            // The grid is rebound with a fresh statement. The selection is cleared because the
            // deleted row's index no longer points at the same record.
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(CategoryGrid, tSession);
            CategoryGrid.SelectedIndex = -1;

            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Turns a comma list of codes into "code|label" pieces and drops any code other than 1, 2
        /// or 3. For example "1, 3" gives "1|…,3|…", "9" gives "", and TrimEnd removes the last
        /// comma.
        /// </summary>
        private String GetJGBTJYSS(String sJGBTJYSList)
        {
            string sSJGBTJYSList = sJGBTJYSList.Trim();
            string sReturn = "";
            string[] tJGBTJYSArr = sSJGBTJYSList.Split(',');
            for (int i = 0; i < tJGBTJYSArr.Length; i++)
            {
                if (tJGBTJYSArr[i].Trim().Equals("1"))
                {
                    sReturn = sReturn + "1|表价(出厂价)=基价(材料价)&调价" + ",";
                }
                else if (tJGBTJYSArr[i].Trim().Equals("2"))
                {
                    sReturn = sReturn + "2|表价(区域价)=基价(出厂价)&调价" + ",";
                }
                else if (tJGBTJYSArr[i].Trim().Equals("3"))
                {
                    sReturn = sReturn + "3|表价(现行价)=基价(出厂价+材料价价差)&调价" + ",";
                }
            }

            return sReturn.TrimEnd(',');
        }

        //销售区域
        private String GetXSQYXX(String sXSQYIDList)
        {
            // Each ID becomes "id|name", with one database lookup per ID. For example "01,02"
            // gives "01|nameA,02|nameB"; an ID with no match gives "01|".
            string sSXSQYIDList = sXSQYIDList.Trim();
            string sReturn = "";
            string[] tXSQYIDListArr = sSXSQYIDList.Split(',');
            for (int i = 0; i < tXSQYIDListArr.Length; i++)
            {
                sReturn = sReturn + tXSQYIDListArr[i].Trim() + "|" + GetXSQYMC(tXSQYIDListArr[i].Trim()) + ",";
            }

            return sReturn.TrimEnd(',');
        }
        /// <summary>
        /// Uses a bound :pXSQYID parameter. It returns the first column of the first row, or ""
        /// when no row matches.
        /// </summary>
        private String GetXSQYMC(String sXSQYID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            tSql.Add("select XSQY_XSQYMC from XSQY where XSQY_XSQYID=:pXSQYID ");
            tSql.ParamByName("pXSQYID").Value = sXSQYID.Trim();

            DataSet tDS = db.OpenDataSet(tSql);
            string sReturn = "";
            if (tDS.Tables[0].Rows.Count > 0)
            {
                sReturn = tDS.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sReturn;
        }

        //价格表特殊值处理
        private String GetJGBXX(String sJGBIDList)
        {
            // "CUR" gets a fixed label and no lookup; every other ID gets its name from GetJGBMC.
            // For example "CUR,P1" gives "CUR|当前有效价格表,P1|name".
            string sSJGBIDList = sJGBIDList.Trim();
            string sReturn = "";

            string[] tJGBIDListArr = sSJGBIDList.Split(',');
            for (int i = 0; i < tJGBIDListArr.Length; i++)
            {
                if (tJGBIDListArr[i].Trim().Equals("CUR"))
                    sReturn = sReturn + "CUR" + "|" + "当前有效价格表" + ",";
                else
                    sReturn = sReturn + tJGBIDListArr[i].Trim() + "|" + GetJGBMC(tJGBIDListArr[i].Trim()) + ",";
            }

            return sReturn.TrimEnd(',');
        }
        //获取价格表名称
        private String GetJGBMC(String sJGBID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(db);
            // Only rows whose XLXSJGB_MXBH is 'JGB' count. A missing ID gives an empty name.
            tSql.Add("select XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID ");
            tSql.ParamByName("pJGBID").Value = sJGBID.Trim();

            DataSet tDS = db.OpenDataSet(tSql);
            string sReturn = "";
            if (tDS.Tables[0].Rows.Count > 0)
            {
                sReturn = tDS.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sReturn;
        }

        #region btnKH_OnClick 维护客户事件
        protected void btnKH_OnClick(object sender, EventArgs e)
        {
            // Stops with a message when no row is selected; otherwise DataKeys[-1] would be read
            // below.
            if (CategoryGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string sBJFLID = CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim();
            TPageParams tWFParams = new TPageParams();
            tWFParams.UrlPath = "BJFL_KHList.aspx";
            // Unlike the adjustment-factor dialog below, this one sets CallAction to cBack.
            tWFParams.CallAction = TPageCallAction.cBack;
            tWFParams.AddString("BJFLID", sBJFLID);
            OpenDialog(tWFParams);
        }
        #endregion

        #region btnTJYZ_Click 调价因子事件
        protected void btnTJYZ_Click(object sender, EventArgs e)
        {
            if (CategoryGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            // Sends only the category key as BJFLID to BJFL_TJYZList.aspx.
            string sBJFLID = CategoryGrid.DataKeys[CategoryGrid.SelectedIndex]["XLXSBJFL_BJFLID"].ToString().Trim();
            TPageParams tWFParams = new TPageParams();
            tWFParams.UrlPath = "BJFL_TJYZList.aspx";
            tWFParams.AddString("BJFLID", sBJFLID);
            OpenDialog(tWFParams);
        }
        #endregion
    }
}
