/*
 * A grid page over table XLXSBJDXYCLGZ, with rows keyed by YCLLX plus YCLGZ. All standard master
 * buttons are disabled. The toolbar's stop and enable buttons read the selected row's keys and
 * update its TYBZ flag and dates. Every query path, whether standard query, paging or after
 * delete, rebuilds the SQL from GetQuerySelSQL. The rows are then bound to the grid through the
 * entity.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDXYCLGZList : SingleGridBase
    {
        protected Table tblYclToolbar;
        protected gtToolButton btnYclTy;
        protected gtToolButton btnYclQy;
        protected gtGridView grdContentGrid;

        private PreprocessRule entity = new PreprocessRule();
        private ExternalWireImportModel queryentity = new ExternalWireImportModel();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "";
            sQueryURLTarget = "XLBJD_WBBJDXYCLGZQuery.aspx";

            PageWidth = 920;
            PageHeight = 620;
            // A composite key. Selection, stop/enable and delete all read both parts from
            // DataKeys.
            DataKeyNames = new String[] { "XLXSBJDXYCLGZ_YCLLX", "XLXSBJDXYCLGZ_YCLGZ" };

            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;

            InitPage();
            // sURLTarget is reset after InitPage on the server. The page also sets the client
            // variable; the try/catch keeps the script from throwing if that variable does not
            // exist.
            sURLTarget = "";
            ScriptManager.RegisterStartupScript(this, GetType(), "urltarget_ycl_clear", "try{sURLTarget='';}catch(e){}", true);

            // On the first load the query runs at once, so the grid is filled without the user
            // asking.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)this.Page.Master; }
        }

        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
        }

        #region "预处理规则_停用/启用"

        protected void btnYclTy_Click(object sender, EventArgs e)
        {
            String sYcllx;
            String sYclgz;
            if (!TryGetSelectedKeys(out sYcllx, out sYclgz))
            {
                return;
            }
            ApplyYclStopState(sYcllx, sYclgz, true);
        }

        protected void btnYclQy_Click(object sender, EventArgs e)
        {
            String sYcllx;
            String sYclgz;
            if (!TryGetSelectedKeys(out sYcllx, out sYclgz))
            {
                return;
            }
            ApplyYclStopState(sYcllx, sYclgz, false);
        }

        /// <summary>
        /// The keys come from DataKeys at SelectedIndex, which is a row on the current page. Paging
        /// resets the index to -1.
        /// </summary>
        private Boolean TryGetSelectedKeys(out String ycllx, out String yclgz)
        {
            ycllx = "";
            yclgz = "";
            if (grdContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请先选择一条预处理规则。");
                return false;
            }

            ycllx = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXYCLGZ_YCLLX"].ToString().Trim();
            yclgz = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXYCLGZ_YCLGZ"].ToString().Trim();
            return true;
        }

        /// <summary>
        /// Stopping sets TYBZ to 'Y', sets TYRQ to today and clears QYRQ. Enabling does the reverse
        /// with 'N' and QYRQ. Both stamp the maintainer fields. The grid is then re-queried. Any
        /// exception is shown as a message instead of propagating.
        /// </summary>
        private void ApplyYclStopState(String ycllx, String yclgz, Boolean stop)
        {
            try
            {
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(DBERP);
                sql.Clear();
                if (stop)
                {
                    sql.Add("update XLXSBJDXYCLGZ set XLXSBJDXYCLGZ_TYBZ = 'Y', ");
                    sql.Add("       XLXSBJDXYCLGZ_TYRQ = :pTYRQ, ");
                    sql.Add("       XLXSBJDXYCLGZ_QYRQ = null, ");
                    sql.Add("       XLXSBJDXYCLGZ_WHR = :pWHR, XLXSBJDXYCLGZ_WHRID = :pWHRID, XLXSBJDXYCLGZ_WHSJ = :pWHSJ ");
                    sql.Add(" where XLXSBJDXYCLGZ_YCLLX = :pYCLLX and XLXSBJDXYCLGZ_YCLGZ = :pYCLGZ ");
                    sql.ParamByName("pTYRQ").Value = CMISproConvert.ConvertDate(System.DateTime.Now);
                }
                else
                {
                    sql.Add("update XLXSBJDXYCLGZ set XLXSBJDXYCLGZ_TYBZ = 'N', ");
                    sql.Add("       XLXSBJDXYCLGZ_QYRQ = :pQYRQ, ");
                    sql.Add("       XLXSBJDXYCLGZ_TYRQ = null, ");
                    sql.Add("       XLXSBJDXYCLGZ_WHR = :pWHR, XLXSBJDXYCLGZ_WHRID = :pWHRID, XLXSBJDXYCLGZ_WHSJ = :pWHSJ ");
                    sql.Add(" where XLXSBJDXYCLGZ_YCLLX = :pYCLLX and XLXSBJDXYCLGZ_YCLGZ = :pYCLGZ ");
                    sql.ParamByName("pQYRQ").Value = CMISproConvert.ConvertDate(System.DateTime.Now);
                }
                sql.ParamByName("pYCLLX").Value = ycllx;
                sql.ParamByName("pYCLGZ").Value = yclgz;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
                DBERP.ExecSQL(sql);
                Master_OnStandardQuery(null, null);
                ShowMessage(stop ? "已停用所选规则。" : "已启用所选规则。");
            }
            catch (Exception ex)
            {
                ShowMessage("更新状态时出错：" + ex.Message);
            }
        }
        #endregion
        #region "查询"
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //设置查询条件
            InitEntityByCondition();

            // InitEntityByCondition must run first, because GetQuerySelSQL reads the condition
            // fields from CurQueryEntity.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();

            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(this.grdContentGrid, tSession);
        }
        #endregion

        #region "GridView的数据操作"

        protected override void moduleGV_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                // Column 0 shows a readable label instead of the stored type code.
                e.Row.Cells[0].Text = FormatYcllxDisplay(drv["XLXSBJDXYCLGZ_YCLLX"].ToString().Trim());

                // 启用列：CheckBox 反映 TYBZ（勾选=N 启用，未勾选=Y 停用）
                CheckBox chkYclQy = (CheckBox)e.Row.FindControl("chkYclQy");
                if (chkYclQy != null)
                {
                    String tybz = drv["XLXSBJDXYCLGZ_TYBZ"].ToString().Trim().ToUpper();
                    chkYclQy.Checked = !tybz.Equals("Y");
                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// The comparison is case-insensitive after trimming. For example, " xhycl" returns
        /// "型号预处理". Unknown codes come back trimmed, and null returns "".
        /// </summary>
        private static string FormatYcllxDisplay(string code)
        {
            if (code == null) return "";
            String c = code.Trim().ToUpper();
            if (c.Equals("GGYCL")) return "规格预处理";
            if (c.Equals("XHYCL")) return "型号预处理";
            return code.Trim();
        }

        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clears the selection so it does not point at a row index on the new page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Both key parts are passed to the entity before the base delete.
            entity.Param.Add("XLXSBJDXYCLGZ_YCLLX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXYCLGZ_YCLLX"].ToString().Trim());
            entity.Param.Add("XLXSBJDXYCLGZ_YCLGZ", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXYCLGZ_YCLGZ"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                // Rebinds with freshly built SQL and clears the selection, since the deleted row's
                // index no longer exists.
                entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
                entity.GridDataBind(this.grdContentGrid, tSession);
                grdContentGrid.SelectedIndex = -1;
                return true;
            }
        }

        /// <summary>
        /// 使视图方法
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            // Conditions are added only for non-empty fields. Their parameters go into
            // entity.Param, and LIKE matches a substring: YCLLX "XH" becomes "%XH%". Rows are
            // sorted by type, then by XLXSBJDXYCLGZ_ZXSX.
            StringBuilder strSb = new StringBuilder();
            strSb.AppendLine("select XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_YCLGZ, XLXSBJDXYCLGZ_TYBZ, XLXSBJDXYCLGZ_TYRQ, XLXSBJDXYCLGZ_BZ, ");
            strSb.AppendLine("       XLXSBJDXYCLGZ_WHR, XLXSBJDXYCLGZ_WHRID, XLXSBJDXYCLGZ_WHSJ, XLXSBJDXYCLGZ_ZXSX ");
            strSb.AppendLine("  from XLXSBJDXYCLGZ ");
            strSb.AppendLine(" where 1=1 ");

            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("YCLLX").Value.Trim()))
            {
                strSb.AppendLine(" and XLXSBJDXYCLGZ_YCLLX like :pYCLLX ");
                entity.Param.Add("pYCLLX", "%" + CurQueryEntity.FieldByName("YCLLX").Value.Trim() + "%");
            }

            if (!String.IsNullOrEmpty(CurQueryEntity.FieldByName("YCLGZ").Value.Trim()))
            {
                strSb.AppendLine(" and XLXSBJDXYCLGZ_YCLGZ like :pYCLGZ ");
                entity.Param.Add("pYCLGZ", "%" + CurQueryEntity.FieldByName("YCLGZ").Value.Trim() + "%");
            }

            strSb.AppendLine(" order by XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_ZXSX ");
            return strSb;
        }
        #endregion        
    }

}
