/*
 * Lists external-to-internal cable model mappings from XLWBBJDXHDZB in a grid, which can be
 * filtered by either model ID. Each query, page change and post-delete refresh rebuilds the SQL
 * through GetQuerySelSQL after InitEntityByCondition. The replace button asks for confirmation,
 * then in one transaction rewrites the model ID on XLWBBJDMX detail rows from these mappings, for
 * the whole external quote or only for the given line numbers. It then clicks the caller's
 * callback button and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.OleDb;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.GSysMisPro;
using BraraRia.N_PUBLIC;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_XHTHList : SingleGridBase
    {
        //entity,  QueryEntity
        private ModelSubstitutionDetail entity = new ModelSubstitutionDetail();
        private XLBJD_WBBJDMX_XHTH_M queryentity = new XLBJD_WBBJDMX_XHTH_M();

        protected Table tblToolButton;
        protected TableRow TableRow1;
        protected gtToolButton btnTHXH;
        protected gtGridView grdContentGrid;
        protected HiddenField txtDRHHList;

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)(this.Page.Master); }
        }

        //Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;//这是菜单标识用于权限判定，如果为0或者不存在则判定为不需要权限的
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            ModuleGV = grdContentGrid;//指定模块中的GridView实例.
            CurEntity = entity;    
            CurQueryEntity = queryentity;
            sURLTarget = "XLBJD_WBBJDMX_XHTHInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_XHTHQuery.aspx";
            PageWidth = 750;
            PageHeight = 600;
            // Both IDs form the row key, and RowDataBound and BeforeDelete read them back from
            // DataKeys by these names.
            DataKeyNames = new string[] { "XLWBBJDXHDZB_WBXLXHID", "XLWBBJDXHDZB_XLXHID" };
            Master.EnableAttachBtn = false;

            // The selected line numbers arrive as an extended page parameter. They are kept in a
            // hidden field so they are still present when the replace button posts back.
            if (this.PageParam.ContainsExtKey("DRHHList"))
            {
                txtDRHHList.Value = this.PageParam.GetExtRawString("DRHHList");
            }
            if (!IsPostBack)
            {  //默认重新编排序号
                // When SFYC is 'Y', the replace button is hidden and the page serves only as a
                // mapping list.
                if(this.PageParam.ContainsKey("SFYC") && this.PageParam.GetRTrimString("SFYC").Equals("Y")) btnTHXH.Visible = false;
            }

            InitPage();

            //第一次自动查询
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The order matters. Conditions are loaded into the query entity before GetQuerySelSQL
            // reads them and adds parameters, and the SQL is set before the base query runs and
            // the grid is bound.
            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLWBBJDXHDZB_WBXLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDXHDZB_WBXLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLWBBJDXHDZB_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDXHDZB_XLXHID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clearing the selection before paging stops a row index from the old page pointing at
            // a different row on the new one.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        //BeforeDelete
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Deletion takes its keys from the selected grid row, so a row must be selected before
            // this runs.
            entity.Param.Add("XLWBBJDXHDZB_WBXLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDXHDZB_WBXLXHID"].ToString().Trim());
            entity.Param.Add("XLWBBJDXHDZB_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDXHDZB_XLXHID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        //AfterDelete
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            { return false; }

            base.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 获得查询的SQL
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetQuerySelSQL()
        {
            // Each filter is added only when its trimmed condition is non-empty, and its parameter
            // goes into entity.Param. With both conditions empty, the query returns every mapping
            // ordered by internal model ID and then external model ID.
            StringBuilder sqlbuild = new StringBuilder();
            sqlbuild.AppendLine("     select XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_XLXHID,   ");
            sqlbuild.AppendLine("            XLWBBJDXHDZB_WHR, XLWBBJDXHDZB_WHRID,XLWBBJDXHDZB_WHSJ from XLWBBJDXHDZB  ");
            sqlbuild.AppendLine("where 1=1 ");
            if (!CurQueryEntity.FieldByName("WBXLXHID").Value.Trim().Equals(""))
            {
                sqlbuild.AppendLine(" AND XLWBBJDXHDZB_WBXLXHID=:XLWBBJDXHDZB_WBXLXHID");
                entity.Param.Add("XLWBBJDXHDZB_WBXLXHID", CurQueryEntity.FieldByName("WBXLXHID").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("XTXLXHID").Value.Trim().Equals(""))
            {
                sqlbuild.AppendLine(" AND XLWBBJDXHDZB_XLXHID=:XLWBBJDXHDZB_XLXHID");
                entity.Param.Add("XLWBBJDXHDZB_XLXHID", CurQueryEntity.FieldByName("XTXLXHID").Value.Trim());
            }
            sqlbuild.AppendLine(" order by XLWBBJDXHDZB_XLXHID,XLWBBJDXHDZB_WBXLXHID ");
            return sqlbuild;
        }

        protected void btnTHXH_Click(object sender, EventArgs e)
        {
            // The confirmation takes two requests. On the first, the answer is empty, so the
            // question is asked and the handler returns. When the user answers, the handler runs
            // again: it returns on 'N' and goes on with 'Y', clearing the stored answer in both
            // cases.
            Confirm.Register("IsQD", "将按替换关系进行型号替换（不区分大小写），是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear(); //清除标记的信息，防止影响后续操作
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }
            string sWBBJDID = this.PageParam.GetRTrimString("WBBJDID");  //外部报价单ID
            // An empty selected quote ID is sent as a single space, the same placeholder the SQL
            // uses for null through isnull(..., ' ').
            string sBJDID = String.Equals(this.PageParam.GetRTrimString("SELBJDID"), "") ? " " : this.PageParam.GetRTrimString("SELBJDID"); //报价单ID

            string sSelHH = txtDRHHList.Value.Trim();//传过来的选中的记录行号 用隐藏控件存储，约定：用逗号分割，同时存在末尾位置，如1,2,
            //如果未指定，则全部

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                //数据
                if (sSelHH.Trim().Equals(""))
                {
                    tsql.Clear();
                    tsql.Add("   merge into XLWBBJDMX tar ");
                    tsql.Add("   using ( ");
                    tsql.Add("           SELECT XLWBBJDXHDZB_XLXHID,XLWBBJDMX_DRHH,XLWBBJDMX_WBBJDID,XLWBBJDMX_BJDID FROM XLWBBJDMX ");
                    // The join compares model IDs in upper case, so the mapping is
                    // case-insensitive, and a null detail model ID is compared as a space.
                    tsql.Add("           	LEFT JOIN XLWBBJDXHDZB  ON UPPER(XLWBBJDXHDZB_WBXLXHID) =UPPER(ISNULL(XLWBBJDMX_XLXHID,' '))");
                    // Rows without a mapping drop out here, because the left join leaves the
                    // mapped external ID null.
                    tsql.Add("           	WHERE XLWBBJDMX_WBBJDID = :pWBBJDID AND isnull(XLWBBJDXHDZB_WBXLXHID,' ') <> ' ' and XLWBBJDMX_BJDID = :pBJDID ");
                    tsql.Add("       ) sor");
                    tsql.Add("       on(");
                    // Source and target match on line number, external quote ID and quote ID, so
                    // each source row updates only its own detail row.
                    tsql.Add("           tar.XLWBBJDMX_DRHH =sor.XLWBBJDMX_DRHH ");
                    tsql.Add("           AND tar.XLWBBJDMX_WBBJDID =sor.XLWBBJDMX_WBBJDID ");
                    tsql.Add("           AND tar.XLWBBJDMX_BJDID =sor.XLWBBJDMX_BJDID ");
                    tsql.Add("       )");
                    tsql.Add("        when matched then update set tar.XLWBBJDMX_XLXHID = sor.XLWBBJDXHDZB_XLXHID ");
                    tsql.ParamByName("pWBBJDID").Value = sWBBJDID;
                    tsql.ParamByName("pBJDID").Value = sBJDID;
                    db.ExecSQL(tsql);
                }
                else
                {
                    // With line numbers given, the update is handed to
                    // CableExternalQuoteDetailList.TZXH_7_SQL on the same open transaction.
                    CableExternalQuoteDetailList.TZXH_7_SQL(db, tsql, sWBBJDID, sBJDID, sSelHH);
                }
                db.CommitTrans();
            }
            catch (Exception exs)
            {
                // Any failure rolls back all changes and returns, so the callback is not clicked
                // and the dialog stays open.
                db.RollbackTrans();
                ShowMessage(exs.Message);
                return;
            }
            ShowMessage("替换完成！");

            DialogOperationScript ds = new DialogOperationScript(this.Page);
            // Clicks the owner page's button named by the btnCallBack parameter, then closes this
            // dialog.
            ds.ClickOwnerButton(this.PageParam.GetRTrimString("btnCallBack"));
            ds.CloseSelf();
            ds.Execute();
        }
    }

    /// <summary>
    /// Maps the XLXSCLQD table and declares no column properties.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860043, UseWhr = false, IsWorkFlow = false)]
    public class XLBJD_WBBJDDREntity : EntityManager
    { 
    }

}
