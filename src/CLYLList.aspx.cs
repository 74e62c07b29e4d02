/*
 * Lists XLXSCLQD rows with 80 per-material quantity columns, using SQL that GetQuerySQL builds
 * from the query entity and paged through SingleGridBase. Each refresh rebuilds that SQL, then
 * renames and hides the material columns from the queried JGCZBID's column list before binding.
 * Workflow overrides check quantities before a submit and copy the engine's state onto the row
 * after each action. Whole-quote submit and return drive the workflow for every row of the
 * selected BJDID. OpenBB exports pending rows as a compressed sheet; its save script posts the
 * sheet back, and Page_Load hands it to ReadBBYS.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Model;
using BraraRia.N_MISPRO.TableCache;
using System.Text;
using System.Collections.Generic;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using System.Xml;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// SingleGridBase does the standard query, paging, delete and workflow work through the
    /// overrides below, using the grid, master page and entities that Page_Load registers on each
    /// request.
    /// </summary>
    public class CLYLList : SingleGridBase
    {
        /// <summary>
        /// Row entity: GetQuerySQL fills its QuerySelSql text and its Param list before each bind,
        /// and the delete and grid bind also go through it.
        /// </summary>
        CLYL entity = new CLYL();
        /// <summary>
        /// Query-condition entity. Its fields SW, WFAWAITER, WPID, JGCZBID, JGCZBBBID, CPMLID,
        /// XLXHID, XLGGID, WLID, WLMC, GCID, BJDID and PXFS drive the WHERE and ORDER BY that
        /// GetQuerySQL builds.
        /// </summary>
        CLYL_M queryentity = new CLYL_M();
        /// <summary>
        /// Maps a material column key such as 第05列 to its display name for the queried JGCZBID. It
        /// stays empty when no JGCZBID is queried, and then initGrid and SetColumnsVisible leave
        /// the material columns as they were.
        /// </summary>
        private Dictionary<string, string> dicHeaderText = new Dictionary<string, string>();

        
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton AutoSizeTableButton;
        protected gtToolButton BatchSubmitButton;
        protected gtToolButton CalculateMaterialWeightButton;
        protected gtToolButton btnDR;
        protected gtToolButton btnCLYL;
        protected gtToolButton ExportMaterialUsageButton;
        protected gtToolButton NotifyByEmailButton;
        protected gtButton btnRefresh;
        protected gtGridView grdGrid;

        /// <summary>
        /// Hides the base Master behind a typed cast so MasterSingleGrid members such as
        /// EnableAttachBtn can be set. The cast throws if the page runs under a master of another
        /// type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((System.Web.UI.Page)this).Master;
            }
        }

        #region 页面初始化
        /// <summary>
        /// Runs on every request. It registers the module id, grid, entities and dialog targets
        /// with the base class before InitPage, sets the query defaults on first load, and finally
        /// handles the save post made by the script that OpenBB builds.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and name used by the base class; RePLTH also hands UMID to the workflow
            // object.
            UMID = 100860014;
            UMName = "线缆销售报价材料用量";
            CurMaster = this.Master;
            ModuleGV = this.grdGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            // Detail and query pages that the base class opens for a row and for the query dialog,
            // at the size given by PageHeight and PageWidth.
            this.sURLTarget = "CLYLInfo.aspx";
            this.sQueryURLTarget = "CLYLQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Key columns kept for each grid row and read back through grdGrid.DataKeys. The
            // four-part XLXHID, XLGGID, XLBZID, DYDJID key identifies an XLXSCLQD row in the
            // updates here.
            DataKeyNames = new String[] { "XLXSCLQD_XLXHID", "XLXSCLQD_XLGGID", "XLXSCLQD_XLBZID", "XLXSCLQD_DYDJID", "XLBZ", "XLXSCLQD_GCID", "XLXSCLQD_WLID",
                                          "XLXSCLQD_JGCZBID","XLXSCLQD_JGCZBBBID","XLXSCLQD_BJDID","XLXSCLQD_WFAWAITER"};
            this.Master.EnableAttachBtn = false;
            //首次加载
            if (!IsPostBack)
            {
                // SW selects the workflow filter in GetQuerySQL: 'W' limits the list to rows the
                // user must handle, 'H' to rows the user has handled, and any other value, such as
                // 'A', adds no workflow filter. A SYSW page parameter opens the page with all
                // rows.
                if (this.PageParam.ContainsKey("SYSW"))
                {
                    CurQueryEntity.FieldByName("SW").Value = "A"; //默认显示所有的记录
                }
                else
                {
                    CurQueryEntity.FieldByName("SW").Value = "W"; //默认显示待我处理的记录
                }

                // A quote id in the page parameters fills the DYBJDH query field; GetQuerySQL also
                // filters by that same parameter through an exists subquery on XLXSBJYLZDMX.
                if (this.PageParam.ContainsKey("XLXSBJDID"))
                {
                    CurQueryEntity.FieldByName("DYBJDH").Value = this.PageParam.GetRTrimString("XLXSBJDID");
                }
                else
                {
                    CurQueryEntity.FieldByName("DYBJDH").Value = "";
                }
                
                CurQueryEntity.FieldByName("PXFS").Value = "";
            }


            //初始按钮是否显示
            if (DSActiveModule.IsActiveModule(101449003))
            {
                // The import button is shown only while module 101449003 is active. This check
                // runs on every request, so the button follows the current module setting.
                btnDR.Style["display"] = "block";
            }
            else
                btnDR.Style["display"] = "none";
       

            // The export button is hidden whatever the settings.
            ExportMaterialUsageButton.Style["display"] = "none";


            // InitPage must run after the properties above are set. The first query then binds the
            // grid with the first-load defaults; later postbacks rebind through the query, paging
            // and refresh handlers.
            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(sender,e);
            }

            //绑定材料用量数据
            if (Request.Form["BBYS"] != null)
            {
                // BBYS is posted by SaveBB in the script from OpenBB and holds a base64,
                // zlib-compressed report. ColumnCount, JGCZBID, JGCZBBBID, WPID and CZBJLDW must
                // be posted with it, because each is read with ToString and a missing field
                // throws. The user id comes from the session, not from the posted UserId.
                string sRep = Request.Form["BBYS"].ToString();
                string sColumnCount = Request.Form["ColumnCount"].ToString();
                string sJGCZBID = Request.Form["JGCZBID"].ToString();
                string sJGCZBBBID = Request.Form["JGCZBBBID"].ToString();
                string sWPID = Request.Form["WPID"].ToString();
                string sUserId = tSession.UserId;
                string sCZBJLDW = Request.Form["CZBJLDW"].ToString();

                ReadBBYS(sRep, sColumnCount, sJGCZBID, sJGCZBBBID, sWPID, sUserId,sCZBJLDW);
            }



        }
         
        #endregion

        #region 事件处理
        /// <summary>
        /// Loads the conditions into the query entity first, so GetQuerySQL sees them and adds its
        /// entity.Param values before the base runs the query. The material headers and visibility
        /// are applied after the base query and before GridDataBind.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            base.Master_OnStandardQuery(sender, e);

            //动态栏目名称
            IfExistMC_Get();//判断是否同一结构尺重表
            initGrid();//改变列头

            entity.GridDataBind(grdGrid, tSession);
        }

        /// <summary>
        /// Rebuilds the SQL and headers the same way as the standard query and clears the selection
        /// so that no row on the new page counts as selected. The base then changes the page.
        /// btnRefresh_Click and btnJSCLZL_OnClick call this with null arguments to reload the grid.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            grdGrid.SelectedIndex = -1;

            //动态栏目名称
            IfExistMC_Get();//判断是否同一结构尺重表
            initGrid();//改变列头
            
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// Adds the selected row's four-part key to entity.Param before the base delete. It needs a
        /// selected row, because grdGrid.DataKeys indexed with SelectedIndex -1 throws.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(Object sender, EventArgs e)
        {
            entity.Param.Add("XLXSCLQD_XLXHID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSCLQD_XLGGID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSCLQD_XLBZID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim());
            // A blank DYDJID is passed as a single space. The same substitution is made wherever
            // this key is matched in the handlers below.
            entity.Param.Add("XLXSCLQD_DYDJID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim());
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// After a successful delete, the grid is queried again and rebound with its headers. When
        /// the base returns false, the method stops before any reload.
        /// </summary>
        protected override bool Master_AfterDeleteAction(Object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            //重新加载数据
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();

            //动态栏目名称
            IfExistMC_Get();//判断是否同一结构尺重表
            initGrid();//改变列头

            entity.GridDataBind(grdGrid, tSession);

            // Cleared because the deleted row's index now points at another row or past the end of
            // the list.
            grdGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Runs after the base delete and uses the same database object. It removes XLXSCLQDWL rows
        /// that no longer have an XLXSCLQD row matching on JGCZBID, JGCZBBBID, JGCZBXH and DRHH.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
            //删除已无对应材料清单的材料物料记录
            SqlBuilder tsqlStr = new SqlBuilder(db);
            tsqlStr.Clear();
            // The inner select correlates on four column pairs, so a material row survives only
            // while an XLXSCLQD row matches on all four.
            tsqlStr.Add("delete from XLXSCLQDWL ");
            tsqlStr.Add("where not exists(select 1 from XLXSCLQD ");
            tsqlStr.Add("                  where XLXSCLQD_JGCZBID=XLXSCLQDWL_JGCZBID and XLXSCLQD_JGCZBBBID=XLXSCLQDWL_JGCZBBBID and XLXSCLQD_JGCZBXH=XLXSCLQDWL_JGCZBXH and XLXSCLQD_DRHH=XLXSCLQDWL_DRHH");
            tsqlStr.Add("                )");
            db.ExecSQL(tsqlStr);
        }

        /// <summary>
        /// For each data row, replaces stored codes in three cells with display text, then sets the
        /// LinkPageParam values that identify the row, all before the base handler runs.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                #region 流程节点，执行人翻译
                // Grid cells that are empty render as "&nbsp;", which has to be treated as empty
                // too.
                if (e.Row.Cells[0].Text.Trim() != "" && e.Row.Cells[0].Text.Trim() != "&nbsp;")
                {
                    try
                    {
                        // The cell text and the row's WFID go to GetWPName, and the result
                        // replaces the cell text. A lookup that throws blanks the cell instead of
                        // failing the bind.
                        e.Row.Cells[0].Text = _curWorkFlow.GetWPName(grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_WFID"].ToString().Trim(), e.Row.Cells[0].Text.Trim());
                    }
                    catch
                    {
                        e.Row.Cells[0].Text = "";
                    }
                }

                // The fifth and fourth cells from the end go through GetUserNames in the same way.
                // Because they are counted from the end, columns added before them keep these
                // offsets, while columns added after them shift them.
                if (e.Row.Cells[e.Row.Cells.Count - 5].Text.Trim() != "" && e.Row.Cells[e.Row.Cells.Count - 5].Text.Trim() != "&nbsp;")
                {
                    try
                    {
                        e.Row.Cells[e.Row.Cells.Count - 5].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[e.Row.Cells.Count - 5].Text.Trim());
                    }
                    catch
                    {
                        e.Row.Cells[e.Row.Cells.Count - 5].Text = "";
                    }

                }

                if (e.Row.Cells[e.Row.Cells.Count - 4].Text.Trim() != "" && e.Row.Cells[e.Row.Cells.Count - 4].Text.Trim() != "&nbsp;")
                {
                    try
                    {
                        e.Row.Cells[e.Row.Cells.Count - 4].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[e.Row.Cells.Count - 4].Text.Trim());
                    }
                    catch
                    {
                        e.Row.Cells[e.Row.Cells.Count - 4].Text = "";
                    }
                }
                #endregion

                //打开明细的关键字，定位当前记录
                LinkPageParam.AddString("XLXSCLQD_XLXHID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_XLGGID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_XLBZID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSCLQD_DYDJID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_DYDJID"].ToString().Trim());

                // WFID and WFInst go into the link parameters with the row key; WFINST is passed
                // without trimming.
                LinkPageParam.AddString("WFID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_WFID"].ToString().Trim());
                LinkPageParam.AddString("WFInst", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCLQD_WFINST"].ToString());

            }

            // The base handler runs after the cells have been rewritten.
            base.moduleGV_RowDataBound(sender, e);
        }




        /// <summary>
        /// Submit check for the selected row. It fails when the node option requires a type-A
        /// JGCZBID and the row has none or one of another type, or when a material column has a
        /// quantity above 0 but no material id. A row missing from the database goes straight to
        /// the base check.
        /// </summary>
        protected override bool CanSubmit()
        {
            string sXLXHID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            string sXLGGID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim();
            string sXLBZID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim();
            string sDYDJID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();
            string sWFID = "";//流程编号
            string sWPID = ""; //流程节点编号
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_WPID,XLXSCLQD_WFID,");
            // Selects XLXSCLQD_SLnn and XLXSCLQDWL_WLIDnn for nn from 01 to 79, each with a
            // trailing comma. Column 80 is added below without a comma, so the list ends properly
            // before FROM.
            for (int i = 1; i < 80; i++)
            {
                sql.Add(string.Format("XLXSCLQD_SL{0},XLXSCLQDWL_WLID{0},", i.ToString().PadLeft(2,'0')));
            }
            sql.Add(" XLXSCLQD_SL80,XLXSCLQDWL_WLID80 ");
            sql.Add(" from XLXSCLQD ");
            // The left join keeps the row when there is no XLXSCLQDWL row. The WLID values then
            // read as empty text, so any positive quantity fails the check below.
            sql.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
            sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;

            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                sWFID = ds.Tables[0].Rows[0]["XLXSCLQD_WFID"].ToString().Trim();
                sWPID = ds.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();

                //是否[结构尺重表为空不允许提交]
                string sOption = _curWorkFlow.GetWPOption(sWFID, sWPID, "结构尺重表为空不允许提交");
                // The node option named 结构尺重表为空不允许提交 is read for this WFID and WPID; the two
                // JGCZBID checks run only when it is 'Y'.
                if (sOption.Equals("Y"))
                {
                    if (ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim().Equals(""))
                    {
                        ShowMessage("结构尺重表--不允许为空！");
                        return false;
                    }

                    // Type 'A' is tested on XLJGCZBML_CZBLX, with the id placed in the text and
                    // single quotes doubled; for example O'B becomes 'O''B'.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLJGCZBML where XLJGCZBML_JGCZBID='{0}' and XLJGCZBML_CZBLX='A'", ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim().Replace("'", "''"))))
                    {
                        ShowMessage("非“A|材料用量(直接维护)”类结构尺重表，请重新选择！");
                        return false;
                    }
                }

                //若当前结构尺重表用量>0时，物料必须存在
                //取材料清单纲目序列对应的回写字段
                sql.Clear();
                // Material columns of the row's JGCZBID and version whose XLXSBJCL_BJHQ is '2'.
                // Each has a CLQDL such as 第07列 that names the SL and WLID column pair to check.
                sql.Add("select XLJGCZBLM_CLQDL,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
                sql.Add(" from XLJGCZBLM");
                sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and XLXSBJCL_BJHQ='2'");
                sql.Add(" order by XLJGCZBLM_CLQDL");
                sql.ParamByName("pJGCZBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                sql.ParamByName("pJGCZBBBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim(); 
                DataSet dsCLLM = db.OpenDataSet(sql);

         
                for (int i = 0; i < dsCLLM.Tables[0].Rows.Count; i++)
                {
                    string clqdl = dsCLLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    // Removing 第 and 列 leaves the two-digit index: 第07列 gives 07, so the check
                    // reads XLXSCLQD_SL07 and XLXSCLQDWL_WLID07. A CLQDL outside 第01列 to 第80列
                    // names a column the query did not select, and the DataRow lookup throws.
                    string inx = clqdl.Replace("第", "").Replace("列", "");
                    double usemodel = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_SL" + inx].ToString());
                    string wlid = ds.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + inx].ToString().Trim();

                    // For example, SL07 = 3.2 with an empty WLID07 stops the submit with a message
                    // naming BJCLID|BJCLMC; SL07 = 0 passes without a material.
                    if (usemodel > 0 && wlid.Equals(""))
                    {
                        ShowMessage(string.Format("{0}|{1}--已维护了材料用量，需要继续指定对应的材料物料才能提交！", dsCLLM.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim(), dsCLLM.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim()));
                        return false;
                    }
                }

            }
            return base.CanSubmit();
        }

        /// <summary>
        /// 重载工作流步骤执行后事件
        /// </summary>
        protected override void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            // The base handler runs first, and nothing is written here when the workflow action
            // did not complete. The row key comes from the grid's selected row.
            base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);
            if (!ActionIsDone) return;
            string sXLXHID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            string sXLGGID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim();
            string sXLBZID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim();
            string sDYDJID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();

            //流程当前状态
            SqlBuilder strSQL = new SqlBuilder(Sender.dbe);
            strSQL.Clear();
            // Reads the row before the write-back below: its old WPID, DRHH, JGCZBXH, JGCZBID and
            // version, CPMLID, and the CZBLX of its JGCZBID.
            strSQL.Add("select XLXSCLQD_WPID,XLXSCLQD_DRHH,XLXSCLQD_JGCZBXH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID,XLJGCZBML_CZBLX from XLXSCLQD ");
            strSQL.Add("LEFT JOIN XLJGCZBML ON XLJGCZBML_JGCZBID = XLXSCLQD_JGCZBID ");
            strSQL.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            strSQL.ParamByName("pXLXHID").Value = sXLXHID;
            strSQL.ParamByName("pXLGGID").Value = sXLGGID;
            strSQL.ParamByName("pXLBZID").Value = sXLBZID;
            strSQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = Sender.dbe.OpenDataSet(strSQL);

            string sWPIDOld = "";
            double fRowNumOld = 0;
            double fXH = 0;
            string sJGCZBID = "";
            string sJGCZBBBID = "";
            string sCPMLID = "";
            string sJGCZBType = "";

            if (ds.Tables[0].Rows.Count > 0)
            {
                sWPIDOld = ds.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();
                fRowNumOld = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString());
                fXH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString());
                sJGCZBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                sJGCZBBBID = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                sCPMLID = ds.Tables[0].Rows[0]["XLXSCLQD_CPMLID"].ToString().Trim();
                sJGCZBType = ds.Tables[0].Rows[0]["XLJGCZBML_CZBLX"].ToString().Trim();
            }

            // When a Send moves the row to node ZZZZ, a missing JGCZBID or one that is not type
            // 'A' throws. The throw comes before the status update below, so the row's stored
            // workflow columns stay unchanged.
            if (Sender.WPID.Equals("ZZZZ"))   //结束状态
            {
                if (Action == TWFAction.Send)
                {
                    if (sJGCZBID.Equals(""))
                    {
                        ActionIsDone = false;
                        throw new Exception("结构尺重表不允许为空！");
                    }
                    if (!sJGCZBType.Equals("A"))
                    {
                        ActionIsDone = false;
                        throw new Exception("非“A|材料用量(直接维护)”类结构尺重表，请重新选择！");
                    }

                }
            }

            //流程状态更新回写
            TDatabase dbe = Sender.dbe;
            SqlBuilder sqlUpdate = new SqlBuilder(dbe);
            // Copies the engine's WFID, WPID, awaiter and handler lists, instance and action name
            // onto the row through Sender.dbe, the workflow's own database object.
            sqlUpdate.Add("update XLXSCLQD set XLXSCLQD_WFID = :pWFID, XLXSCLQD_WPID = :pWPID, XLXSCLQD_WFAWAITER= :pWFAWAITER,XLXSCLQD_WFHANDLER = :pWFHANDLER,XLXSCLQD_WFINST = :pWFINST,XLXSCLQD_ACTNAME = :pACTNAME");
            sqlUpdate.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sqlUpdate.ParamByName("pWFID").Value = Sender.WFID;
            sqlUpdate.ParamByName("pWPID").Value = Sender.WPID;
            sqlUpdate.ParamByName("pWFAWAITER").Value = Sender.Awaiter;
            sqlUpdate.ParamByName("pWFHANDLER").Value = Sender.Handler;
            sqlUpdate.ParamByName("pWFINST").Value = Sender.WFInst;
            sqlUpdate.ParamByName("pACTNAME").Value = Sender.GetWFActionName(Action);
            sqlUpdate.ParamByName("pXLXHID").Value = sXLXHID;
            sqlUpdate.ParamByName("pXLGGID").Value = sXLGGID;
            sqlUpdate.ParamByName("pXLBZID").Value = sXLBZID;
            sqlUpdate.ParamByName("pDYDJID").Value = sDYDJID;
            dbe.ExecSQL(sqlUpdate);


            // A Send that reaches ZZZZ calls CLYLInfo.UpdateXLXSCLQD with the row key and the
            // current user; the call is skipped when the row was not found.
            if (Sender.WPID.Equals("ZZZZ") && Action == TWFAction.Send)   //当结束方式[ZZZZ|完成]时
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    CLYLInfo.UpdateXLXSCLQD(Sender.dbe, sJGCZBID, sJGCZBBBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, tSession.UserId, tSession.UserName);
                }
            }

            // Leaving ZZZZ, by withdrawal or by a manual node change, calls UpdateXLXSCLQD2 with
            // the old DRHH and JGCZBXH read before the update. A move from ZZZZ to any other WPID
            // takes this branch; ZZZZ to ZZZZ does not.
            if (sWPIDOld.Trim().Equals("ZZZZ") && !Sender.WPID.Trim().Equals("ZZZZ"))    //当结束方式[ZZZZ|完成]撤退或从[ZZZZ|完成]直接手动调整节点时
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    CLYLInfo.UpdateXLXSCLQD2(Sender.dbe, sJGCZBID, sJGCZBBBID , fXH , fRowNumOld , sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
            }
        }
        #endregion

        #region 相关处理事件

        /// <summary>
        /// Builds the list query. Values are bound through entity.Param, so callers run
        /// InitEntityByCondition first and then assign the result to QuerySelSql before the query
        /// runs.
        /// </summary>
        private string GetQuerySQL()
        {
            StringBuilder sbSQL = new StringBuilder();
            // JLDW is the BJU003 option value placed in the text as a literal, the same for all
            // rows. XLBZ is the trimmed XLBZID, a pipe, then XLBZ_XLBZLXMC.
            sbSQL.AppendLine("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,RTRIM(XLXSCLQD_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ,XLXSCLQD_DYDJID,'" + GetOption("BJU003")+"' as JLDW,");
            // The code|name columns are built only when a code is present; a null or blank code
            // gives a single space.
            sbSQL.AppendLine("       XLXSCLQD_GCID,case when isnull(XLXSCLQD_GCID,' ')=' ' then ' ' else rtrim(XLXSCLQD_GCID)||'|'||GC_GCMC end as GC,");
            sbSQL.AppendLine("       case when isnull(XLJGCZBML_JGCZBID,' ') = ' ' then ' ' else rtrim(XLJGCZBML_JGCZBID) || '|' || rtrim(XLJGCZBML_JGCZBMC) || '|' || XLXSCLQD_JGCZBBBID end as JGCZB, ");
            // XLCP is the material id, a pipe, then WL_MC, WL_GG, WL_TZ and WL_CL joined by two
            // spaces, then a pipe and WL_JLDW.
            sbSQL.AppendLine("       XLXSCLQD_WLID,case when isnull(XLXSCLQD_WLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCLQD_WLID,' '))||'|'||");
            sbSQL.AppendLine("       rtrim(rtrim(rtrim(rtrim(isnull(WL_MC,' '))||'  '||rtrim(isnull(WL_GG,' ')))||'  '||rtrim(isnull(WL_TZ,' ')))||'  '||rtrim(isnull(WL_CL,' ')))||'|'||rtrim(isnull(WL_JLDW,' ')) end as XLCP,");
            // Emits CL01 to CL80 as quantity, Kg, ratio and loss percent. SL01 = 12.5, CLJGBL01 =
            // 3 and SHL01 = 2 give about 12.5Kg|3|2%; the exact number text depends on the
            // database's char conversion. The fixed columns on the next line follow the last
            // trailing comma.
            for (int i = 1; i <= 80; i++)
            {
                sbSQL.AppendLine(string.Format("rtrim(convert(char,XLXSCLQD_SL{0}))||'Kg|'||rtrim(convert(char,XLXSCLQD_CLJGBL{0}))||'|'||rtrim(convert(char,XLXSCLQD_SHL{0}))||'%' as CL{0},",i.ToString().PadLeft(2,'0')));
            }
            sbSQL.AppendLine("       XLXSCLQD_CPMLID,XLXSCLQD_BZ,XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CLZL,XLXSCLQD_BJDID,XLXSBJDMX_XSSX,");
            sbSQL.AppendLine("       XLXSCLQD_WFID,XLXSCLQD_WPID,XLXSCLQD_WFINST,XLXSCLQD_WFAWAITER,XLXSCLQD_WFHANDLER,XLXSCLQD_ACTNAME ");
            sbSQL.AppendLine("  from XLXSCLQD left join XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID ");
            sbSQL.AppendLine("                left join GC on GC_GCID = XLXSCLQD_GCID ");
            sbSQL.AppendLine("                left join WL on WL_WLID = XLXSCLQD_WLID ");
            sbSQL.AppendLine("                left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSCLQD_BJDID ");
            sbSQL.AppendLine("                                   and XLXSBJDMX_XH = XLXSCLQD_BJDXH ");
            sbSQL.AppendLine("                left join XLJGCZBML on XLJGCZBML_JGCZBID = XLXSCLQD_JGCZBID and XLJGCZBML_JGCZBBBID = XLXSCLQD_JGCZBBBID ");
            // Rows without a WFID are never listed.
            sbSQL.AppendLine(" where isnull(XLXSCLQD_WFID,' ')<>' ' ");
            // 'W' adds the workflow's agent-aware awaiter condition for XLXSBJCLYL. 'H' looks for
            // the user id inside the comma-delimited handler list.
            if (CurQueryEntity.FieldByName("SW").Value.ToString().Trim().Equals("W"))
            {
                sbSQL.AppendLine(" and " + _curWorkFlow.GetWhereAgent("XLXSBJCLYL", tSession.UserId, "XLXSCLQD_WFAWAITER", "XLXSCLQD_WFID", "XLXSCLQD_WPID"));
            }
            else if (CurQueryEntity.FieldByName("SW").Value.ToString().Trim().Equals("H"))
            {
                sbSQL.AppendLine(" and XLXSCLQD_WFHANDLER  like :XLXSCLQD_WFHANDLER ");

                // The commas in %,id,% stop id 12 from matching inside ,112, or ,123,. A match
                // needs the stored list to start and end with a comma.
                entity.Param.Add("XLXSCLQD_WFHANDLER", "%," + tSession.UserId + ",%");
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()))
            {  //待处理人条件
                sbSQL.AppendLine(" and XLXSCLQD_WFAWAITER like :pWFAWITER ");
                entity.Param.Add("pWFAWITER", string.Format("%,{0},%", CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WPID").Value.Trim()))
            {  //当前状态条件
                sbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSCLQD_WPID", CurQueryEntity.FieldByName("WPID").Value.Trim()));
            }

            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {//结构尺重表
                sbSQL.AppendLine(" and XLXSCLQD_JGCZBID = :pJGCZBID ");
                // The query field may hold id|name, so only the text before the first pipe is
                // compared.
                entity.Param.Add("pJGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
            {//结构尺重表版本
                sbSQL.AppendLine(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                entity.Param.Add("pJGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
            {//产品门类条件
                sbSQL.AppendLine(" and XLXSCLQD_CPMLID = :pCPMLID ");
                entity.Param.Add("pCPMLID", CurQueryEntity.FieldByName("CPMLID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {//型号条件
                sbSQL.AppendLine(" and XLXSCLQD_XLXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {//规格条件
                // Spec, material id and material name are substring matches. WPID goes through
                // CMISproDataBase.GetWhereEqual, and the remaining fields are exact comparisons.
                sbSQL.AppendLine(" and XLXSCLQD_XLGGID like :pXLGGID ");
                entity.Param.Add("pXLGGID", "%" + CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("WLID").Value.Trim().Equals(""))
            {
                sbSQL.AppendLine(" and XLXSCLQD_WLID like :pWLID ");
                entity.Param.Add("pWLID", "%" + CurQueryEntity.FieldByName("WLID").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("WLMC").Value.Trim().Equals(""))
            {
                sbSQL.AppendLine(" and WL_MC like :pWLMC ");
                entity.Param.Add("pWLMC", "%" + CurQueryEntity.FieldByName("WLMC").Value.Trim() + "%");
            }
            //工厂条件
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("GCID").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLXSCLQD_GCID = :pGCID ");
                entity.Param.Add("pGCID", CurQueryEntity.FieldByName("GCID").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("BJDID").Value.Trim().Equals(""))
            {
                sbSQL.AppendLine(" and XLXSCLQD_BJDID = :pBJDID ");
                entity.Param.Add("pBJDID", CurQueryEntity.FieldByName("BJDID").Value.Trim());
            }

            // With a quote id in the page parameters, only keys found in an XLXSBJYLZDMX detail
            // whose XLXSBJYLZD header carries that BJDID are kept.
            if (PageParam.ContainsKey("XLXSBJDID") && !string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSBJDID")))
            { 
                sbSQL.AppendLine(" and exists (select 1 from XLXSBJYLZDMX ");
                sbSQL.AppendLine(" left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSCLQD_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSCLQD_XLGGID = XLXSBJYLZDMX_XLGGID  ");
                sbSQL.AppendLine(" and XLXSCLQD_XLBZID=XLXSBJYLZDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJYLZDMX_DYDJID  and XLXSBJYLZD_BJDID = :XLXSBJYLZD_BJDID ) ");
                entity.Param.Add("XLXSBJYLZD_BJDID", PageParam.GetRTrimString("XLXSBJDID"));
            }

            // PXFS chooses the sort. 维护时间倒排 sorts by XLXSCLQD_WHSJ, newest first; 报价单号+显示序号 sorts
            // by BJDID and then XLXSBJDMX_XSSX. Any other value, including the empty default,
            // sorts by material, model, spec, standard and voltage.
            if (CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("维护时间倒排"))
            {
                sbSQL.AppendLine(" order by XLXSCLQD_WHSJ DESC, XLXSCLQD_WLID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID  ");
            }
            else if(CurQueryEntity.FieldByName("PXFS").Value.Trim().Equals("报价单号+显示序号"))
            {
                sbSQL.AppendLine(" order by XLXSCLQD_BJDID,XLXSBJDMX_XSSX,XLXSCLQD_WLID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID  ");
            }
            else
            {
                sbSQL.AppendLine(" order by XLXSCLQD_WLID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID");
            }


            return sbSQL.ToString();
        }

        /// <summary>
        /// Loads dicHeaderText for the queried JGCZBID and version, then hides the material columns
        /// without a name. It must run before initGrid, which reads the dictionary.
        /// </summary>
        private void IfExistMC_Get()
        {
            dicHeaderText.Clear();

            // With no JGCZBID queried, the dictionary stays empty and the headers and visibility
            // keep what the last run set.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim())) return;
            dicHeaderText = GetStructureMaterialColumns(CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0], CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());

            //移除无物料的栏目
            SetColumnsVisible();
        }

        /// <summary>
        /// Renames grid columns 13 to 92 from dicHeaderText; a missing or blank name keeps the
        /// column's existing header. For example, 第05列 maps to grdGrid.Columns[17].
        /// </summary>
        private void initGrid()
        {
            for (int i = 1; i <= 80; i++)
            {
                // Keys are 第, a two-digit index and 列: i = 5 gives 第05列, the form of the CLQDL
                // values stored for the table.
                string key = "第" + i.ToString().PadLeft(2, '0') + "列";
                string value = "";
                if (dicHeaderText.ContainsKey(key))
                {
                    value = dicHeaderText[key].Trim();
                }

                if (!value.Equals(""))
                {
                    grdGrid.Columns[i + 12].HeaderText = value;//材料用量列从grdGrid索引13开始
                }

            }
        }

        /// <summary>
        /// Hides the columns without a name, but only when a weight table is chosen. Columns with a
        /// name are made visible again.
        /// </summary>
        private void SetColumnsVisible()
        {
            if (dicHeaderText.Count > 0)
            {
                for (int i = 1; i <= 80; i++)
                {
                    string key = "第" + i.ToString().PadLeft(2, '0') + "列";
                    string value = "";
                    if (dicHeaderText.ContainsKey(key))
                    {
                        value = dicHeaderText[key].Trim();
                    }

                    // A column is visible exactly when its trimmed name is non-empty, so a column
                    // hidden for one table shows again when another table names it. If a table
                    // names only 第01列 and 第03列, columns 13 and 15 show and the others up to 92 are
                    // hidden.
                    grdGrid.Columns[i + 12].Visible = !value.Equals("");

                }
            }
        }


        /// <summary>
        /// Returns the material columns of a JGCZBID and version, keyed by CLQDL in ascending CLQDL
        /// order, leaving out blank CLQDL values. The grid headers, the OpenBB export columns and
        /// the ReadBBYS import mapping all use it.
        /// </summary>
        public static Dictionary<string, string> GetStructureMaterialColumns(string sJGCZBID, string sJGCZBBBID)
        {
            Dictionary<string, string> dicResult = new Dictionary<string, string>();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add(" select XLJGCZBLM_CLQDL, ");
            // The name comes from the linked XLXSBJCL record when there is one, otherwise from
            // XLJGCZBLM_CZBLMMC.
            sql.Add(" case when isnull(XLXSBJCL_BJCLID,' ')=' ' then XLJGCZBLM_CZBLMMC else XLXSBJCL_BJCLMC end as CLMC");
            sql.Add(" from XLJGCZBLM ");
            sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            sql.Add(" order by XLJGCZBLM_CLQDL ");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;

            DataSet ds = db.OpenDataSet(sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Dictionary.Add throws on a repeated key, so a table version may list each CLQDL
                // at most once.
                dicResult.Add(ds.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), ds.Tables[0].Rows[i]["CLMC"].ToString().Trim());
            }

            return dicResult;
        }

        /// <summary>
        /// 报价下线材料清单
        /// </summary>
        public static DataSet GetSizeMaterialData(string sJGCZBID, string sJGCZBBBID, string sWPID, string sUserId)
        {
            // Rows of the given JGCZBID and version at node sWPID whose awaiter list contains
            // sUserId. These are the conditions that ExistsPendingRecord applies to each row when
            // the sheet comes back.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
            sql.Add("  RTRIM(XLXSCLQD_XLBZID)||'|'|| XLBZ_XLBZLXMC as XLBZ");
            sql.Add("  from XLXSCLQD");
            // Orders specs by the lowest XLGGB_XH of the spec. Before the match, * in the row's
            // XLGGID is replaced by ×, so 3*2.5 finds XLGGB_XLGGID 3×2.5; a spec with no XLGGB
            // entry gets a null minXH.
            sql.Add(" left join (select XLGGB_XLGGID as XLGGID,MIN(XLGGB_XH) as minXH from XLGGB where 1=1 ");
            sql.Add(" GROUP BY XLGGB_XLGGID ) tmpXLGGB  on XLGGID = REPLACE(XLXSCLQD_XLGGID , '*','×') ");
            sql.Add("  left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID");
            sql.Add(" where XLXSCLQD_JGCZBID=:pJGCZBID");
            sql.Add("   and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
            sql.Add("   and XLXSCLQD_WPID=:pWPID");
            sql.Add("   and XLXSCLQD_WFAWAITER like :XLXSCLQD_WFAWAITER ");
            sql.Add(" order by XLXSCLQD_XLXHID,XLXSCLQD_XLBZID,minXH,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            sql.ParamByName("pWPID").Value = sWPID;
            sql.ParamByName("XLXSCLQD_WFAWAITER").Value = "%," + sUserId + ",%";

            return db.OpenDataSet(sql);
        }

        /// <summary>
        /// 整单退回
        /// </summary>
        private void RePLTH()
        {
            // Whole-quote return. It needs a selected row with a BJDID, checks all rows of that
            // quote, asks for confirmation, then returns the rows one by one through the workflow.
            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string _BJDID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_BJDID"].ToString().Trim();

            if (_BJDID.Equals(""))
            {
                ShowMessage("当前记录不归属任何报价单，无法整单退回！");
                return;
            }


            // Distinct non-blank WPIDs and awaiter lists across the quote's rows. One entry in
            // each means all rows that have a WPID wait at the same node for the same list of
            // people.
            List<string> lsWPID = new List<string>();
            lsWPID.Clear();

            List<string> lsWFAWAITER = new List<string>();
            lsWFAWAITER.Clear();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            // Rows of the quote in XLXSCLQD_XH order; after confirmation this same set is walked
            // and each row is reread by its key.
            sql.Add("SELECT XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_WFAWAITER FROM XLXSCLQD WHERE XLXSCLQD_BJDID =:pBJDID order by XLXSCLQD_XH ");
            sql.ParamByName("pBJDID").Value = _BJDID;
            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (!lsWPID.Contains(ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim()) && !ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim().Equals(""))
                    {
                        lsWPID.Add(ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim());
                    }

                    if (!lsWFAWAITER.Contains(ds.Tables[0].Rows[i]["XLXSCLQD_WFAWAITER"].ToString().Trim()) && !ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim().Equals(""))
                    {
                        lsWFAWAITER.Add(ds.Tables[0].Rows[i]["XLXSCLQD_WFAWAITER"].ToString().Trim());
                    }
                }
            }
            else
            {
                ShowMessage("记录不存在，请刷新后再试！");
                return;
            }

            // No WPID, or several, stops the return; for example, rows at two different nodes give
            // a count of 2.
            if (!(lsWPID.Count == 1))
            {
                ShowMessage("当前记录对应报价单号下记录的流程状态不一致，无法整单退回！");
                return;
            }

            // A quote whose rows sit at ZZZZ or ZZZY is reported as finished and cannot be
            // returned.
            if (lsWPID.Contains("ZZZZ") || lsWPID.Contains("ZZZY"))
            {
                ShowMessage("当前记录对应报价单号下记录的流程状态已经结束，不允许整单退回！");
                return;
            }

            if (!(lsWFAWAITER.Count == 1))
            {
                ShowMessage("当前记录报价单号下的待处理人不一致，无法整单退回！");
                return;
            }

            // Contains is checked with delimiting commas, so only the whole user id matches.
            if (!(lsWFAWAITER[0].Contains("," + tSession.UserId + ",")))
            {
                ShowMessage("非待您处理的记录，无法整单退回！");
                return;
            }

            // Confirmation round trip. The first click registers GO, asks and returns. The answer
            // arrives on a later request: N clears and stops, Y clears and continues. All the
            // checks above run again on that request.
            Confirm.Register("GO", string.Format("即将自动退回当前记录报价单号下的记录，是否继续？"));
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

            if (Confirm.GetValue("GO").Trim().Equals(""))
            {
                Confirm.Ask("GO");
                return;
            }
            else if (Confirm.GetValue("GO").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("GO").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            string strErrorMes = "";
            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sDYDJID = "";

            // Each row is reread by its four-part key, so its workflow id, instance and node are
            // current when it is returned.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sXLXHID = ds.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim();
                sXLGGID = ds.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim();
                sXLBZID = ds.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim();
                sDYDJID = ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim();

                // A new dictionary is created for each row, so it holds at most that row's entry,
                // keyed by its workflow instance.
                Dictionary<double, CLYLKey> dcLS = new Dictionary<double, CLYLKey>();

                //取出当前节点对应的流程状态
                sql.Clear();
                sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID,XLXSCLQD_WFID,XLXSCLQD_WFINST,XLXSCLQD_WPID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet dsWPID = db.OpenDataSet(sql);
                string sWFID = "";
                double dWFINST = 0;
                string sWPID = "";

                if (dsWPID.Tables[0].Rows.Count > 0)
                {
                    sWFID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_WFID"].ToString().Trim();
                    dWFINST = CMISproConvert.StrToFloat(dsWPID.Tables[0].Rows[0]["XLXSCLQD_WFINST"].ToString().Trim());
                    sWPID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();
                    string sJGCZBID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();

                    /********若尺重表类型不是“A|材料用量(直接维护)”时则跳过*********/
                    if (sJGCZBID.Equals(""))
                    {
                        // Rows with no JGCZBID, or a JGCZBID without a type-A XLJGCZBML record,
                        // are skipped without being reported.
                        continue;
                    }

                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLJGCZBML where XLJGCZBML_JGCZBID='{0}' and XLJGCZBML_CZBLX='A'", sJGCZBID.Replace("'", "''"))))
                    {
                        continue;
                    }

                    /*******************************************************/
                    TWorkflow WFNow = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    WFNow.WFInfo(sWFID, dWFINST, tSession.UserId);
                    bool bEdit = WFNow.WFRights.HasRight(TWFRight.E_Edit);
                    if (!bEdit)
                    {
                        string Executor = WFNow.GetProcessor();
                        if (Executor != "")
                        {
                            continue;
                        }
                    }

                    //判断是否退回的人员是否是当前的待处理操作人
                    CLYLKey ck = new CLYLKey();
                    ck.KeyModelId = sXLXHID;
                    ck.KeySpecId = sXLGGID;
                    ck.KeyStandardId = sXLBZID;
                    ck.KeyVoltageLevelId = sDYDJID;
                    ck.WFID = sWFID;
                    ck.WFINST = dWFINST;
                    ck.WPID = sWPID;

                    dcLS.Add(dWFINST, ck);

                }

                //退回处理 
                foreach (double fwfInst in dcLS.Keys)
                {
                    double dKey = fwfInst;
                    sWFID = dcLS[dKey].WFID;
                    sWPID = dcLS[dKey].WPID;
                    dWFINST = dcLS[dKey].WFINST;

                    // Rows already at ZZZZ or ZZZY are left unchanged.
                    if (sWPID.Equals("ZZZZ") || sWPID.Equals("ZZZY"))
                    {
                    }
                    else
                    {
                        // A new workflow object for each row, enabled, set to this user and this
                        // page's UMID, loads the instance before asking for the previous node.
                        TWorkflow WFNow = new TWorkflow(tSession, new System.Web.Caching.Cache());
                        WFNow.Enabled = true;
                        WFNow.CurUserID = tSession.UserId;
                        WFNow.UMID = UMID;
                        WFNow.WFInfo(sWFID, dWFINST, tSession.UserId);
                        TWFPList wfpLast = new TWFPList();
                        ArrayList arNextWFPAGT = new ArrayList(); //写代理关系
                        ArrayList arNextWFPUsers = new ArrayList();  //存可选执行人列表
                        ArrayList arNextWFPUser = new ArrayList();  //存可选的下一个流程节点列表
                        // WFGetPrevWFP fills wfpLast with the previous nodes and arNextWFPUsers
                        // with that node's users; the return goes to the first previous node.
                        WFNow.WFGetPrevWFP(WFNow.WFID, WFNow.WFInst, ref wfpLast, ref arNextWFPAGT, ref arNextWFPUsers, ref arNextWFPUser);

                        if (wfpLast.WFPCount > 0)
                        {
                            string sNextWPID = wfpLast.WPIDs(0);
                            // The awaiter string is comma-delimited with a comma at both ends:
                            // users u1 and u2 give ,u1,u2, which is the form the %,id,% filters
                            // match.
                            string sAwaiter = ",";
                            foreach (string s in arNextWFPUsers)
                            {
                                sAwaiter += (s + ",");
                            }
                            string sWFIDReturn = WFNow.WFID;
                            double fWFInstReturn = WFNow.WFInst;

                            WFNow.WFInfo(sWFIDReturn, fWFInstReturn, tSession.UserId.Trim());
                            TWFActionParam param = default(TWFActionParam);
                            param.sOpinion = "整单退回";
                            param.sNextWFID = sWFIDReturn;
                            param.sNextWPID = sNextWPID.Trim();
                            param.sNextNotifier = "";  //抄送人
                            param.sNextAwaiter = sAwaiter;
                            param.sWPState = "R"; //流程节点状态，以反映待处理节点的退回状态
                            param.sWFState = "0"; // 0 进行,1 暂停

                    
                            // Master_wfBeforeAction is called with Send before the transaction
                            // starts.
                            Master_wfBeforeAction(TWFAction.Send);
                            // The workflow return and the row's workflow columns are written in
                            // one transaction on the workflow's database object. A failure rolls
                            // both back, shows the message and stops; rows already returned stay
                            // committed.
                            WFNow.dbe.BeginTrans();
                            try
                            {
                                WFNow.WFReturn(sWFID, dWFINST, tSession.UserId, param);

                                //修改XLXSCLQD中对应的流程状态
                                SqlBuilder tempSQL = new SqlBuilder(WFNow.dbe);
                                tempSQL.Clear();
                                // After WFReturn, the workflow object holds the new node, awaiter
                                // and handler, and these are copied onto the row.
                                tempSQL.Text = " update  XLXSCLQD set XLXSCLQD_WFID = :XLXSCLQD_WFID, XLXSCLQD_WPID = :XLXSCLQD_WPID, XLXSCLQD_WFAWAITER= :XLXSCLQD_WFAWAITER,\r\n"
                                             + "  XLXSCLQD_WFHANDLER = :XLXSCLQD_WFHANDLER,XLXSCLQD_WFINST = :XLXSCLQD_WFINST,XLXSCLQD_ACTNAME = :XLXSCLQD_ACTNAME \r\n"
                                             + " where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";
                                tempSQL.ParamByName("XLXSCLQD_WFID").Value = WFNow.WFID;
                                tempSQL.ParamByName("XLXSCLQD_WPID").Value = WFNow.WPID;
                                tempSQL.ParamByName("XLXSCLQD_WFAWAITER").Value = WFNow.Awaiter;
                                tempSQL.ParamByName("XLXSCLQD_WFHANDLER").Value = WFNow.Handler;
                                tempSQL.ParamByName("XLXSCLQD_WFINST").Value = WFNow.WFInst;
                                tempSQL.ParamByName("XLXSCLQD_ACTNAME").Value = WFNow.GetWFActionName(TWFAction.M_Delete);

                                tempSQL.ParamByName("pXLXHID").Value = dcLS[dKey].KeyModelId;
                                tempSQL.ParamByName("pXLGGID").Value = dcLS[dKey].KeySpecId;
                                tempSQL.ParamByName("pXLBZID").Value = dcLS[dKey].KeyStandardId;
                                tempSQL.ParamByName("pDYDJID").Value = dcLS[dKey].KeyVoltageLevelId;

                                WFNow.dbe.ExecSQL(tempSQL);

                                WFNow.dbe.CommitTrans();
                            }
                            catch (Exception ex)
                            {
                                WFNow.dbe.RollbackTrans();
                                ShowMessage(ex.Message);
                                return;
                            }
                        }
                        else
                        {
                            // The assignment replaces any earlier text, so only the last such
                            // message is shown; later rows are still processed.
                            strErrorMes = "上步流程为空，无法退回！";
                        }
                    }
                }
            }


            //提示
            if (!strErrorMes.Equals(""))
                ShowMessage(strErrorMes);
            else
            {
                // Shown only when no message was set, followed by a grid reload through
                // btnRefresh_Click.
                ShowMessage("整单退回--完成！");
                btnRefresh_Click(null, null);
            }
        }

        #region 整单提交

        /// <summary>
        /// 校验是否为材料用量直维类型
        /// </summary>
        private Boolean IsCZBLXA(string sJGCZBID)
        {
            // Returns true when sJGCZBID has no XLJGCZBML record of type 'A', which includes an
            // empty id. Callers treat true as the error case.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLJGCZBML where XLJGCZBML_JGCZBID='{0}' and XLJGCZBML_CZBLX='A'", sJGCZBID.Replace("'", "''"))))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 返回当前报价记录物料与材料清单列数是否匹配的结果
        /// </summary>
        private string GetCLWLJY(string sXLXHID, string sXLGGID, string sXLBZID, string sXLBZMC, string sDYDJID)
        {
            // Returns the row's label when any material column has a quantity above 0 but no
            // material id, otherwise an empty string. It runs the same column check as CanSubmit,
            // without the node option.
            string strResult = "";
            // Label format 【XLXHID,XLGGID,XLBZID|standard name,DYDJID】, the form used in the
            // whole-quote submit messages.
            string strXH = "【" + sXLXHID + "," + sXLGGID + "," + sXLBZID + "|" + sXLBZMC + "," + sDYDJID + "】";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_WPID,XLXSCLQD_WFID,");
            for (int i = 1; i < 80; i++)
            {
                sql.Add(string.Format("XLXSCLQD_SL{0},XLXSCLQDWL_WLID{0},", i.ToString().PadLeft(2, '0')));
            }
            sql.Add(" XLXSCLQD_SL80,XLXSCLQDWL_WLID80 ");
            sql.Add(" from XLXSCLQD ");
            sql.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
            sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;

            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {       

                //若当前结构尺重表用量>0时，物料必须存在
                //取材料清单纲目序列对应的回写字段
                sql.Clear();
                sql.Add("select XLJGCZBLM_CLQDL,XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
                sql.Add(" from XLJGCZBLM");
                sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                sql.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID and XLXSBJCL_BJHQ='2'");
                sql.Add(" order by XLJGCZBLM_CLQDL");
                sql.ParamByName("pJGCZBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                sql.ParamByName("pJGCZBBBID").Value = ds.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                DataSet dsCLLM = db.OpenDataSet(sql);


                for (int i = 0; i < dsCLLM.Tables[0].Rows.Count; i++)
                {
                    string clqdl = dsCLLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    string inx = clqdl.Replace("第", "").Replace("列", "");
                    double usemodel = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSCLQD_SL" + inx].ToString());
                    string wlid = ds.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + inx].ToString().Trim();

                    // The first offending column ends the scan, since one label per row is all the
                    // caller needs.
                    if (usemodel > 0 && wlid.Equals(""))
                    {
                        strResult = strXH;
                        break;
                    }
                }

            }


            return strResult;
        }

        /// <summary>
        /// 整单提交
        /// </summary>
        protected void btnPLTJ_OnClick(object sender, EventArgs e)
        {
            // Whole-quote submit. It checks all rows of the selected row's BJDID, asks for
            // confirmation, then sends each eligible row to its next node in its own transaction.
            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string _BJDID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_BJDID"].ToString().Trim();

            if (_BJDID.Equals(""))
            {
                ShowMessage("当前记录不归属任何报价单，无法整单提交！");
                return;
            }


            List<string> lsWPID = new List<string>();
            lsWPID.Clear();

            string strErrorMes = "";

            TWorkflow WFNow = new TWorkflow(tSession, new System.Web.Caching.Cache());

            string NextWPID = string.Empty;
         


            List<string> lsWFAWAITER = new List<string>();
            lsWFAWAITER.Clear();

            string strErrorMes1 = "";
            string strErrorMes2 = "";
            string strErrorMes3 = "";

            // Any failing row sets these flags to 1. strErrorMes1 and strErrorMes2 keep the last
            // failing row's label, while strErrorMes3 collects the label of every row that fails
            // the material check, one per line.
            int iNoJGCZBID = 0;
            int iErrorXH1 = 0;
            int iErrorXH2 = 0;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            // Reads every row of the quote in XH order, joined to XLBZ for the standard name used
            // in the labels.
            sql.Add("SELECT XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLBZ_XLBZLXMC,XLXSCLQD_DYDJID,XLXSCLQD_WFID,XLXSCLQD_WPID,XLXSCLQD_WFAWAITER FROM XLXSCLQD ");
            sql.Add("LEFT JOIN XLBZ on XLBZ_XLBZID = XLXSCLQD_XLBZID WHERE XLXSCLQD_BJDID =:pBJDID order by XLXSCLQD_XH ");
            sql.ParamByName("pBJDID").Value = _BJDID;
            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (!lsWPID.Contains(ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim()) && !ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim().Equals(""))
                    {
                        lsWPID.Add(ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim());
                    }

                    if (!lsWFAWAITER.Contains(ds.Tables[0].Rows[i]["XLXSCLQD_WFAWAITER"].ToString().Trim()) && !ds.Tables[0].Rows[i]["XLXSCLQD_WPID"].ToString().Trim().Equals(""))
                    {
                        lsWFAWAITER.Add(ds.Tables[0].Rows[i]["XLXSCLQD_WFAWAITER"].ToString().Trim());                        
                    }

                    if(ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim().Equals(""))
                    {
                        iNoJGCZBID = 1;
                        strErrorMes1 = "【" + ds.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim() + "】";                    
                    }

                    // IsCZBLXA is true for a blank JGCZBID as well, so a row without one sets both
                    // this flag and iNoJGCZBID. The empty-id message is checked first and is the
                    // one shown.
                    if (IsCZBLXA(ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim()))
                    {
                        iErrorXH1 = 1;
                        strErrorMes2 = "【" + ds.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim() + "," + ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim() + "】";
                    }

                    //若当前结构尺重表用量>0时，物料必须存在
                    string sXH = GetCLWLJY(ds.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim());
                    if (!sXH.Equals(""))
                    {
                        iErrorXH2 = 1;
                        if (!strErrorMes3.Equals("")) strErrorMes3 += "\r\n";
                        strErrorMes3 += sXH;
                    }
                }
            }
            else
            {
                ShowMessage("记录不存在，请刷新后再试！");
                return;
            }

            // The checks run in this order: a single WPID, not at ZZZZ or ZZZY, a single awaiter
            // list containing the user, then the JGCZBID and material flags. The first failure is
            // the one reported.
            if ( lsWPID.Count != 1 )
            {
                ShowMessage("当前记录对应报价单号下记录的流程状态不一致，无法整单提交！");
                return;
            }

            TStrings ss = new TStrings();
            ss.Text = WFNow.WFGetNextWFP(ds.Tables[0].Rows[0]["XLXSCLQD_WFID"].ToString().Trim(), ds.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim());
            if (ss.Count > 1) NextWPID = ss.Names(1).Trim();

            if (lsWPID.Contains("ZZZZ") || lsWPID.Contains("ZZZY"))
            {
                ShowMessage("当前记录对应报价单号下记录的流程状态已经结束，无法整单提交！");
                return;
            }
            

            if (!(lsWFAWAITER.Count == 1))
            {
                ShowMessage("当前记录对应报价单号下记录的待处理人不一致，无法整单提交！");
                return;
            }

            if (!(lsWFAWAITER[0].Contains("," + tSession.UserId + ",")))
            {
                ShowMessage("非待您处理的记录，无法整单提交！");
                return;
            }

            if (1 == iNoJGCZBID)
            {
                ShowMessage("当前记录对应报价单号下记录" + strErrorMes1 + "的尺重表存在空值，无法整单提交！");
                return;
            }

            if (1 == iErrorXH1)
            {

                ShowMessage("当前记录对应报价单号下记录" + strErrorMes2 + "的尺重表类型非全部“A|材料用量(直接维护)”，无法整单提交！");
                return;
            }

            if (1 == iErrorXH2)
            {

                ShowMessage("当前记录对应报价单号下已维护了材料用量的报价产品未指定对应的材料物料，无法整单提交！\r\n" + strErrorMes3);
                return;
            }


            // The same confirmation round trip as the whole-quote return; all the checks above run
            // again on the answering request.
            string strConfirm = "";
            strConfirm = "即将自动提交当前记录对应报价单号下的材料用量记录，是否继续？";
            Confirm.Register("GO", strConfirm);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

            if (Confirm.GetValue("GO").Trim().Equals(""))
            {
                Confirm.Ask("GO");
                return;
            }
            else if (Confirm.GetValue("GO").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("GO").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            string sXLXHID = "";
            string sXLGGID = "";
            string sXLBZID = "";
            string sXLBZMC = "";
            string sDYDJID = "";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sXLXHID = ds.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim();
                sXLGGID = ds.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim();
                sXLBZID = ds.Tables[0].Rows[i]["XLXSCLQD_XLBZID"].ToString().Trim();
                sXLBZMC = ds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim();
                sDYDJID = ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : ds.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim();


                Dictionary<double, CLYLKey> dcLS = new Dictionary<double, CLYLKey>();

                //取出当前节点对应的流程状态
                sql.Clear();
                // Rereads the row's workflow id, instance and node. dsWPID also supplies the
                // JGCZBID, CPMLID and version used if the submit reaches ZZZZ.
                sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID,XLXSCLQD_WFID,XLXSCLQD_WFINST,XLXSCLQD_WPID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID;
                DataSet dsWPID = db.OpenDataSet(sql);
                string sWFID = "";
                double dWFINST = 0;
                string sWPID = "";

                if (dsWPID.Tables[0].Rows.Count > 0)
                {
                    sWFID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_WFID"].ToString().Trim();
                    dWFINST = CMISproConvert.StrToFloat(dsWPID.Tables[0].Rows[0]["XLXSCLQD_WFINST"].ToString().Trim());
                    sWPID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();

                    string sJGCZBID= dsWPID.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
 
                    /********若尺重表类型不是“A|材料用量(直接维护)”时则跳过*********/
                    if (sJGCZBID.Equals(""))
                    {
                        continue;
                    }

                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLJGCZBML where XLJGCZBML_JGCZBID='{0}' and XLJGCZBML_CZBLX='A'", sJGCZBID.Replace("'", "''"))))
                    {
                        continue;
                    }


                    //判断是否已是最后一个流程节点
                    TWorkflow WFForIsLastWPID = new TWorkflow(tSession, new System.Web.Caching.Cache());
                    WFForIsLastWPID.WFInfo(sWFID, dWFINST, tSession.UserId);
                    // Rows already at the last node of their workflow are skipped. So are rows
                    // whose loaded awaiter list lacks the user, and rows where the user has no
                    // edit right while GetProcessor names an executor.
                    bool bIsLastWPID = WFForIsLastWPID.IsLastWFP(sWFID, WFForIsLastWPID.WPID);
                    if (bIsLastWPID)
                    {
                        continue;
                    }

                    //判断当前待处理节点是否存在工作人员
                    if (!WFForIsLastWPID.Awaiter.Contains("," + tSession.UserId + ","))
                    {
                        continue;
                    }

                    bool bEdit = WFForIsLastWPID.WFRights.HasRight(TWFRight.E_Edit);
                    if (!bEdit)
                    {
                        string Executor = WFForIsLastWPID.GetProcessor();
                        if (Executor != "")
                        {
                            continue;
                        }
                    }

                    CLYLKey ck = new CLYLKey();
                    ck.KeyModelId = sXLXHID;
                    ck.KeySpecId = sXLGGID;
                    ck.KeyStandardId = sXLBZID;
                    ck.KeyVoltageLevelId = sDYDJID;
                    ck.WFID = sWFID;
                    ck.WFINST = dWFINST;
                    ck.WPID = sWPID;

                    dcLS.Add(dWFINST, ck);

                }

                //提交处理 
                foreach (double fwfInst in dcLS.Keys)
                {
                    double dKey = fwfInst;
                    sWFID = dcLS[dKey].WFID;
                    sWPID = dcLS[dKey].WPID;
                    dWFINST = dcLS[dKey].WFINST;

                    if (sWPID.Equals("ZZZZ") || sWPID.Equals("ZZZY"))
                    {
                    }
                    else
                    {

                        TWorkflow wfNew = new TWorkflow(tSession, new System.Web.Caching.Cache());
                        wfNew.Enabled = true;
                        wfNew.CurUserID = tSession.UserId;
                        wfNew.WFInfo(sWFID, dWFINST, tSession.UserId);

                        ss = new TStrings();
                        //判断可流转判断
                        string sNextPath = "";
                        // Entry 1 of the WFGetNextWFP list is taken as the next node. With one
                        // entry or none, the row is reported as having no next step, with the
                        // workflow's sFSWTJSM text appended, and is skipped.
                        ss.Text = wfNew.WFGetNextWFP(sWFID, sWPID);
                        if (ss.Count > 1)
                        {
                            sNextPath = ss.Names(1);
                        }
                        else
                        {
                            string strErrorMesP1 = "【" + dcLS[dKey].KeyModelId + "," + dcLS[dKey].KeySpecId + "," + dcLS[dKey].KeyStandardId + "," + dcLS[dKey].KeyVoltageLevelId + "】没有满足条件的下一步事务！";

                            if (!strErrorMes.Contains(strErrorMesP1))
                            {
                                strErrorMes += strErrorMesP1 + wfNew.sFSWTJSM + "\r\n";
                            }
                            continue;
                        }

                        //判断可用执行人判断
                        ArrayList arUsers = new ArrayList();
                        wfNew.WFGetUsers(sWFID, sNextPath, ref arUsers);
                        // Awaiters of the next node; an empty result is accepted only when the
                        // next node is ZZZZ or ZZZY.
                        string NextAwaiter = wfNew.WFGetNextAwaiter(sWFID, sNextPath);

                        if (NextAwaiter.Trim().Equals("") && !sNextPath.Trim().Equals("ZZZZ") && !sNextPath.Trim().Equals("ZZZY"))
                        {
                            string strErrorMesP1 = "【" + dcLS[dKey].KeyModelId + "," + dcLS[dKey].KeySpecId + "," + dcLS[dKey].KeyStandardId + "," + dcLS[dKey].KeyVoltageLevelId + "】下一步没有执行人！";

                            // A message is added only once even when several rows produce the same
                            // text, and the loop goes on to the next row.
                            if (!strErrorMes.Contains(strErrorMesP1))
                            {
                                strErrorMes += strErrorMesP1 + wfNew.sFSWTJSM + "\r\n";
                            }
                            continue;

                        }
                        else if (NextAwaiter.Length > 250)
                        {
                            // Awaiter lists longer than 250 characters are reported and the row is
                            // skipped, so such a list is never written to XLXSCLQD_WFAWAITER.
                            string strErrorMesP1 = "【" + dcLS[dKey].KeyModelId + "," + dcLS[dKey].KeySpecId + "," + dcLS[dKey].KeyStandardId + "," + dcLS[dKey].KeyVoltageLevelId + "】下一步执行人超长！";

                            if (!strErrorMes.Contains(strErrorMesP1))
                            {
                                strErrorMes += strErrorMesP1 + "\r\n";
                            }
                            continue;
                        }

                        TWFActionParam paramNew = default(TWFActionParam);
                        paramNew.sNextWFID = sWFID;
                        paramNew.sNextWPID = sNextPath;
                        paramNew.WFAction = TWFAction.Send;
                        // When WFWorkIsDone is true, the current node closes with state 9, and the
                        // workflow state is 9 if the next node is a stop node, else 0. Otherwise
                        // the node state is 0 and the workflow state depends on whether the
                        // current node is a stop node.
                        if (wfNew.WFWorkIsDone(sWFID, dWFINST, tSession.UserId))
                        {
                            paramNew.sWPState = "9";//节点状态，9为结束
                            if (!wfNew.WFIsStopWPID(sWFID, sNextPath)) paramNew.sWFState = "0";  //流程状态，0为进行，9为结束
                            else paramNew.sWFState = "9";
                        }
                        else
                        {
                            if (!wfNew.WFIsStopWPID(sWFID, wfNew.WPID.Trim())) paramNew.sWFState = "0";  //流程状态，0为进行，9为结束
                            else paramNew.sWFState = "9";

                            paramNew.sWPState = "0"; //节点状态，待处理节点直接为0

                        }
                        paramNew.sNextAwaiter = NextAwaiter;
                        paramNew.sOpinion = "整单提交";

                        // WFSubmit, the row update and, when ZZZZ is reached,
                        // CLYLInfo.UpdateXLXSCLQD share one transaction. An exception rolls them
                        // back, shows the message and ends the loop, leaving earlier rows
                        // committed.
                        wfNew.dbe.BeginTrans();
                        try
                        {
                            wfNew.WFSubmit(sWFID, dWFINST, tSession.UserId, paramNew);                            

                            //修改XLXSCLQD中对应的流程状态
                            SqlBuilder tempSQL = new SqlBuilder(wfNew.dbe);
                            tempSQL.Clear();
                            tempSQL.Text = " update  XLXSCLQD set XLXSCLQD_WFID = :XLXSCLQD_WFID, XLXSCLQD_WPID = :XLXSCLQD_WPID, XLXSCLQD_WFAWAITER= :XLXSCLQD_WFAWAITER,\r\n"
                                         + "  XLXSCLQD_WFHANDLER = :XLXSCLQD_WFHANDLER,XLXSCLQD_WFINST = :XLXSCLQD_WFINST,XLXSCLQD_ACTNAME = :XLXSCLQD_ACTNAME \r\n"
                                         + " where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";
                            tempSQL.ParamByName("XLXSCLQD_WFID").Value = wfNew.WFID;
                            tempSQL.ParamByName("XLXSCLQD_WPID").Value = wfNew.WPID;
                            tempSQL.ParamByName("XLXSCLQD_WFAWAITER").Value = wfNew.Awaiter;
                            tempSQL.ParamByName("XLXSCLQD_WFHANDLER").Value = wfNew.Handler;
                            tempSQL.ParamByName("XLXSCLQD_WFINST").Value = wfNew.WFInst;
                            tempSQL.ParamByName("XLXSCLQD_ACTNAME").Value = wfNew.GetWFActionName(TWFAction.Send);

                            tempSQL.ParamByName("pXLXHID").Value = dcLS[dKey].KeyModelId;
                            tempSQL.ParamByName("pXLGGID").Value = dcLS[dKey].KeySpecId;
                            tempSQL.ParamByName("pXLBZID").Value = dcLS[dKey].KeyStandardId;
                            tempSQL.ParamByName("pDYDJID").Value = dcLS[dKey].KeyVoltageLevelId;

                            wfNew.dbe.ExecSQL(tempSQL);

                            // Reads wfNew.WPID after the submit, so this runs when the submit
                            // moved the row to ZZZZ.
                            if (wfNew.WPID.Equals("ZZZZ"))
                            {
                                string sJGCZBID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                                string sCPMLID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_CPMLID"].ToString().Trim();
                                string sJGCZBBBID = dsWPID.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                                CLYLInfo.UpdateXLXSCLQD(wfNew.dbe, sJGCZBID, sJGCZBBBID, dcLS[dKey].KeyModelId, dcLS[dKey].KeySpecId, dcLS[dKey].KeyStandardId, dcLS[dKey].KeyVoltageLevelId, tSession.UserId, tSession.UserName);
                            }                            

                            wfNew.dbe.CommitTrans();
                        }
                        catch (Exception ex)
                        {
                            wfNew.dbe.RollbackTrans();
                            ShowMessage(ex.Message);
                            return;
                        }



                    }
                }
            }

            //提示
            if (!strErrorMes.Equals(""))
                ShowMessage(strErrorMes);
            else
            {
                // The success message and the refresh come only when no row was reported.
                ShowMessage("整单提交--完成！");
                btnRefresh_Click(null, null);
            }
        }

        protected void btnPLTJ_MenuItemClick(object sender, string ItemIndex)
        {
            // Menu item 0 runs the whole-quote return; any other index does nothing. int.Parse
            // throws on text that is not a number.
            int index = int.Parse(ItemIndex);
            switch (index)
            {
                case 0:
                    RePLTH();
                    break;
                default:
                    break;
            }
        }

        #endregion


        #region 邮件通知

        protected void btnYJGT_OnClick(object sender, EventArgs e)
        {

            // Requires the mail module right from CheckYJXJ, a selected row, and the user in that
            // row's awaiter list.
            if(!CheckYJXJ(tSession.UserId))
            {
                ShowMessage("无[100232002|邮件]模块权限，无法发送邮件通知！");
                return;
            }

            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }


            string sWFAWAITER = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WFAWAITER"].ToString().Trim();
            if (!sWFAWAITER.Contains("," + tSession.UserId + ","))
            {
                ShowMessage("当前用户并非记录的待处理人！");
                return;
            }

            // The quote's own workflow id and instance come from XLXSBJD. A row without a BJDID,
            // or a BJDID with no XLXSBJD record, stops here.
            string _BJDID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_BJDID"].ToString().Trim();
            string sWFID = "";
            string sWFINST = "";

            //报价单的流程编号和流程实例编号
            if (!string.IsNullOrEmpty(_BJDID))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select XLXSBJD_WFID,XLXSBJD_WFINST from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
                sql.ParamByName("pBJDID").Value = _BJDID;
                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sWFID = ds.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                    sWFINST = ds.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
                }
                else
                {
                    ShowMessage("未找到对应的报价单！");
                    return;
                }
            }
            else
            {
                ShowMessage("未找到对应的报价单！");
                return;
            }


            string SJR = "";
            string CSR = "";

            //获取工作流关键信息
            string XLWFID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WFID"].ToString().Trim();
            string XLWFINST = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WFINST"].ToString().Trim();
            // Two workflow objects: WFNow loads this row's instance and supplies its Creater, and
            // WF loads the quote's instance and supplies the module id of the quote's current
            // node.
            TWorkflow WFNow = new TWorkflow(this.tSession,this.Cache);
            WFNow.WFInfo(XLWFID, CMISproConvert.StrToFloat(XLWFINST), this.tSession.UserId);

            TWorkflow WF = new TWorkflow(this.tSession, this.Cache);
            WF.WFInfo(sWFID, CMISproConvert.StrToFloat(sWFINST), this.tSession.UserId);
            double mdid = WF.WPNMDID;

            //报价单处于该模块节点时，收件人为销售员，抄送创建人
            if (mdid == 100860061D)
            {
                // When that module id equals 100860061, the recipient is the quote's seller from
                // GetXSYYH and the row's creator is copied. Otherwise the row's creator is the
                // only recipient and CSR stays empty.
                SJR = GetXSYYH(_BJDID);
                CSR = WFNow.Creater;
            }
            else
                SJR = WFNow.Creater;


            // Opens CLYL_YJGTInfo.aspx in add mode, passing the quote id, its workflow id and
            // instance, the recipients and the module id as strings.
            TPageParams paNew = new TPageParams();
            paNew.UrlPath = "CLYL_YJGTInfo.aspx";
            paNew.CallAction = TPageCallAction.Add;
            paNew.AddString("tmpBJDID", _BJDID);
            paNew.AddString("tmpWFID", sWFID);
            paNew.AddString("tmpWFINST", sWFINST);
            paNew.AddString("tmpSJR", SJR);
            paNew.AddString("tmpCSR", CSR);
            paNew.AddString("tmpMDID", mdid.ToString().Trim());
            OpenDialog(paNew);
        }
        #endregion

        #region 指定结构尺重表

        /// <summary>
        /// Opens CLYL_JGCZBInfo.aspx for the selected row, but only when the user is an awaiter.
        /// The current table goes as JGCZBID|JGCZBBBID, or empty when none is set, with the refresh
        /// button's client id.
        /// </summary>
        protected void btnZDJGCZB_OnClick(object sender, EventArgs e)
        {
            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string sWFAWAITER = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WFAWAITER"].ToString().Trim();
            if (!sWFAWAITER.Contains("," + tSession.UserId + ","))
            {
                ShowMessage("当前用户并非记录的待处理人！");
                return;
            }

            string _BJDID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_BJDID"].ToString().Trim();
            string _XLXHID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            string _DYDJID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();

            string sJGCZBID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_JGCZBID"].ToString().Trim();
            string sJGCZBBBID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_JGCZBBBID"].ToString().Trim();


            TPageParams pa = new TPageParams();
            pa.UrlPath = "CLYL_JGCZBInfo.aspx";
            pa.AddString("BJDID", _BJDID);
            pa.AddString("XLXHID", _XLXHID);
            pa.AddString("DYDJID", _DYDJID);
            if (!sJGCZBID.Equals(""))
                pa.AddString("JGCZB", sJGCZBID + "|" + sJGCZBBBID);
            else
                pa.AddString("JGCZB", "");

            pa.AddString("btnRefreshClientID", btnRefresh.ClientID);
            OpenDialog(pa);
        }

        #endregion


        #region 从送件复制材料用量

        /// <summary>
        /// True only when module 100232002 is active and the user's right on it allows Insert.
        /// </summary>
        private bool CheckYJXJ(string sGH)
        {
            UserRight rightNew = OpRightUtils.GetUserRight(sGH, 100232002);
            return DSActiveModule.IsActiveModule(100232002) && rightNew.Insert;
        }

        /// <summary>
        /// Material quantity menu for the selected row. It rereads the row; then ZJLR opens the
        /// row's quantity list, PLZJLR opens batch entry, and FZZT opens the copy-paste sheet
        /// through OpenBB.
        /// </summary>
        protected void btnCLYL_MenuItemClick(object sender, string Value)
        {

            if (grdGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string sXLXHID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLXHID"].ToString().Trim();
            string sXLGGID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLGGID"].ToString().Trim();
            string sXLBZID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_XLBZID"].ToString().Trim();
            string sXLBZ = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLBZ"].ToString().Trim();
            string sDYDJID = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_DYDJID"].ToString().Trim();

            // Unit label: XLJGCZBML_CZBJLDW '1' gives Kg/Km, '2' gives Kg/m, and any other value
            // keeps Kg/Km. ReadBBYS reads the part after the slash to scale imported values.
            string sCZBJLDW = "Kg/Km";
            string sCanE = "N";
            string sGC = "";
            string sWLID = "";
            string sJGCZBID = "";
            string sJGCZBBBID = "";
            string sJGCZBMC = "";
            string sWPID = "";
            string sWFID = "";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // XLJGCZBML is joined on the table id alone, and the first returned row supplies the
            // values below.
            sql.Add("select XLXSCLQD_WFAWAITER,XLXSCLQD_GCID,XLXSCLQD_WLID,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBJLDW,XLJGCZBML_JGCZBMC,XLXSCLQD_WPID,XLXSCLQD_WFID ");
            sql.Add(" from XLXSCLQD");
            sql.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
            sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsWFAWAITER = db.OpenDataSet(sql);
            if (dsWFAWAITER.Tables[0].Rows.Count > 0)
            {
                // CanE becomes Y only when the user is in the row's awaiter list; the opened
                // dialogs receive this flag.
                if (dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString().Trim().Contains("," + tSession.UserId + ","))
                {
                    sCanE = "Y";
                }

                sGC = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_GCID"].ToString().Trim();
                sWLID = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_WLID"].ToString().Trim();
                sJGCZBID = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                sJGCZBBBID = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                sJGCZBMC = dsWFAWAITER.Tables[0].Rows[0]["XLJGCZBML_JGCZBMC"].ToString().Trim();

                sWPID = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_WPID"].ToString().Trim();
                sWFID = dsWFAWAITER.Tables[0].Rows[0]["XLXSCLQD_WFID"].ToString().Trim();

                if (dsWFAWAITER.Tables[0].Rows[0]["XLJGCZBML_CZBJLDW"].ToString().Trim().Equals("1"))
                {
                    sCZBJLDW = "Kg/Km";
                }
                else if (dsWFAWAITER.Tables[0].Rows[0]["XLJGCZBML_CZBJLDW"].ToString().Trim().Equals("2"))
                {
                    sCZBJLDW = "Kg/m";
                }
            }
            else
            {
                ShowMessage("当前记录已不存在，请刷新后重试！");
                return;
            }


            switch (Value)
            {
                case "ZJLR":

                    TPageParams paCLYL1 = new TPageParams();
                    paCLYL1.UrlPath = "CLYL_CLYLList.aspx";
                    paCLYL1.AddString("XLXHID", sXLXHID);
                    paCLYL1.AddString("XLGGID", sXLGGID);
                    paCLYL1.AddString("XLBZID", sXLBZID);
                    paCLYL1.AddString("DYDJID", sDYDJID);
                    paCLYL1.AddString("XLBZ", sXLBZ);
                    paCLYL1.AddString("CZBJLDW", sCZBJLDW);
                    paCLYL1.AddString("CanE", sCanE);
                    paCLYL1.AddString("GCID", sGC);
                    paCLYL1.AddString("CPWLID", sWLID);
                    paCLYL1.AddString("JGCZBID", sJGCZBID);
                    paCLYL1.AddString("JGCZBBBID", sJGCZBBBID);
                    paCLYL1.AddString("btnRefreshCID", btnRefresh.ClientID);
                    OpenDialog(paCLYL1);
                    break;
                case "PLZJLR":

                    //当前所选记录的结构尺重表下的材料用量类目
                    Dictionary<string, string> dicCLYLLM2 = GetStructureMaterialColumns(sJGCZBID, sJGCZBBBID);

                    // PLZJLR and FZZT need the table to define material columns, and
                    // GetSizeMaterialData to find at least one row pending for the user at this
                    // node; otherwise a message names the table or the node.
                    if (dicCLYLLM2.Count > 0)
                    {
                        //报价下线材料清单
                        DataSet ds = GetSizeMaterialData(sJGCZBID, sJGCZBBBID,sWPID ,tSession.UserId);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            TPageParams paCLYL2 = new TPageParams();
                            paCLYL2.UrlPath = "CLYL_FZZTCLYLList.aspx";
                            paCLYL2.AddString("JGCZBID", sJGCZBID);
                            paCLYL2.AddString("JGCZBBBID", sJGCZBBBID);
                            paCLYL2.AddString("CZBJLDW", sCZBJLDW);
                            paCLYL2.AddString("WPID", sWPID);
                            paCLYL2.AddString("USERID", tSession.UserId);
                            paCLYL2.AddString("btnRefreshCID", btnRefresh.ClientID);
                            OpenDialog(paCLYL2);
                        }
                        else
                        {
                            ShowMessage(string.Format("未查到符合条件的待我处理记录：尺重表为【{0}】、流程状态为【{1}】", sJGCZBID + "|" + sJGCZBMC, sWPID + "|" + _curWorkFlow.GetWPName(sWFID, sWPID)));
                        }
                    }
                    else
                    {
                        ShowMessage(string.Format("尺重表【{0}】尚未设置材料用量栏目", sJGCZBID + "|" + sJGCZBMC));
                    }
              
                    break;

                case "FZZT":

                    //当前所选记录的结构尺重表下的材料用量类目
                     Dictionary<string, string> dicCLYLLM = GetStructureMaterialColumns(sJGCZBID, sJGCZBBBID);

                    if (dicCLYLLM.Count > 0)
                    {
                        //报价下线材料清单
                        DataSet ds = GetSizeMaterialData(sJGCZBID, sJGCZBBBID,sWPID ,tSession.UserId);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // FZZT passes the columns and pending rows to OpenBB, which lays out
                            // the sheet in that column and row order.
                            OpenBB(dicCLYLLM, ds, sJGCZBID, sJGCZBBBID, sWPID, tSession.UserId,sCZBJLDW);
                        }
                        else
                        {
                            ShowMessage(string.Format("未查到符合条件的待我处理记录：尺重表为【{0}】、流程状态为【{1}】", sJGCZBID + "|" + sJGCZBMC, sWPID+"|"+_curWorkFlow.GetWPName(sWFID,sWPID)));
                        }
                    }
                    else
                    {
                        ShowMessage(string.Format("尺重表【{0}】尚未设置材料用量栏目", sJGCZBID + "|" + sJGCZBMC));
                    }
                    
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Reloads by running the paging handler with null arguments, which queries again,
        /// reapplies the headers and clears the selection.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        #endregion


        #region 导入及材料重量计算

        /// <summary>
        /// Opens the import dialog for the queried table, passing the table text before the first
        /// pipe and the version. OpenDialogClickBtn also receives the refresh button's client id.
        /// </summary>
        protected void btnDR_OnClick(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            TPageParams pa = new TPageParams();
            pa.UrlPath = "CLYL_DRInfo.aspx";
            pa.CallAction = TPageCallAction.View;
            pa.AddString("JGCZBID", CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            pa.AddString("JGCZBBBID", CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            OpenDialogClickBtn(pa, btnRefresh.ClientID);
        }

        /// <summary>
        /// BROWSE opens CLYL_DRYLList.aspx read-only (CanE N) and EDIT opens it editable (CanE Y),
        /// each passing the selected row's GCID and WLID when a row is selected. INSERT opens
        /// CLYL_DRYLInfo.aspx.
        /// </summary>
        protected void btnDCWLYL_MenuItemClick(object sender, string Value)
        {
            switch (Value)
            {
                case "BROWSE":
                    TPageParams paBrowse = new TPageParams();
                    paBrowse.UrlPath = "CLYL_DRYLList.aspx";
                    paBrowse.AddString("CanE", "N");
                    if (grdGrid.SelectedIndex >= 0)
                    {
                        paBrowse.AddString("FromPage", "CLYLList");
                        paBrowse.AddString("GCID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_GCID"].ToString().Trim());
                        paBrowse.AddString("CPWLID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WLID"].ToString().Trim());
                    }
                    OpenDialog(paBrowse);
                    break;

                case "EDIT":
                    TPageParams paEdit = new TPageParams();
                    paEdit.UrlPath = "CLYL_DRYLList.aspx";
                    paEdit.AddString("CanE", "Y");
                    if (grdGrid.SelectedIndex >= 0)
                    {
                        paEdit.AddString("FromPage", "CLYLList");
                        paEdit.AddString("GCID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_GCID"].ToString().Trim());
                        paEdit.AddString("CPWLID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCLQD_WLID"].ToString().Trim());
                    }
                    OpenDialogClickBtn(paEdit, btnRefresh.ClientID);
                    break;

                case "INSERT":
                    TPageParams paInsert = new TPageParams();
                    paInsert.UrlPath = "CLYL_DRYLInfo.aspx";
                    OpenDialogClickBtn(paInsert, btnRefresh.ClientID);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Recalculates material weights for the queried table and version through
        /// CLQDList.UpdatCLZL after a confirmation round trip, then reloads the grid. A table must
        /// be set in the query first.
        /// </summary>
        protected void btnJSCLZL_OnClick(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                ShowMessage("请先选择结构尺重表查询待计算数据！");
                return;
            }

            Confirm.Register("IsQD", "将重新计算当前结构尺重表下的材料重量，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;

            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            CLQDList.UpdatCLZL(db, sql, CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0], CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            ShowMessage("材料重量计算完成！");
            moduleGV_PageIndexChanging(null, null);
        }

        #endregion


        #region 打开制表BB样式设计器
        protected void OpenBB(Dictionary<string, string> dicCLYLLM, DataSet dsCLQD,string sJGCZBID, string sJGCZBBBID, string sWPID, string sUserId, string sCZBJLDW)
        {
            string wizard = "";
            string save = "";
            string ReportWizard = "";
            string sRun = "";

            // nCount is the number of material columns plus 4; it is written as the report's
            // ColumnCount and posted back as ColumnCount.
            int nCount = dicCLYLLM.Count + 4;  //栏目字段数  查询结果
            // Report XML whose row 1 holds the headers 型号, 规格, 标准, 电压等级 and 计量单位 (model, spec,
            // standard, voltage level, unit) in columns 1 to 5; the material names follow from
            // column 6.
            string strRep = @"<?xml version=""1.0"" encoding=""GB2312""?><Report Version=""1.3"" Name=""新报表"" Created=""2020-12-07 08:59:13"" Modified=""2020-12-07 08:59:13"" PaperWidth=""8268"" PaperHeight=""11693"" RowCount=""1"" ColumnCount=""" + nCount + @"""><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns></Columns><Cells><Style Type=""A"" DisplayFormat="""" FontName=""宋体"" FontSize=""9"" FontColor=""#000000"" FontBold=""N"" FontItalic=""N"" FontUnderline=""N"" FontStrikeout=""N"" LeftBorderStyle=""0"" LeftBorderColor=""#000000"" LeftBorderWidth=""0"" TopBorderStyle=""0"" TopBorderColor=""#000000"" TopBorderWidth=""0"" RightBorderStyle=""0"" RightBorderColor=""#000000"" RightBorderWidth=""0"" BottomBorderStyle=""0"" BottomBorderColor=""#000000"" BottomBorderWidth=""0"" DiagLT2RBStyle=""0"" DiagLT2RBColor=""#000000"" DiagLT2RBWidth=""0"" DiagLB2RTStyle=""0"" DiagLB2RTColor=""#000000"" DiagLB2RTWidth=""0"" Color=""#FFFFFF"" Transparent=""N"" Pattern=""1"" PatternColor=""#000000"" HAlignment=""A"" VAlignment=""C"" LeftMargin=""39"" TopMargin=""39"" RightMargin=""39"" BottomMargin=""39"" ThreePartText=""N"" TextControl=""C"" LineSpace=""1"" Locked=""N"" Preview=""Y"" Print=""Y"" SmallFontWordWrap=""N"" FormatFont=""N""><Cell Row=""0"" Column=""0"" Name=""新报表""/></Style><Style FontSize=""12"" FontBold=""Y"" HAlignment=""C""><Cell Row=""1"" Column=""1"" Value=""型号""/><Cell Row=""1"" Column=""2"" Value=""规格""/><Cell Row=""1"" Column=""3"" Value=""标准""/><Cell Row=""1"" Column=""4"" Value=""电压等级""/><Cell Row=""1"" Column=""5"" Value=""计量单位""/>";

            // Material names fill columns 6 onward in the dictionary's key order, and ReadBBYS
            // maps column 6 + n back to the n-th key of GetStructureMaterialColumns, so both must
            // see the same column list. Keys 第02列 and 第05列 land in columns 6 and 7 and come back
            // as SL02 and SL05.
            int ColumnIndex = 6;
            //写栏目抬头
            foreach (string key in dicCLYLLM.Keys)
            {
                strRep += @"<Cell Row=""1"" Column=""" + ColumnIndex.ToString() + @""" Value=""" + dicCLYLLM[key] + @"""/>";
                ColumnIndex++;
            }

            strRep += "</Style>";

            if (dsCLQD.Tables[0].Rows.Count > 0)
            {
                strRep += @"<Style Type=""A"" DisplayFormat="""" FontName=""宋体"" FontSize=""9"" FontColor=""#000000"" FontBold=""N"" FontItalic=""N"" FontUnderline=""N"" FontStrikeout=""N"" LeftBorderStyle=""0"" LeftBorderColor=""#000000"" LeftBorderWidth=""0"" TopBorderStyle=""0"" TopBorderColor=""#000000"" TopBorderWidth=""0"" RightBorderStyle=""0"" RightBorderColor=""#000000"" RightBorderWidth=""0"" BottomBorderStyle=""0"" BottomBorderColor=""#000000"" BottomBorderWidth=""0"" DiagLT2RBStyle=""0"" DiagLT2RBColor=""#000000"" DiagLT2RBWidth=""0"" DiagLB2RTStyle=""0"" DiagLB2RTColor=""#000000"" DiagLB2RTWidth=""0"" Color=""#FFFFFF"" Transparent=""N"" Pattern=""1"" PatternColor=""#000000"" HAlignment=""A"" VAlignment=""C"" LeftMargin=""39"" TopMargin=""39"" RightMargin=""39"" BottomMargin=""39"" ThreePartText=""N"" TextControl=""C"" LineSpace=""1"" Locked=""N"" Preview=""Y"" Print=""Y"" SmallFontWordWrap=""N"" FormatFont=""N"" Urls="""" KEYFIELD="""">";


                for (int i = 0; i < dsCLQD.Tables[0].Rows.Count; i++)
                {

                    // Data starts at report row 2: dataset row i becomes row i + 2, with model,
                    // spec, XLBZ text, voltage and the unit label in columns 1 to 5. The material
                    // cells are left empty for the user to fill.
                    int index = i + 2; //从第二行开始
                    strRep += @"<Cell Row=""" + index + @""" Column=""1"" Value=""" + dsCLQD.Tables[0].Rows[i]["XLXSCLQD_XLXHID"].ToString().Trim() + @"""/>";
                    strRep += @"<Cell Row=""" + index + @""" Column=""2"" Value=""" + dsCLQD.Tables[0].Rows[i]["XLXSCLQD_XLGGID"].ToString().Trim() + @"""/>";
                    strRep += @"<Cell Row=""" + index + @""" Column=""3"" Value=""" + dsCLQD.Tables[0].Rows[i]["XLBZ"].ToString().Trim() + @"""/>";
                    strRep += @"<Cell Row=""" + index + @""" Column=""4"" Value=""" + dsCLQD.Tables[0].Rows[i]["XLXSCLQD_DYDJID"].ToString().Trim() + @"""/>";
                    strRep += @"<Cell Row=""" + index + @""" Column=""5"" Value=""" + sCZBJLDW + @"""/>";
                }

                strRep += "</Style>";
            }
            strRep += @"</Cells></Report>";


            // Encoded with Encoding.Default, compressed with zlib, then base64-encoded; ReadBBYS
            // reverses these steps using the same encoding.
            byte[] oriByte = new byte[0];
            oriByte = System.Text.Encoding.Default.GetBytes(strRep);

            byte[] cvsByte = ZlibCompress.CompressBytes(oriByte);
            string cvsRep = Convert.ToBase64String(cvsByte);

            try
            {
                // Script run in the dialog: it puts the control ActiveXBBForBBYS into design mode
                // and loads the encoded report.
                string sRun1 = string.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';document.all.ActiveXBBForBBYS.EncodedReport = '{0}';", cvsRep);
                // OnSave handler for the control. It posts the encoded report with ColumnCount,
                // JGCZBID, JGCZBBBID, WPID, UserId and CZBJLDW to CLYLList.aspx, where Page_Load
                // picks up BBYS and calls ReadBBYS. On completion it clicks the opener's element
                // ctl00_CPHButton_btnRefresh, closes the window, and alerts on a timeout or an
                // abort.
                String sSave = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'> " +
                   "  function AddPostParam1(sParamsPref, sParamName, sParamValue) " +
                   "  { " +
                   "  if (sParamsPref.length > 0) " +
                   "  sParamsPref += '&'; " +
                   "  return sParamsPref + encodeURIComponent(sParamName) + '=' + " +
                   "  encodeURIComponent(sParamValue); " +
                   "  } " +
                   "  function ShowCodeClassDialog1(executor, eventArgs) " +
                   "  {" +
                   "        top._GT_CURRENT.owner.document.getElementById('ctl00_CPHButton_btnRefresh').click();" +
                    "    top._GT_CURRENT.owner.GT_MinWindow._close();" +
                   "  if (executor.get_responseAvailable()) " +
                   "  { " +
                   "  } " +
                   "  else " +
                   "  {  " +
                   "    if (executor.get_timedOut())  " +
                   "    { " +
                   "        alert('连接超时！'); " +
                   "    } " +
                   "    else if (executor.get_aborted()) " +
                   "    { " +
                   "        alert('操作被终止！'); " +
                   "    } " +
                   "     " +
                   "  } " +
                   "  } " +
                   "  function SaveBB(sBBYS) " +
                   "  {  " +
                   "  var sParams = ''; " +
                   "  sParams = AddPostParam1(sParams,  'BBYS', sBBYS); " +
                   "  sParams = AddPostParam1(sParams,  'ColumnCount', '" + nCount + "'); " +
                   "  sParams = AddPostParam1(sParams,  'JGCZBID', '" + sJGCZBID + "'); " +
                   "  sParams = AddPostParam1(sParams,  'JGCZBBBID', '" + sJGCZBBBID + "'); " +
                   "  sParams = AddPostParam1(sParams,  'WPID', '" + sWPID + "'); " +
                   "  sParams = AddPostParam1(sParams,  'UserId', '" + sUserId + "'); " +
                   "  sParams = AddPostParam1(sParams,  'CZBJLDW', '" + sCZBJLDW + "'); " +
                   "  var wRequest =  new Sys.Net.WebRequest(); " +
                   "  wRequest.set_url('../../Components/N_XLXSBJ/CLYLList.aspx');  " +
                   "  wRequest.set_httpVerb('POST'); " +
                   "  wRequest.set_body(sParams); " +
                   "  wRequest.add_completed(ShowCodeClassDialog1); " +
                   "  wRequest.invoke(); " +
                   "  }  " +
                   "     SaveBB(ActiveXBBForBBYS.EncodedReport); " +
                   "  </script> ";

                save = sSave;
                sRun = sRun1.Trim();
                wizard = "";
                ReportWizard = "";


                TPageParams paNew = new TPageParams();
                paNew.Title = "复制粘贴尺重表用量";
                paNew.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                paNew.AddString("BBLink", "Y");
                paNew.AddExtString("sRun", sRun.Trim());
                paNew.AddExtString("Save", save);
                paNew.AddExtString("Wizard", wizard);
                paNew.AddExtString("ReportWizard", ReportWizard);
                paNew.AddString("FormTitle", "报表样式");
                // Opens the report style dialog of module 100210034 with the run and save scripts
                // as extended parameters. Any exception while building or opening it shows a
                // generic failure message.
                OpenFuncModuleDialog(100210034, paNew);

            }
            catch
            {
                ShowMessage("打开报表失败！");
            }


        }

        #endregion


        #region 绑定后台报表设计数据
        /// <summary>
        /// 绑定后台报表设计数据
        /// </summary>
        public void ReadBBYS(string sRep,string sColumnCount, string sJGCZBID, string sJGCZBBBID, string sWPID, string sUserId, string sCZBJLDW)
        {
            // FromBase64String and the decompression below run before the try, so an exception
            // from them is not caught in this method.
            byte[] cvsByte = System.Convert.FromBase64String(sRep);

            string strRep = "";
            string row = "";
            string ov_custno = "";
            string ov_custAlias = "";
            string ov_sosno = "";
            string ov_xhggbb = "";

            //【型号	规格	标准	电压等级	[材料栏目1]	...	[材料栏目n]】
            Dictionary<string, double> dicSL = new Dictionary<string, double>();
            // dicSL holds SL01 to SL80 for the row being read, starting at 0. The update sets all
            // 80 columns, so an import overwrites every SLnn of a matched row, with 0 wherever the
            // sheet has no value.
            for(int i=1;i<=80;i++)
            {
                dicSL.Add("SL"+i.ToString().PadLeft(2,'0'), 0);
            }

            // dReplace converts between the BJU003 unit and the unit after the slash in sCZBJLDW.
            // BJU003 KM with Kg/m gives 1000, so a cell of 2.5 is stored as 2500; BJU003 M with
            // Kg/Km gives 0.001; any other pair keeps 1.
            double dReplace = 1;

            if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("KM") && sCZBJLDW.Split('/')[1].ToUpper().Equals("M"))
            {
                dReplace = 1000;
            }

            if (XLBJDUtils.GetDefaultBJU003(GetOption("BJU003")).ToUpper().Equals("M") && sCZBJLDW.Split('/')[1].ToUpper().Equals("KM"))
            {
                dReplace = 0.001;
            }

            byte[] zlibByte = new byte[0];
            zlibByte = ZlibCompress.DecompressBytes(cvsByte);

            strRep = System.Text.Encoding.Default.GetString(zlibByte, 0, zlibByte.Length);

            if (!string.IsNullOrEmpty(strRep.Trim()))
            {

                #region 标准转型转编码字典

                //标准转型转编码字典
                Dictionary<string, string> dicBZXLZBZID = new Dictionary<string, string>();
                // Maps XLBZID to XLBZ_XLBZLXMC for all standards; XLBJDUtils.GetBZXLZBZID uses it
                // to turn the standard cell back into an id. A repeated XLBZID would make Add
                // throw.
                dicBZXLZBZID.Clear();

                TDatabase db0 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql0 = new SqlBuilder(db0);
                sql0.Clear();
                sql0.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
                DataSet BZXLZBZID = db0.OpenDataSet(sql0);
                if (BZXLZBZID.Tables[0].Rows.Count > 0)
                {
                    for (int iiii = 0; iiii < BZXLZBZID.Tables[0].Rows.Count; iiii++)
                    {
                        dicBZXLZBZID.Add(BZXLZBZID.Tables[0].Rows[iiii]["XLBZ_XLBZID"].ToString().Trim(), BZXLZBZID.Tables[0].Rows[iiii]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }
                }
                #endregion


                XmlDocument xmlReport = new XmlDocument();
                // External resources are not resolved while the posted XML loads.
                xmlReport.XmlResolver = null;
                xmlReport.LoadXml(strRep);
                XmlNode ReportNode = xmlReport.SelectSingleNode("Report");
                // Layout read: Report, then each Cells element, then its Style children, then
                // their Cell elements, which carry Row, Column and Value attributes.
                XmlNodeList Cells = ReportNode.SelectNodes("Cells");
                // The sheet's columns from 6 on are the table's material columns (第NN列) in the order OpenBB laid them out.
                List<string> lstCLQDL = new List<string>(GetStructureMaterialColumns(sJGCZBID, sJGCZBBBID).Keys);

                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);

                try
                {
                    // The whole import runs in one transaction; any exception rolls back all rows
                    // and shows its message.
                    db.BeginTrans();

                    sql.Clear();
                    // A single UPDATE is reused for every sheet row. Its key and SL parameters are
                    // overwritten as cells are read, and WHR, WHRID and WHSJ record the current
                    // user and time.
                    sql.Add("update XLXSCLQD set ");
                    sql.Add(" XLXSCLQD_SL01=:SL01,XLXSCLQD_SL02=:SL02,XLXSCLQD_SL03=:SL03,XLXSCLQD_SL04=:SL04,XLXSCLQD_SL05=:SL05,XLXSCLQD_SL06=:SL06,XLXSCLQD_SL07=:SL07,XLXSCLQD_SL08=:SL08,XLXSCLQD_SL09=:SL09,XLXSCLQD_SL10=:SL10,");
                    sql.Add(" XLXSCLQD_SL11=:SL11,XLXSCLQD_SL12=:SL12,XLXSCLQD_SL13=:SL13,XLXSCLQD_SL14=:SL14,XLXSCLQD_SL15=:SL15,XLXSCLQD_SL16=:SL16,XLXSCLQD_SL17=:SL17,XLXSCLQD_SL18=:SL18,XLXSCLQD_SL19=:SL19,XLXSCLQD_SL20=:SL20,");
                    sql.Add(" XLXSCLQD_SL21=:SL21,XLXSCLQD_SL22=:SL22,XLXSCLQD_SL23=:SL23,XLXSCLQD_SL24=:SL24,XLXSCLQD_SL25=:SL25,XLXSCLQD_SL26=:SL26,XLXSCLQD_SL27=:SL27,XLXSCLQD_SL28=:SL28,XLXSCLQD_SL29=:SL29,XLXSCLQD_SL30=:SL30,");
                    sql.Add(" XLXSCLQD_SL31=:SL31,XLXSCLQD_SL32=:SL32,XLXSCLQD_SL33=:SL33,XLXSCLQD_SL34=:SL34,XLXSCLQD_SL35=:SL35,XLXSCLQD_SL36=:SL36,XLXSCLQD_SL37=:SL37,XLXSCLQD_SL38=:SL38,XLXSCLQD_SL39=:SL39,XLXSCLQD_SL40=:SL40,");
                    sql.Add(" XLXSCLQD_SL41=:SL41,XLXSCLQD_SL42=:SL42,XLXSCLQD_SL43=:SL43,XLXSCLQD_SL44=:SL44,XLXSCLQD_SL45=:SL45,XLXSCLQD_SL46=:SL46,XLXSCLQD_SL47=:SL47,XLXSCLQD_SL48=:SL48,XLXSCLQD_SL49=:SL49,XLXSCLQD_SL50=:SL50,");
                    sql.Add(" XLXSCLQD_SL51=:SL51,XLXSCLQD_SL52=:SL52,XLXSCLQD_SL53=:SL53,XLXSCLQD_SL54=:SL54,XLXSCLQD_SL55=:SL55,XLXSCLQD_SL56=:SL56,XLXSCLQD_SL57=:SL57,XLXSCLQD_SL58=:SL58,XLXSCLQD_SL59=:SL59,XLXSCLQD_SL60=:SL60,");
                    sql.Add(" XLXSCLQD_SL61=:SL61,XLXSCLQD_SL62=:SL62,XLXSCLQD_SL63=:SL63,XLXSCLQD_SL64=:SL64,XLXSCLQD_SL65=:SL65,XLXSCLQD_SL66=:SL66,XLXSCLQD_SL67=:SL67,XLXSCLQD_SL68=:SL68,XLXSCLQD_SL69=:SL69,XLXSCLQD_SL70=:SL70,");
                    sql.Add(" XLXSCLQD_SL71=:SL71,XLXSCLQD_SL72=:SL72,XLXSCLQD_SL73=:SL73,XLXSCLQD_SL74=:SL74,XLXSCLQD_SL75=:SL75,XLXSCLQD_SL76=:SL76,XLXSCLQD_SL77=:SL77,XLXSCLQD_SL78=:SL78,XLXSCLQD_SL79=:SL79,XLXSCLQD_SL80=:SL80,");
                    sql.Add(" XLXSCLQD_WHR=:XLXSCLQD_WHR,XLXSCLQD_WHRID=:XLXSCLQD_WHRID,XLXSCLQD_WHSJ=:XLXSCLQD_WHSJ");
                    sql.Add(" where XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID");
                    sql.Add("   and XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID");
                    sql.Add("   and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID");
                    sql.Add("   and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID");


                    foreach (XmlNode CellNode in Cells)
                    {
                        for (int i = 0; i < CellNode.ChildNodes.Count; i++)
                        {

                            XmlNode CcNode = CellNode.ChildNodes[i];

                            for (int k = 0; k < CcNode.ChildNodes.Count; k++)
                            {
                                // Only rows 2 and up are data, since row 1 holds the headers
                                // OpenBB wrote. Cells must come grouped by row in document order,
                                // as OpenBB writes them.
                                if (float.Parse(CcNode.ChildNodes[k].Attributes["Row"].Value.Trim()) >= 2)
                                {

                                    // A new Row value means the previous row is complete. It is
                                    // written before any cell of the new row is read, so the key
                                    // parameters and ov_ values still hold the previous row; the
                                    // first cell of row 3, for example, triggers the write of row
                                    // 2.
                                    if (!row.Equals(CcNode.ChildNodes[k].Attributes["Row"].Value.Trim()))
                                    {
                                        if (!row.Equals(""))
                                        {
                                            // A row is written only while it is still pending for
                                            // this user at sWPID under this table and version;
                                            // other rows are skipped without a message, and their
                                            // quantities are cleared below all the same.
                                            if (ExistsPendingRecord(sJGCZBID, sJGCZBBBID, sWPID, sUserId, ov_custno, ov_custAlias, ov_sosno, ov_xhggbb))
                                            {
                                                for (int i3 = 1; i3 <= 80; i3++)
                                                {
                                                    sql.ParamByName("SL" + i3.ToString().PadLeft(2, '0')).Value = dicSL["SL" + i3.ToString().PadLeft(2, '0')];
                                                }
                                                sql.ParamByName("XLXSCLQD_WHR").Value = tSession.UserName;
                                                sql.ParamByName("XLXSCLQD_WHRID").Value = tSession.UserId;
                                                sql.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                                                db.ExecSQL(sql);
                                            }

                                            // The quantities are reset after every row, written
                                            // or skipped, so no values carry into the next row.
                                            dicSL.Clear();
                                            for (int i3 = 1; i3 <= 80; i3++)
                                            {
                                                dicSL.Add("SL" + i3.ToString().PadLeft(2, '0'), 0);
                                            }
                                        }
                                        row = CcNode.ChildNodes[k].Attributes["Row"].Value.Trim();
                                    }

                                    string sz = CcNode.ChildNodes[k].Attributes["Value"].Value.Trim();

                                    // Columns 1 to 4 set the key: model, spec, standard and
                                    // voltage. Column 5, the unit label, is not read.
                                    if (CcNode.ChildNodes[k].Attributes["Column"].Value.Trim() == "1")
                                    {
                                        sql.ParamByName("XLXSCLQD_XLXHID").Value = sz;
                                        ov_custno = sz;

                                    }
                                    if (CcNode.ChildNodes[k].Attributes["Column"].Value.Trim() == "2")
                                    {
                                        sql.ParamByName("XLXSCLQD_XLGGID").Value = sz;
                                        ov_custAlias = sz;
                                    }
                                    if (CcNode.ChildNodes[k].Attributes["Column"].Value.Trim() == "3")
                                    {//标准名称转标准编号
                                        // The cell holds the XLBZ text that OpenBB exported, and
                                        // XLBJDUtils.GetBZXLZBZID turns it into the standard id
                                        // using the dictionary above.
                                        string sBZ = XLBJDUtils.GetBZXLZBZID(sz, "", dicBZXLZBZID);
                                        sql.ParamByName("XLXSCLQD_XLBZID").Value = sBZ;
                                        ov_sosno = sBZ;


                                    }   
                                    if (CcNode.ChildNodes[k].Attributes["Column"].Value.Trim() == "4")
                                    {
                                        // Voltage text is normalised before matching: every K
                                        // becomes k and every v becomes V, so 10KV and 10kv both
                                        // become 10kV.
                                        sz = sz.Replace('K', 'k').Replace('v', 'V');
                                        sql.ParamByName("XLXSCLQD_DYDJID").Value = sz;
                                        ov_xhggbb = sz;
                                    }

                                    //材料重量
                                    for (int l = 6; l < 6 + lstCLQDL.Count; l++)
                                    {
                                        // Each quantity goes to the SL column of its material's
                                        // 第NN列 and is scaled by dReplace so the stored value
                                        // uses the unit of option BJU003; a non-numeric cell
                                        // becomes 0.
                                        if (CcNode.ChildNodes[k].Attributes["Column"].Value.Trim() == l.ToString()) dicSL["SL" + lstCLQDL[l - 6].Replace("第", "").Replace("列", "")] = CMISproConvert.StrToFloat(sz, 0)*dReplace;
                                    }
                                }
                               

                            }

                        }
                    }

                    // The last row has no following row to trigger its write, so it is written
                    // here after the loop.
                    if (!row.Equals(""))
                    {
                        if (ExistsPendingRecord(sJGCZBID, sJGCZBBBID, sWPID, sUserId, ov_custno, ov_custAlias, ov_sosno, ov_xhggbb))
                        {
                            for (int i3 = 1; i3 <= 80; i3++)
                            {
                                sql.ParamByName("SL" + i3.ToString().PadLeft(2, '0')).Value = dicSL["SL" + i3.ToString().PadLeft(2, '0')];
                            }
                            sql.ParamByName("XLXSCLQD_WHR").Value = tSession.UserName;
                            sql.ParamByName("XLXSCLQD_WHRID").Value = tSession.UserId;
                            sql.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                            db.ExecSQL(sql);

                            dicSL.Clear();
                            for (int i3 = 1; i3 <= 80; i3++)
                            {
                                dicSL.Add("SL" + i3.ToString().PadLeft(2, '0'), 0);
                            }
                        }
                    }

                    db.CommitTrans();

                }
                catch (Exception ex)
                {
                    db.RollbackTrans();
                    ShowMessage(ex.Message);

                }
            }
        }

        /// <summary>
        /// 当前用户待处理的材料清单记录是否存在
        /// </summary>
        private static bool ExistsPendingRecord(string sJGCZBID, string sJGCZBBBID, string sWPID, string sUserId, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Finds a row by table, version, node, awaiter list containing the user, and the
            // four-part key taken from the trimmed cell texts.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select 1 from XLXSCLQD where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID=:pWPID and XLXSCLQD_WFAWAITER like :pWFAWAITER");
            sql.Add(" and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            sql.ParamByName("pWPID").Value = sWPID;
            sql.ParamByName("pWFAWAITER").Value = "%," + sUserId + ",%";
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            return db.OpenDataSet(sql).Tables[0].Rows.Count > 0;
        }

        #endregion


        #region 邮件通知代码提取
        /// <summary>
        /// 获取报价单对应销售员工号
        /// </summary>
        private string GetXSYYH(string sBJDID)
        {
            // Returns the seller's XSY_GH for a quote, found by matching XLXSBJD_TXY to XSY_TXY;
            // it is empty when the quote is missing or no seller matches.
            string sGH = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XSY_GH from XLXSBJD left join XSY on XSY_TXY =  XLXSBJD_TXY where XLXSBJD_BJDID = :pBJDID ");
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sGH = ds.Tables[0].Rows[0]["XSY_GH"].ToString().Trim();
            }
            return sGH;
        }
        #endregion



        #endregion

    }
}
