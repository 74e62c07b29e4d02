/*
 * Maintains the XLXSBJFLJSLM rows for one BJFLID taken from the page parameters. Each row sets a
 * hide flag (YCBZ) for one item LMID under one role type: X, S, H or Q. On the first request,
 * InsertBeforeQuery brings the table up to date before the grid is queried. It removes stale K
 * rows, adds missing K rows for all four role types, and adds rows for the LMIDs that
 * XLBJDUtils.GetLMID returns. The grid is bound through a ListSet that uses the BJFLJS entity. OK
 * writes the four flags of each row in RoleGrid.NewRows inside one transaction, then reports the
 * table as updated to the cache.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_MODEL;
using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    public class RoleColumnVisibilityPage : global::BraraRia.N_MODEL.Page.OperationBase
    {
        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        protected global::BraraRia.N_CONTROL.gtPagePanel PagerPanel;
        protected global::System.Web.UI.UpdatePanel UPSHD;
        protected global::BraraRia.N_CONTROL.gtAjaxGridView RoleGrid;

        /// <summary>
        /// Master
        /// </summary>
        public new MasterOperation Master
        {
            get
            {
                return ((MasterOperation)(base.Master));
            }
        }

        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860023;
            this.UMName = "按角色隐藏栏目";
            this.CurMaster = this.Master;
            this.Tabs = this.Tab;
            this.PageWidth = 700;
            this.PageHeight = 500;
            // The list set binds PagerPanel, RoleGrid, the entity and the update panel together.
            // It is registered before InitPage so the base class can find it.
            this.AddListSetMap(new BraraRia.N_MODEL.Page.ListSet(PagerPanel.ID, null, RoleGrid, entity, UPSHD));

            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "按角色隐藏栏目";
                Master.PnlBill.GroupingText = "按角色隐藏栏目";
                Master.PnlQuery.Visible = false;
                Master.BtnQueryVisible = false;
                Master.BtnReportVisible = false;

                // The table is brought up to date before InitPage and before the first query, so
                // the grid shows the newly inserted rows.
                InsertBeforeQuery(PageParam.GetRTrimString("BJFLID"));
            }
            base.InitPage();

            // Querying and binding happen only on the first request. On postbacks the grid keeps
            // its own state for Master_OnOK to read.
            if (!IsPostBack)
            {
                Master_OnQuery();
                GridDataBind();
            }
        }

        protected override void Master_OnQuery()
        {
            // The entity's filter is set from the page parameter before the base query runs, which
            // ties the grid to the current BJFLID.
            entity.sBJFLID = PageParam.GetRTrimString("BJFLID");
            base.Master_OnQuery();
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override bool Master_OnBeforeOK(object sender, EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }

        protected override bool DataLogicValid()
        {
            return base.DataLogicValid();
        }

        /// <summary>
        /// All updates share one transaction. Any exception rolls every row back and shows the
        /// exception message. The method returns true whether the save succeeded or failed.
        /// </summary>
        protected override bool Master_OnOK()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            dberp.BeginTrans();
            try
            {
                SqlBuilder tmpSQL = new SqlBuilder(dberp);
                if (RoleGrid.NewRows.Count > 0)
                {
                    for (int i = 0; i < RoleGrid.NewRows.Count; i++)
                    {
                        // The grid's columns XJYJS, SJYJS, HJYJS and QTR hold the flags for role
                        // types X, S, H and Q. Each value is written as YCBZ for the row
                        // identified by XLXSBJFLJSLM_LMID.
                        string sXJYJS = RoleGrid.GetValueByFieldName("XJYJS", RoleGrid.NewRows[i]).ToString().Trim();
                        string sSJYJS = RoleGrid.GetValueByFieldName("SJYJS", RoleGrid.NewRows[i]).ToString().Trim();
                        string sHJYJS = RoleGrid.GetValueByFieldName("HJYJS", RoleGrid.NewRows[i]).ToString().Trim();
                        string sQTR = RoleGrid.GetValueByFieldName("QTR", RoleGrid.NewRows[i]).ToString().Trim();
                        string sLMID = RoleGrid.GetValueByFieldName("XLXSBJFLJSLM_LMID", RoleGrid.NewRows[i]).ToString().Trim();
                        string sBJFLID = PageParam.GetRTrimString("BJFLID");
                        UpdateByJSLX(dberp, tmpSQL, sLMID, "X", sBJFLID, sXJYJS);
                        UpdateByJSLX(dberp, tmpSQL, sLMID, "S", sBJFLID, sSJYJS);
                        UpdateByJSLX(dberp, tmpSQL, sLMID, "H", sBJFLID, sHJYJS);
                        UpdateByJSLX(dberp, tmpSQL, sLMID, "Q", sBJFLID, sQTR);
                    }
                }

                DialogOperationScript ds = new DialogOperationScript(this);
                ShowMessage("修改成功!");
                ds.CloseSelf();
                ds.Execute();

                // Reports XLXSBJFLJSLM as changed in DBERP, so cached copies of that table can be
                // refreshed.
                BraraRia.N_MISPRO.Caching.CacheNotify.TableIsUpdated("DBERP", "XLXSBJFLJSLM");

                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
            return true;
        }

        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Cell 0 holds the LMLX code and cell 2 holds the item ID. GridView renders an empty
            // cell as "&nbsp;", so both "" and "&nbsp;" count as empty and are left unchanged.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // This check reads the raw code in cell 0, so it must run before the code is
                // replaced with a label below. A K row takes its name from XLXSBJKZXXSZ, and every
                // other row takes its name from XLBJDUtils.GetLMMC.
                if (e.Row.Cells[0].Text.Trim().Equals("K") && e.Row.Cells[2].Text.Trim() != "" && e.Row.Cells[2].Text.Trim() != "&nbsp;")
                    e.Row.Cells[2].Text = GetKZXXMC(e.Row.Cells[2].Text.Trim());
                else if (e.Row.Cells[2].Text.Trim() != "" && e.Row.Cells[2].Text.Trim() != "&nbsp;")
                    e.Row.Cells[2].Text = XLBJDUtils.GetLMMC(e.Row.Cells[2].Text.Trim());

                // Codes B, M and K are replaced with readable labels. Any other code is shown
                // unchanged.
                if (e.Row.Cells[0].Text.Trim().Equals("B"))
                {
                    e.Row.Cells[0].Text = "按钮";
                }
                else if (e.Row.Cells[0].Text.Trim().Equals("M"))
                {
                    e.Row.Cells[0].Text = "明细栏目";
                }
                else if (e.Row.Cells[0].Text.Trim().Equals("K"))
                {
                    e.Row.Cells[0].Text = "附加信息";
                }
            }
            base.Grid_RowDataBound(sender, e);
        }

        /// <summary>
        /// Does nothing when the BJFLID is blank. The K rows are synchronised first, so
        /// GetExistedLMID already includes their IDs when its result is passed to
        /// XLBJDUtils.GetLMID. Each insert runs in its own transaction, so one failed row does not
        /// undo the others.
        /// </summary>
        private void InsertBeforeQuery(string sBJFLID)
        {
            if (!sBJFLID.Trim().Equals(""))
            {
                DeleteKZXX(sBJFLID);
                InsertKZXX(sBJFLID, "X");
                InsertKZXX(sBJFLID, "S");
                InsertKZXX(sBJFLID, "H");
                InsertKZXX(sBJFLID, "Q");

                List<string> alCDID = new List<string>(XLBJDUtils.GetLMID(GetExistedLMID(sBJFLID)));
                // Q rows are built from the IDs already stored for role type Q only. The X, S and
                // H rows are built from the distinct IDs stored under any role type.
                List<string> alQTR = new List<string>(XLBJDUtils.GetLMID(GetExistedLMIDByJSLX(sBJFLID, "Q")));
                string sLMID;
                if (alQTR.Count > 0)
                {
                    foreach (string s in alQTR)
                    {
                        sLMID = s;
                        InsertByJSLX(sLMID, "Q", sBJFLID);
                    }
                }
                if (alCDID.Count > 0)
                {
                    foreach (string s in alCDID)
                    {
                        sLMID = s;
                        InsertByJSLX(sLMID, "X", sBJFLID);
                        InsertByJSLX(sLMID, "S", sBJFLID);
                        InsertByJSLX(sLMID, "H", sBJFLID);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one row with YCBZ 'N' for the given item and role type. LMLX comes from
        /// XLBJDUtils.GetColumnKind. On error this row alone is rolled back, a generic message is
        /// shown, and the caller continues.
        /// </summary>
        private void InsertByJSLX(string sLMID, string sJSLX, string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            dberp.BeginTrans();
            try
            {
                SqlBuilder tmpSQL = new SqlBuilder(dberp);
                tmpSQL.Clear();
                tmpSQL.Add("insert into XLXSBJFLJSLM(XLXSBJFLJSLM_BJFLID,XLXSBJFLJSLM_JSLX,XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_YCBZ)");
                tmpSQL.Add("values(");
                tmpSQL.Add(":pBJFLID,");
                tmpSQL.Add(":pJSLX,");
                tmpSQL.Add(":pLMLX,");
                tmpSQL.Add(":pLMID,");
                tmpSQL.Add("'N'");
                tmpSQL.Add(")");
                tmpSQL.ParamByName("pBJFLID").Value = string.Format("{0}", sBJFLID);
                tmpSQL.ParamByName("pJSLX").Value = string.Format("{0}", sJSLX);
                tmpSQL.ParamByName("pLMLX").Value = string.Format("{0}", XLBJDUtils.GetColumnKind(sLMID));
                tmpSQL.ParamByName("pLMID").Value = string.Format("{0}", sLMID);
                dberp.ExecSQL(tmpSQL);
                dberp.CommitTrans();
            }
            catch
            {
                dberp.RollbackTrans();
                ShowMessage("操作数据集出错，请和系统管理员联系！");
            }
        }

        /// <summary>
        /// Returns the distinct LMIDs stored for the BJFLID across all role types, sorted. The
        /// Contains check is needed because one ID appears once for each role type. For example, an
        /// ID stored for X, S, H and Q gives four rows but one entry.
        /// </summary>
        private List<string> GetExistedLMID(string sBJFLID)
        {
            List<string> alExistedCDID = new List<string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(dberp);
            tmpSQL.Clear();
            tmpSQL.Add("select XLXSBJFLJSLM_LMID from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID=:pFLID");
            tmpSQL.Add("order by XLXSBJFLJSLM_LMID");
            tmpSQL.ParamByName("pFLID").Value = sBJFLID;
            DataSet objDataSet = dberp.OpenDataSet(tmpSQL);
            if (objDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                {
                    string sLMID = objDataSet.Tables[0].Rows[i]["XLXSBJFLJSLM_LMID"].ToString().Trim();
                    if (!alExistedCDID.Contains(sLMID)) alExistedCDID.Add(sLMID);
                }
            }
            return alExistedCDID;
        }

        /// <summary>
        /// Works like GetExistedLMID, but only for the given role type.
        /// </summary>
        private List<string> GetExistedLMIDByJSLX(string sBJFLID, string sJSLX)
        {
            List<string> alExistedCDID = new List<string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(dberp);
            tmpSQL.Clear();
            tmpSQL.Add("select XLXSBJFLJSLM_LMID from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID=:pFLID and XLXSBJFLJSLM_JSLX=:pJSLX");
            tmpSQL.Add("order by XLXSBJFLJSLM_LMID");
            tmpSQL.ParamByName("pFLID").Value = sBJFLID;
            tmpSQL.ParamByName("pJSLX").Value = sJSLX;
            DataSet objDataSet = dberp.OpenDataSet(tmpSQL);
            if (objDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                {
                    string sLMID = objDataSet.Tables[0].Rows[i]["XLXSBJFLJSLM_LMID"].ToString().Trim();
                    if (!alExistedCDID.Contains(sLMID)) alExistedCDID.Add(sLMID);
                }
            }
            return alExistedCDID;
        }

        /// <summary>
        /// Runs inside the caller's transaction and reuses the caller's SqlBuilder, which is why
        /// Clear is called first. Along with YCBZ, it records the maintaining user's name, user ID
        /// and the current time. If no row matches the three keys, nothing changes and no error is
        /// raised.
        /// </summary>
        private void UpdateByJSLX(TDatabase dberp, SqlBuilder tmpSQL, string sLMID, string sJSLX, string sBJFLID, string sYCBZ)
        {
            tmpSQL.Clear();
            tmpSQL.Add(" update XLXSBJFLJSLM set ");
            tmpSQL.Add("XLXSBJFLJSLM_YCBZ=:pYCBZ");
            tmpSQL.Add(" ,XLXSBJFLJSLM_WHR=:pWHR");
            tmpSQL.Add(" ,XLXSBJFLJSLM_WHSJ=:pWHSJ");
            tmpSQL.Add(" ,XLXSBJFLJSLM_WHRID=:pWHRID");

            tmpSQL.Add(" where XLXSBJFLJSLM_BJFLID=:pBJFLID and XLXSBJFLJSLM_LMID=:pLMID and XLXSBJFLJSLM_JSLX=:pJSLX");
            tmpSQL.ParamByName("pYCBZ").Value = string.Format("{0}", sYCBZ);
            tmpSQL.ParamByName("pWHR").Value = this.CurSession.UserName.Trim();
            tmpSQL.ParamByName("pWHSJ").Value = string.Format("{0}", CMISproConvert.ConvertTime(System.DateTime.Now));
            tmpSQL.ParamByName("pWHRID").Value = this.CurSession.UserId.Trim();
            tmpSQL.ParamByName("pBJFLID").Value = string.Format("{0}", sBJFLID);
            tmpSQL.ParamByName("pLMID").Value = string.Format("{0}", sLMID);
            tmpSQL.ParamByName("pJSLX").Value = string.Format("{0}", sJSLX);
            dberp.ExecSQL(tmpSQL);
        }

        private void DeleteKZXX(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            dberp.BeginTrans();
            try
            {
                SqlBuilder tmpSQL = new SqlBuilder(dberp);
                tmpSQL.Clear();
                // Removes the K rows of this BJFLID whose LMID no longer matches any
                // XLXSBJKZXXSZ_DYZD.
                tmpSQL.Add("delete from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID = :pBJFLID and XLXSBJFLJSLM_LMLX = 'K' ");
                tmpSQL.Add("                         and not exists (select 1 from XLXSBJKZXXSZ where XLXSBJKZXXSZ_DYZD = XLXSBJFLJSLM_LMID ) ");
                tmpSQL.ParamByName("pBJFLID").Value = sBJFLID;
                dberp.ExecSQL(tmpSQL);
                dberp.CommitTrans();
            }
            catch
            {
                dberp.RollbackTrans();
                ShowMessage("操作数据集出错，请和系统管理员联系！");
            }
        }

        /// <summary>
        /// For one role type, inserts a K row with YCBZ 'N' for each XLXSBJKZXXSZ_DYZD that is not
        /// yet stored for this BJFLID. The NOT IN filter makes repeated calls add nothing new, and
        /// calling it for all four role types gives each DYZD four rows.
        /// </summary>
        private void InsertKZXX(string sBJFLID, string sJSLX)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            dberp.BeginTrans();
            try
            {
                SqlBuilder tmpSQL = new SqlBuilder(dberp);
                tmpSQL.Clear();
                tmpSQL.Add("insert into XLXSBJFLJSLM(XLXSBJFLJSLM_BJFLID,XLXSBJFLJSLM_JSLX,XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_YCBZ) ");
                tmpSQL.Add(" select :pBJFLID,:pJSLX,'K',XLXSBJKZXXSZ_DYZD,'N' ");
                tmpSQL.Add("        from XLXSBJKZXXSZ ");
                tmpSQL.Add("        where XLXSBJKZXXSZ_DYZD not in (select XLXSBJFLJSLM_LMID from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID = :pBJFLID and XLXSBJFLJSLM_JSLX = :pJSLX)");
                tmpSQL.ParamByName("pBJFLID").Value = sBJFLID;
                tmpSQL.ParamByName("pJSLX").Value = sJSLX;
                dberp.ExecSQL(tmpSQL);
                dberp.CommitTrans();
            }
            catch
            {
                dberp.RollbackTrans();
                ShowMessage("操作数据集出错，请和系统管理员联系！");
            }
        }

        /// <summary>
        /// Returns the XLXSBJKZXXSZ_MC of the first matching row, or an empty string when no row
        /// matches.
        /// </summary>
        private string GetKZXXMC(string sDYZD)
        {
            string sMC = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tmpSQL = new SqlBuilder(dberp);
            tmpSQL.Clear();
            tmpSQL.Add("select XLXSBJKZXXSZ_MC from XLXSBJKZXXSZ where XLXSBJKZXXSZ_DYZD = :pDYZD");
            tmpSQL.ParamByName("pDYZD").Value = sDYZD;
            DataSet objDataSet = dberp.OpenDataSet(tmpSQL);
            if (objDataSet.Tables[0].Rows.Count > 0)
                sMC = objDataSet.Tables[0].Rows[0]["XLXSBJKZXXSZ_MC"].ToString().Trim();
            return sMC;
        }

        /// <summary>
        /// The entity handed to the ListSet in Page_Load. Master_OnQuery sets its sBJFLID before
        /// each query.
        /// </summary>
        private BJFLJS entity = new BJFLJS();
    }
}
