/*
 * Lists material-usage requests from table XLXSBJYLZD in a grid and ties each row to a workflow.
 * Page_Load hands the shared entity, query entity and grid to the SingleGridBase. The query,
 * paging, sorting and after-delete paths then rebuild the SQL through InitEntityByCondition and
 * GetQuerySQL. Before a submit, CanSubmit turns the selected request's workflow position into a
 * step code and refuses the submit when that step's check fails. After a completed workflow
 * action, Master_wfAfterActionEvent copies the new workflow state onto the header row and runs
 * step-specific updates. Several handlers read the request number from the grid's selected
 * DataKeys row, so they need a selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_COMPRESS;
using BraraRia.N_MISPROAS.WFList;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPROAS.WFManage.WFProc;
namespace BraraRia.CableSalesQuote
{
    public partial class CLYLZDSQList : SingleGridBase
    {
        /// <summary>
        /// Hides the base Master with the typed MasterSingleGrid so the page can set its button
        /// flags; the cast throws if the page's master is of another type.
        /// </summary>
        new public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }
        /// <summary>
        /// Shared with the base page as CurEntity; the query methods here set its QuerySelSql and
        /// add named parameters to its Param list.
        /// </summary>
        XLXSBJYLZD entity = new XLXSBJYLZD();
        /// <summary>
        /// Holds the query conditions; GetQuerySQL reads its SW, WFAWAITER, WPID, BJDID, SQRQS and
        /// SQRQZ fields.
        /// </summary>
        RequestNamedQuery queryentity = new RequestNamedQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module identity, target pages and popup size are assigned on every request,
            // postbacks included, before InitPage runs below.
            UMID = 100860064;
            UMName = "材料用量制定申请";

            CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "CLYLZDSQInfo.aspx";
            sQueryURLTarget = "CLYLZDSQQuery.aspx";
            PageHeight = 500;
            PageWidth = 700;

            // The grid keys are the request number and WPID; later handlers read the request
            // number through these keys.
            DataKeyNames = new string[2] { "XLXSBJYLZD_SQDH", "XLXSBJYLZD_WPID" };
            // New and copy buttons are turned off for this list.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;

            // The default state filter W is set only on the first load, so postbacks keep whatever
            // value the field then holds.
            if (!IsPostBack)
            {
                // 查询条件中的状态
                CurQueryEntity.FieldByName("SW").Value = "W"; //待办
            }

            InitPage();

            // The first load runs the standard query once so the grid opens filled.
            if (!IsPostBack)
                Master_OnStandardQuery(null, null);
        }
        /// <summary>
        /// Runs the base checks first, then looks up the selected request's WFID and WPID in DBERP
        /// and turns them into a step code with WFGetBZSWID. A failing check shows a message and
        /// returns false. A check fails when it returns rows, or, for 0040, when ExistDZBZ is true.
        /// If no header row matches the request number, no step check runs and the submit is
        /// allowed.
        /// </summary>
        protected override bool CanSubmit()
        {
            if (!base.CanSubmit())
                return false;

            // SelectedIndex must point at a grid row, or this indexing throws.
            String SQDH = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim();
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlERP = new SqlBuilder(dbERP);
            sqlERP.Clear();
            // Parameterized by request number; only the first matching row is used below.
            sqlERP.Add("select XLXSBJYLZD_WFID, XLXSBJYLZD_WPID from XLXSBJYLZD where XLXSBJYLZD_SQDH =:pXLXSBJYLZD_SQDH ");
            sqlERP.ParamByName("pXLXSBJYLZD_SQDH").Value = SQDH;
            DataSet ds = dbERP.OpenDataSet(sqlERP);
            if (ds.Tables[0].Rows.Count > 0)
            {
                String WFID = ds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim();
                String WPID = ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim();
                String VMsg = "";
                //标准化作为标准化审核岗
                string BZSWID = TWorkflow.Utils.WFGetBZSWID(WFID, WPID);
                // The step codes are distinct, so at most one branch below runs and fills this
                // shared DataSet through its ref parameter.
                DataSet CheckDs = new DataSet();

                //制定
                if (BZSWID.Equals("0020"))
                {
                    //检验制定人是否为空
                    MaterialUsageRecordEntity.IsCmpZDR(sqlERP, dbERP, SQDH, ref CheckDs);
                    // Any returned row blocks the submit.
                    if (CheckDs.Tables[0].Rows.Count > 0)
                    {
                        VMsg = "制定人为空，不允许提交！";
                        ShowMessage(VMsg);
                        return false;
                    }

                }
                //修订
                if (BZSWID.Equals("0030"))
                {
                    //检验修订型号、规格、线芯截面、护套厚度、标准、电压等级是否为空
                    MaterialUsageRecordEntity.IsCmpXLBJCP(sqlERP, dbERP, SQDH, tSession.UserId, ref CheckDs);
                    // This overload also receives the current user id, unlike the 0055 check
                    // below.
                    if (CheckDs.Tables[0].Rows.Count > 0)
                    {
                        VMsg = "修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！";
                        ShowMessage(VMsg);
                        return false;
                    }
                }
                //制定定制线
                if (BZSWID.Equals("0040"))
                {
                    // A true result blocks the submit with the message below.
                    bool hasCustomStandard = MaterialUsageRecordEntity.ExistDZBZ(SQDH);
                    if (hasCustomStandard)
                    {
                        ShowMessage("修订标准必须选择自定义定制标准！");
                        return false;
                    }
                }
                //修订成品
                if (BZSWID.Equals("0050"))
                {
                    //检验修订的成品是否存在于销售成本材料清单，且有未走完的流程，则不允许提交制定用量申请
                    MaterialUsageRecordEntity.IsCmpXLXSCLQD(sqlERP, dbERP, SQDH, ref CheckDs);
                    if (CheckDs.Tables[0].Rows.Count > 0)
                    {
                        // The message uses the first returned row only: its product fields, plus
                        // the pending users of its unfinished workflow, turned into names by
                        // GetUserNames.
                        VMsg = "报价产品【" + CheckDs.Tables[0].Rows[0]["XLXHID"].ToString().Trim() + "，" + CheckDs.Tables[0].Rows[0]["XLGGID"].ToString().Trim() + "，" + CheckDs.Tables[0].Rows[0]["XLBZ_XLBZLXMC"].ToString().Trim() + "，" + CheckDs.Tables[0].Rows[0]["DYDJID"].ToString().Trim() + "】";
                        VMsg = VMsg + "还在" + _curWorkFlow.UserInfo.GetUserNames(CheckDs.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString()) + "待处理，未提交至结束，此用量制定申请记录不允许提交！";
                        ShowMessage(VMsg);
                        return false;
                    }
                }

                //合作配置单耗
                if (BZSWID.Equals("0055"))
                {
                    //检验修订型号、规格、线芯截面、护套厚度、标准、电压等级是否为空
                    MaterialUsageRecordEntity.IsCmpXLBJCP(sqlERP, dbERP, SQDH, ref CheckDs);
                    // Same rule as the 0030 branch, through the overload without the user id.
                    if (CheckDs.Tables[0].Rows.Count > 0)
                    {
                        VMsg = "修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！";
                        ShowMessage(VMsg);
                        return false;
                    }
                }

            }

            // Reached when no header row matches, or when the step code has no check or its check
            // passed.
            return true;
        }
        /// <summary>
        /// Builds the SQL from the current conditions before the base query runs, then binds the
        /// grid with the entity's results.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        /// <summary>
        /// Paging re-runs the query with fresh SQL and clears the selection, so a row index from
        /// the old page is not reused.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //重新查询
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// After a successful base delete, rebinds the grid and clears the selection; a failed base
        /// delete returns false without a refresh.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                InitEntityByCondition();
                entity.EntityTable.QuerySelSql = GetQuerySQL();
                entity.GridDataBind(grdContentGrid, tSession);
                grdContentGrid.SelectedIndex = -1;
                return true;
            }
        }
        /// <summary>
        /// Rewrites display cells of data rows. Column 0 changes from a WPID to a step name, and
        /// the third- and fourth-from-last columns change from user ids to full names. A cell
        /// holding only an empty string or the &amp;nbsp; that GridView renders for empty values is
        /// left as is. A failed lookup blanks the cell instead of breaking the bind.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //岗位名称
                if (e.Row.Cells[0].Text.Trim() != "" && e.Row.Cells[0].Text.Trim() != "&nbsp;")
                {
                    try
                    {
                        e.Row.Cells[0].Text = _curWorkFlow.GetWPName(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZD_WFID"].ToString().Trim(),
                                                                           e.Row.Cells[0].Text.Trim());
                    }
                    catch
                    {
                        e.Row.Cells[0].Text = "";
                    }
                }
                //增加显示代办人的全称
                if (e.Row.Cells[e.Row.Cells.Count - 3].Text.Trim() != "" && e.Row.Cells[e.Row.Cells.Count - 3].Text.Trim() != "&nbsp;")
                {
                    try
                    {
                        e.Row.Cells[e.Row.Cells.Count - 3].Text = _curWorkFlow.UserInfo.GetUserNames(e.Row.Cells[e.Row.Cells.Count - 3].Text.Trim());
                    }
                    catch
                    {
                        e.Row.Cells[e.Row.Cells.Count - 3].Text = "";
                    }
                }
                //增加显示经办人的全称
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

                //增加链接的参数
                LinkPageParam.AddString("XLXSBJYLZD_SQDH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZD_SQDH"].ToString().Trim());
                // Together with the request number added just above, WFID and WFINST are added as
                // this row's link parameters before the base handler is called.
                LinkPageParam.AddString("WFID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZD_WFID"].ToString().Trim());
                LinkPageParam.AddString("WFINST", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZD_WFINST"].ToString());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Adds the two parameter names this page answers in Master_wfOnGetParamEvent; the names
        /// must match the strings compared there.
        /// </summary>
        protected override void Master_wfOnGetParamName(ref List<string> ParamList)
        {
            base.Master_wfOnGetParamName(ref ParamList);

            ParamList.Add("制定人");
            ParamList.Add("材料价缺失");
        }
        /// <summary>
        /// Lets the base answer first, then handles this page's own two parameters, setting
        /// Succeess to true for each.
        /// </summary>
        protected override void Master_wfOnGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess)
        {
            base.Master_wfOnGetParamEvent(Sender, ParamName, ref Value, ref Succeess);

            //取得制定人登陆名-在提交创建申请、标准化审核的参数值
            if (ParamName == "制定人")
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlERP = new SqlBuilder(dbERP);
                sqlERP.Clear();
                // Collects the ZDRGH values of the detail rows whose header carries this workflow
                // id and instance.
                sqlERP.Add("select distinct XLXSBJYLZDMX_ZDRGH from XLXSBJYLZDMX  ");
                sqlERP.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
                sqlERP.Add("   where 1=1 ");
                sqlERP.Add(" and XLXSBJYLZD_WFID=:pWFID and XLXSBJYLZD_WFINST=:pWFINST ");
                sqlERP.ParamByName("pWFID").Value = Sender.WFID;
                sqlERP.ParamByName("pWFINST").Value = Sender.WFInst;
                DataSet ds = dbERP.OpenDataSet(sqlERP);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Blank values and duplicates are skipped; e.g. rows A, blank, A, B give the
                    // list A, B, and, if Value started empty, the value A,B.
                    List<string> list = new List<string>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim().Equals("") && !list.Contains(ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim()))
                        {
                            list.Add(ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim());
                        }
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Appends to whatever Value already holds, so a value left by the base
                        // call stays in front.
                        Value = Value + list[i].Trim() + ",";
                    }
                    // Strips the trailing comma left by the loop and any leading one.
                    Value = Value.TrimStart(',').TrimEnd(',');
                }
                else
                {
                    Value = "";
                }
                Succeess = true;
            }

            //取得材料价是否缺失
            if (ParamName == "材料价缺失")
            {
                TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlERP = new SqlBuilder(dbERP);
                sqlERP.Clear();
                // Looks for any detail row of the request whose BZDBZ is not Y and whose HSCLCB is
                // zero or below; a null BZDBZ becomes a space, so it qualifies.
                sqlERP.Add				(@"select top 1 'Y' from XLXSBJYLZDMX
                            where XLXSBJYLZDMX_SQDH=:pSQDH
                            and isnull(XLXSBJYLZDMX_BZDBZ,' ')<>'Y'
                            and XLXSBJYLZDMX_HSCLCB<=0");
                // This parameter takes the request number from the selected grid row, not from the
                // Sender's instance as the other parameter does.
                sqlERP.ParamByName("pSQDH").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim();
                DataSet ds = dbERP.OpenDataSet(sqlERP);
                // One such row is enough to answer Y; otherwise the answer is N.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Value = "Y";
                }
                else
                {
                    Value = "N";
                }
                Succeess = true;
            }
        }
        /// <summary>
        /// Does nothing unless the action completed. Writes the Sender's workflow state onto the
        /// header row, then, for certain step codes and actions, runs a helper. Each helper reports
        /// failure through a non-empty message, which is thrown as an exception.
        /// </summary>
        protected override void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            base.Master_wfAfterActionEvent(Sender, Action, ActionIsDone);

            if (!ActionIsDone)
                return;

            // Every statement below runs on the workflow's own database object, Sender.dbe.
            BraraRia.N_MISPRO.Data.TDatabase db = Sender.dbe;
            //增加修改待办主机构
            SqlBuilder updSql = new SqlBuilder(db);
            updSql.Clear();
            // Keeps the header row's WFID, WPID, waiter, handler, instance and last action name in
            // step with the workflow; the list query filters on the waiter, handler and WPID
            // columns.
            updSql.Add("update XLXSBJYLZD set XLXSBJYLZD_WFID = :pWFID, XLXSBJYLZD_WPID = :pWPID, XLXSBJYLZD_WFAWAITER= :pWFAWAITER,XLXSBJYLZD_WFHANDLER = :pWFHANDLER,XLXSBJYLZD_WFINST = :pWFINST,XLXSBJYLZD_ACTNAME = :pACTNAME where XLXSBJYLZD_SQDH=:pSQDH");
            updSql.ParamByName("pWFID").Value = Sender.WFID;
            updSql.ParamByName("pWPID").Value = Sender.WPID;
            updSql.ParamByName("pWFAWAITER").Value = Sender.Awaiter;
            updSql.ParamByName("pWFHANDLER").Value = Sender.Handler;
            updSql.ParamByName("pWFINST").Value = Sender.WFInst;
            updSql.ParamByName("pACTNAME").Value = Sender.GetWFActionName(Action);
            updSql.ParamByName("pSQDH").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim();
            db.ExecSQL(updSql);

            // The step code comes from the same WFID and WPID that were just written.
            string BZSWID = TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);

            string SQDH = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim();
            SqlBuilder sqlERP = new SqlBuilder(Sender.dbe);

            //插入销售成本材料清单
            if (BZSWID.Equals("0050") && Action == TWFAction.Agree)
            {
                // Runs only when an Agree action completes at step 0050.
                string VMsg = "";
                MaterialUsageRecordEntity.InsXLXSCLQD(sqlERP, Sender.dbe, SQDH, tSession, ref VMsg);
                if (!VMsg.Equals(""))
                {
                    ActionIsDone = false;
                    throw new System.Exception(VMsg);
                }
            }

            //修改清单与合作配置单耗
            if (BZSWID.Equals("0055") && Action == TWFAction.Agree)
            {
                // Runs only when an Agree action completes at step 0055.
                string VMsg = "";
                MaterialUsageRecordEntity.UpdateHZBZ(sqlERP, Sender.dbe, SQDH, ref VMsg);
                if (!VMsg.Equals(""))
                {
                    ActionIsDone = false;
                    throw new System.Exception(VMsg);
                }
            }

            //修改完成时间
            if (BZSWID.Equals("0060") && Action == TWFAction.Agree)
            {
                // Runs only when an Agree action completes at step 0060.
                string VMsg = "";
                MaterialUsageRecordEntity.UpdateWCSJ(sqlERP, Sender.dbe, SQDH, ref VMsg);
                if (!VMsg.Equals(""))
                {
                    ActionIsDone = false;
                    throw new System.Exception(VMsg);
                }
            }


            //修订
            if (BZSWID.Equals("0030") && Action == TWFAction.Reject)
            {
                // Runs when a Reject action completes at step 0030.
                string VMsg = "";

                //获得待办人-修订切换至拒绝返回时，需把修订人回退给制定人
                string wfawaitercontent = Sender.Awaiter.TrimEnd(',').TrimStart(',');
                // Outer commas are trimmed before splitting, and the loop leaves WFAWAITER holding
                // the last entry: ,U1,U2, becomes U1,U2 and then U2.
                string[] username = wfawaitercontent.Split(',');
                string WFAWAITER = "";
                for (int i = 0; i < username.Length; i++)
                {
                    string xzUsername = username[i];
                    WFAWAITER = xzUsername;
                }

                // An empty waiter list skips UpdateZDR.
                if (!WFAWAITER.Equals(""))
                {
                    MaterialUsageRecordEntity.UpdateZDR(sqlERP, Sender.dbe, SQDH, WFAWAITER, tSession.UserId, ref VMsg);
                    if (!VMsg.Equals(""))
                    {
                        ActionIsDone = false;
                        throw new System.Exception(VMsg);
                    }
                }
            }


        }
        /// <summary>
        /// Sorting re-runs the query with fresh SQL before the base handler sorts.
        /// </summary>
        protected override void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
        {
            //重新查询
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySQL();
            base.moduleGV_Sorting(sender, e);
        }
        /// <summary>
        /// Records the request number in entity.Param, then deletes the request's detail rows from
        /// XLXSBJYLZDMX on the same db. The base step runs only after the details are removed.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJYLZD_SQDH", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim());

            //先删除明细
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Params.Clear();
            sql.Add("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH =:XLXSBJYLZDMX_SQDH");
            sql.ParamByName("XLXSBJYLZDMX_SQDH").Value = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim();
            db.ExecSQL(sql);
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Only forwards to the base.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// Points the attachment control at the selected header row. Single quotes in the request
        /// number are doubled because the value sits inside a quoted SQL literal; e.g. A'1 gives
        /// XLXSBJYLZD_SQDH='A''1'.
        /// </summary>
        protected override void BeforeAttach()
        {
            attDoc.WorkTableName = "XLXSBJYLZD";
            attDoc.UpdCondition = string.Format("XLXSBJYLZD_SQDH='{0}'",
                grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJYLZD_SQDH"].ToString().Trim().Replace("'", "''"));
            base.BeforeAttach();
        }
        #region "私有方法 "
        /// <summary>
        /// Builds the list SELECT: header columns, a display applicant value joined from RSRYJBXX,
        /// then conditions from the query entity, ordered by request number descending. Bound
        /// values go into entity.Param, so the SQL must run through the same entity.
        /// </summary>
        private string GetQuerySQL()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select ");
            sb.AppendLine("       XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ,");
            // The || operator joins the trimmed applicant id, a pipe and the person's name; e.g.
            // id 1001 and name N give 1001|N.
            sb.AppendLine("       rtrim(XLXSBJYLZD_SQRGH) ||'|'||rtrim(RSRYJBXX_RYMC) as XLXSBJYLZD_SQR, ");
            sb.AppendLine("       XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ,");
            sb.AppendLine("       XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID,");
            sb.AppendLine("       XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ,");
            sb.AppendLine("       XLXSBJYLZD_WFID,XLXSBJYLZD_WPID,XLXSBJYLZD_WFINST,XLXSBJYLZD_ACTNAME,XLXSBJYLZD_WFAWAITER,XLXSBJYLZD_WFHANDLER ");
            sb.AppendLine(" from XLXSBJYLZD ");
            sb.AppendLine(" LEFT JOIN  RSRYJBXX ON RSRYJBXX_GH = XLXSBJYLZD_SQRGH ");
            // where 1=1 lets each condition below start with and.
            sb.AppendLine(" where 1=1 ");
            if (CurQueryEntity.FieldByName("SW").Value.ToString().Trim().Equals("W"))
            {
                // W, the default, restricts rows by the condition GetWhereAgent builds for the
                // current user over the waiter, WFID and WPID columns.
                sb.AppendLine(" and " + _curWorkFlow.GetWhereAgent("XLXSBJYLZD", tSession.UserId.Trim(), "XLXSBJYLZD_WFAWAITER", "XLXSBJYLZD_WFID", "XLXSBJYLZD_WPID"));
            }
            else if (CurQueryEntity.FieldByName("SW").Value.ToString().Trim().Equals("H"))
            {
                // H matches the handler list by user name or user id, each wrapped in commas, so
                // id 12 matches ,12,34, but not ,123,.
                sb.AppendLine(" and (XLXSBJYLZD_WFHANDLER like :pUSRNAME or XLXSBJYLZD_WFHANDLER like :pUSRID) ");
                entity.Param.Add("pUSRNAME", string.Format("%,{0},%", tSession.UserName.Trim()));
                entity.Param.Add("pUSRID", string.Format("%,{0},%", tSession.UserId.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()))
            {
                // The waiter filter uses the same comma-wrapped pattern, so it matches only whole
                // entries.
                sb.AppendLine(" and XLXSBJYLZD_WFAWAITER like :pWFAWITER ");
                entity.Param.Add("pWFAWITER", string.Format("%,{0},%", CurQueryEntity.FieldByName("WFAWAITER").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WPID").Value.Trim()))
            {
                sb.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJYLZD_WPID", CurQueryEntity.FieldByName("WPID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJDID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJYLZD_BJDID like :pXLXSBJYLZD_BJDID ");
                // BJDID is matched anywhere inside the stored value.
                entity.Param.Add("pXLXSBJYLZD_BJDID", "%" + CurQueryEntity.FieldByName("BJDID").Value.Trim() + "%");
            }
            //申请时间
            sb.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJYLZD_SQSJ", CurQueryEntity.FieldByName("SQRQS").Value.Trim(), CurQueryEntity.FieldByName("SQRQZ").Value.Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd));

            sb.AppendLine(" order by XLXSBJYLZD_SQDH desc ");
            return sb.ToString();
        }
        #endregion




    }
}
