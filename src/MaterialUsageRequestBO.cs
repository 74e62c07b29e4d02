/*
 * Loads and drives material usage requests kept in XLXSBJYLZD, with their detail rows in
 * XLXSBJYLZDMX. The list methods set a named query (SW = W for pending, H for handled, or a saved
 * scheme). PreQuerySQL turns that into a data query and a matching count query, and SetmoList maps
 * the requested page into models, each filled by SetMO and then SetMXMO. The workflow hooks share
 * CurMO: CanSubmit blocks a step while required records are missing, WFOnGetParamEvent resolves
 * the 制定人 handlers from the detail rows, and WFAfterActionEvent writes the new workflow state to
 * the header row and runs step-specific record updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class MaterialUsageRequestBO : BOBase
    {
        #region ModelList
        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="iStart"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public List<CLYLZDSQModel> GetWCLYLZDSQList(int iStart, int iNum, out int iRowCount)
        {
            List<CLYLZDSQModel> moList = new List<CLYLZDSQModel>();

            //取线缆标材用量制定待办的记录
            this.CurNameQuery = new RequestNamedQuery();
            // W selects the pending filter in PreQuerySQL, whose condition comes from the workflow
            // object's GetWhereAgent for the current user.
            CurNameQuery.FieldByName("SW").Value = "W";

            // The end of the requested page is passed as maxRecords; for iStart 0 and iNum 1 this
            // is 1, and PreQuerySQL then builds no count query.
            this.PreQuerySQL(iStart + iNum, "");

            // iRowCount has to be known before SetmoList, which uses it to stop at the last real
            // row.
            iRowCount = OpenQueryCountSQL();

            DataSet ds = OpenQueryFunctionSQL();

            SetmoList(ds, iStart, iNum,iRowCount, ref moList);

            return moList;
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="iStart"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public List<CLYLZDSQModel> GetHCLYLZDSQList(int iStart, int iNum, out int iRowCount)
        {
            List<CLYLZDSQModel> moList = new List<CLYLZDSQModel>();

            //取线缆标材用量制定已完成的记录
            this.CurNameQuery = new RequestNamedQuery();
            // H selects the requests the current user has already handled.
            CurNameQuery.FieldByName("SW").Value = "H";

            this.PreQuerySQL(iStart + iNum, "");

            iRowCount = OpenQueryCountSQL();

            DataSet ds = OpenQueryFunctionSQL();

            SetmoList(ds, iStart, iNum, iRowCount, ref moList);

            return moList;
        }

        /// <summary>
        /// 根据功能方案获取列表
        /// </summary>
        /// <param name="iMDID"></param>
        /// <returns></returns>
        public List<CLYLZDSQModel> GetCLYLZDSQListByFA(int iStart, int iNum, int iMDID, string sNQNAME, string sNQCLASSNAME, out int iRowCount)
        {
            List<CLYLZDSQModel> moList = new List<CLYLZDSQModel>();
            this.CurNameQuery = new RequestNamedQuery();
            // The filter values are loaded through SetValueFromScheme from the current user id,
            // iMDID and the given query name and class name.
            this.CurNameQuery.SetValueFromScheme(tSession.UserId, iMDID, sNQNAME, sNQCLASSNAME);

            this.PreQuerySQL(iStart + iNum, "");

            DataSet ds = OpenQueryFunctionSQL();

            iRowCount = OpenQueryCountSQL();

            SetmoList(ds ,iStart,iNum,iRowCount,ref moList);

            return moList;
        }
        #endregion ModelList

        #region SingleModel
        /// <summary>
        /// 获取单条ModelBase对象
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public override ModelBase GetSingleModel(string Key)
        {
            CLYLZDSQModel MO = new CLYLZDSQModel();
            this.CurNameQuery = new RequestNamedQuery();
            // With maxRecords 1 no count query is built; the key condition is appended right after
            // the 'where 1 = 1' of the base select.
            this.PreQuerySQL(1, "   and XLXSBJYLZD_SQDH = :pKey ");
            this.Param.Add("pKey", Key);
            ReplaceParams();
            DataSet ds = dbBO.OpenDataSet(this.QueryFunctionSQL);

            // When no row matches, the method returns null rather than an empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.SetMO(ds.Tables[0].Rows[0], MO);
                SetMXMO(Key, MO);
            }
            else MO = null;
            return MO;
        }

        /// <summary>
        /// 获取单条ModelBase对象
        /// </summary>
        /// <param name="sWFID"></param>
        /// <param name="dWFINST"></param>
        /// <returns></returns>
        public override ModelBase GetSingleModel(string sWFID, double dWFINST)
        {
            CLYLZDSQModel MO = new CLYLZDSQModel();
            this.CurNameQuery = new RequestNamedQuery();
            this.PreQuerySQL(1, "   and XLXSBJYLZD_WFID = :pWFID and XLXSBJYLZD_WFINST = :pWFINST ");
            this.Param.Add("pWFID", sWFID);
            this.Param.Add("pWFINST", dWFINST);
            ReplaceParams();
            DataSet ds = dbBO.OpenDataSet(this.QueryFunctionSQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                this.SetMO(ds.Tables[0].Rows[0], MO);
                // Detail rows are keyed by request number, so it is read from the found row,
                // because this lookup went by workflow id and instance.
                SetMXMO(ds.Tables[0].Rows[0]["XLXSBJYLZD_SQDH"].ToString().Trim(), MO);
            }
            else MO = null;
            return MO;
        }
        #endregion SingleModel

        #region query sql
        /// <summary>
        /// 查询Begin
        /// </summary>
        /// <param name="maxRecords"></param>
        /// <param name="sCondition"></param>
        protected override void PreQuerySQL(int maxRecords, string sCondition)
        {
            // The base call runs first; the column list, joins and 'where 1 = 1' below are
            // appended after it, and '1 = 1' lets every later condition start with ' and'.
            base.PreQuerySQL(maxRecords, sCondition);

            string sSQL = @"XLXSBJYLZD_SQDH,rtrim(XLXSBJYLZD_SQRGH) || '|' || RSRYJBXX_RYMC as SQR,XLXSBJYLZD_SQSJ,
                              XLXSBJYLZD_WCSJ, XLXSBJYLZD_BJDID, XLXSBJD_TXY, XLXSBJYLZD_BZ,
                              XLXSBJYLZD_DOCGRPID as DOCGRPID,XLXSBJYLZD_FJS as FJS,XLXSBJYLZD_WHR as WHR, XLXSBJYLZD_WHRID as WHRID, XLXSBJYLZD_WHSJ as WHSJ, 
                              XLXSBJYLZD_WFID as WFID, XLXSBJYLZD_WFINST as WFINST, XLXSBJYLZD_WFAWAITER as WFAWAITER, XLXSBJYLZD_WFHANDLER as WFHANDLER, XLXSBJYLZD_WPID as WPID, XLXSBJYLZD_ACTNAME as ACTNAME
                          from XLXSBJYLZD 
                            left join RSRYJBXX on RSRYJBXX_GH = XLXSBJYLZD_SQRGH
                            left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID 
                            where 1 = 1 ";
            this.QueryFunctionSQL.Add(sSQL);
            // sCondition is placed before the named-query filters and has to start with ' and'
            // itself.
            this.QueryFunctionSQL.Add(sCondition);
            #region 加入查询Where
            string whereSQL = string.Empty;
            // SW is checked for null or empty; any value other than H or W adds no filter.
            if (!string.IsNullOrEmpty(this.CurNameQuery.FieldByName("SW").Value))
                switch (this.CurNameQuery.FieldByName("SW").Value.Trim())
                {
                    case "H"://已处理
                        whereSQL += " and XLXSBJYLZD_WFHANDLER like :pWFHANDLER";
                        // Handlers are stored as a comma-wrapped list, so user 1001 gives the
                        // pattern %,1001,%, which matches ,1001,1002, but not ,11001,.
                        this.Param.Add("pWFHANDLER", "%," + this.tSession.UserId + ",%");
                        break;
                    case "W"://代办
                        // The pending condition text comes from GetWhereAgent, given the table,
                        // the current user, and the awaiter, workflow id and step columns.
                        whereSQL += " and "+ this._curWorkFlow.GetWhereAgent("XLXSBJYLZD", tSession.UserId, "XLXSBJYLZD_WFAWAITER", "XLXSBJYLZD_WFID","XLXSBJYLZD_WPID");
                        break;
                }
            //wfawaiter
            if (!string.IsNullOrEmpty(this.CurNameQuery.FieldByName("WFAWAITER").Value.Trim()))
            {
                whereSQL += " and XLXSBJYLZD_WFAWAITER like :pWFAWITER";
                // Uses the same comma-wrapped matching as the handler filter, on the awaiter list.
                this.Param.Add("pWFAWITER", string.Format("%,{0},%", this.CurNameQuery.FieldByName("WFAWAITER").Value.Trim()));
            }
            //wpid
            if (!string.IsNullOrEmpty(this.CurNameQuery.FieldByName("WPID").Value))
            {
                whereSQL += string.Format(" and {0}",CMISproDataBase.GetWhereEqual("XLXSBJYLZD_WPID", this.CurNameQuery.FieldByName("WPID").Value));
            }
            //基本图号
            if (!string.IsNullOrEmpty(this.CurNameQuery.FieldByName("BJDID").Value.Trim()))
            {
                // Substring match on the quote sheet id, so 123 also matches A1234.
                whereSQL += " and XLXSBJYLZD_BJDID like :pXLXSBJYLZD_BJDID";
                this.Param.Add("pXLXSBJYLZD_BJDID", "%" + this.CurNameQuery.FieldByName("BJDID").Value.Trim() + "%");
            }

            #region 加入日期的查询条件
            // Adds a range condition on the request time between SQRQS and SQRQZ, both read in the
            // dyyMMddhhmm format.
            whereSQL +=
                    CMISproDataBase.GetTimeConditionSQL("XLXSBJYLZD_SQSJ",
                        this.CurNameQuery.FieldByName("SQRQS").Value.Trim(),
                        this.CurNameQuery.FieldByName("SQRQZ").Value.Trim(),
                        DateTimeType.dyyMMddhhmm, DateTimeType.dyyMMddhhmm);
            #endregion
            #endregion
            QueryFunctionSQL.Add(whereSQL);
            // The count query repeats the same joins, sCondition and filters, so its total covers
            // the same rows as the data query.
            if (maxRecords > 1)
            {
                QueryCountSQL.Add("  from XLXSBJYLZD ");
                QueryCountSQL.Add("    left join RSRYJBXX on RSRYJBXX_GH = XLXSBJYLZD_SQRGH  ");
                QueryCountSQL.Add("    left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");//按基本图号查询
                QueryCountSQL.Add(" where 1=1 ");
                QueryCountSQL.Add(sCondition);
                QueryCountSQL.Add(whereSQL);
            }
            // Sorted by descending request number; the ordering is added after the filters and is
            // left out of the count query.
            QueryFunctionSQL.Add(" order by XLXSBJYLZD_SQDH desc ");
            // Output column names, using the aliases given in the select above.
            this.aField = "XLXSBJYLZD_SQDH,SQR,XLXSBJYLZD_SQSJ,XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJD_TXY,XLXSBJYLZD_BZ,WPID,ACTNAME,DOCGRPID,FJS,WHR,WHRID,WHSJ,WFID,WFINST,WFAWAITER,WFHANDLER".Split(',');
        }
        #endregion

        #region Private Method


        /// <summary>
        /// 设置返回的MOList
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="iStart"></param>
        /// <param name="iNum"></param>
        /// <param name="moList"></param>
        private void SetmoList(DataSet ds, int iStart, int iNum,int iRowCount, ref List<CLYLZDSQModel> moList)
        {

            // Rows are indexed from the start of the result, so the data set must hold rows from
            // position 0 up to the page end; e.g. iStart 20, iNum 10, iRowCount 25 gives index 25
            // and builds models for rows 20 to 24, and an iStart past iRowCount builds none.
            for (int index = Math.Min(iStart + iNum, iRowCount), i = iStart; i < index; i++)
            {
                CLYLZDSQModel MO = new CLYLZDSQModel();
                this.SetMO(ds.Tables[0].Rows[i], MO);

                // Each model also loads its own detail rows, one extra query per request.
                SetMXMO(ds.Tables[0].Rows[i]["XLXSBJYLZD_SQDH"].ToString().Trim(), MO);

                moList.Add(MO);
            }
        }

        /// <summary>
        /// Editing and deleting are refused for every model.
        /// </summary>
        public override bool CanEdit(ModelBase MO)
        {
            return false;
        }

        public override bool CanDelete(ModelBase MO)
        {
            return false;
        }

        public override WorkFlowResult Submit(string sNWPID, string sNAWAITER, string sCLYJ)
        {
            // The workflow's UMID is set before the base submit runs.
            _curWorkFlow.UMID = 100860064;
            return base.Submit(sNWPID, sNAWAITER, sCLYJ);
        }

        protected override void WFAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            // Nothing is written when the action did not complete.
            if (!ActionIsDone) return;
            #region 要求描述
            // CurMO is updated in memory first, and the same values are then written to the header
            // row below.
            base.CurMO.WFID = Sender.WFID;
            base.CurMO.WFINST = Sender.WFInst;
            base.CurMO.WFAWAITER = Sender.Awaiter;
            base.CurMO.WFHANDLER = Sender.Handler;
            base.CurMO.WPID = Sender.WPID;
            base.CurMO.WPNAME = Sender.GetWPName(Sender.WFID, Sender.WPID);
            base.CurMO.ACTNAME = Sender.GetWFActionName(Action);

            // Current session; its UserId goes to UpdateZDR and the session itself to InsXLXSCLQD
            // below.
            CMISproSession entity = CMISproSessionManager.GetCurrentSession();

            SqlBuilder cmdSql = new SqlBuilder(Sender.dbe);
            cmdSql.Clear();
            cmdSql.Add("update XLXSBJYLZD ");
            cmdSql.Add("   set XLXSBJYLZD_WFID = :XLXSBJYLZD_WFID, ");
            cmdSql.Add("       XLXSBJYLZD_WPID = :XLXSBJYLZD_WPID, ");
            cmdSql.Add("       XLXSBJYLZD_WFAWAITER = :XLXSBJYLZD_WFAWAITER, ");
            cmdSql.Add("       XLXSBJYLZD_WFHANDLER = :XLXSBJYLZD_WFHANDLER, ");
            cmdSql.Add("       XLXSBJYLZD_WFINST = :XLXSBJYLZD_WFINST, ");
            cmdSql.Add("       XLXSBJYLZD_ACTNAME = :XLXSBJYLZD_ACTNAME ");
            cmdSql.Add(" where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH ");
            cmdSql.ParamByName("XLXSBJYLZD_WFID").Value = Sender.WFID;
            cmdSql.ParamByName("XLXSBJYLZD_WPID").Value = Sender.WPID;
            cmdSql.ParamByName("XLXSBJYLZD_WFAWAITER").Value = Sender.Awaiter;
            cmdSql.ParamByName("XLXSBJYLZD_WFHANDLER").Value = Sender.Handler;
            cmdSql.ParamByName("XLXSBJYLZD_WFINST").Value = Sender.WFInst;
            cmdSql.ParamByName("XLXSBJYLZD_ACTNAME").Value = Sender.GetWFActionName(Action);
            // The header row is matched on CurMO's trimmed request number.
            cmdSql.ParamByName("XLXSBJYLZD_SQDH").Value = (CurMO as CLYLZDSQModel).XLXSBJYLZD_SQDH.Trim();
            Sender.dbe.ExecSQL(cmdSql);
            #region 0010/0020----制定要求/制定驱动力；0030----实时修订；0050----材料驱动力；0060----完成状态/结束(每次工作底稿都写相应的工作记录)
            string BZSWID = TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
            // Holds CurMO's untrimmed request number, which the record helpers below receive.
            string WFINST = (CurMO as CLYLZDSQModel).XLXSBJYLZD_SQDH;
            // Agreeing at step 0050 inserts the XLXSCLQD records for this request; a non-empty
            // ErrMsg becomes an exception, so the action fails instead of going on.
            if (BZSWID.Equals("0050") && Action == TWFAction.Agree)
            {
                string ErrMsg = "";
                #region 工作记录“XLXSCLQD”
                MaterialUsageRecordEntity.InsXLXSCLQD(cmdSql, Sender.dbe, WFINST, entity, ref ErrMsg);
                if (!ErrMsg.Equals(""))
                {
                    ActionIsDone = false;
                    throw new Exception(ErrMsg);
                }
                #endregion
            }
            // Agreeing at step 0060 writes the completion time through UpdateWCSJ, with the same
            // error handling.
            if (BZSWID.Equals("0060") && Action == TWFAction.Agree)
            {
                string ErrMsg = "";

                #region 修改完成时间
                MaterialUsageRecordEntity.UpdateWCSJ(cmdSql, Sender.dbe, WFINST, ref ErrMsg);
                if (!ErrMsg.Equals(""))
                {
                    ActionIsDone = false;
                    throw new Exception(ErrMsg);
                }
                #endregion
            }
            #endregion
            #endregion
            #region 实时修订环节指定主办人为XLXSBJYLZD_WFAWAITER
            //实时修订
            if (BZSWID.Equals("0030") && Action == TWFAction.Reject)
            {
                string ErrMsg = "";
                // Rejecting at step 0030 keeps only the last user in the awaiter list: ,1001,1002,
                // is trimmed to 1001,1002 and the loop leaves 1002; an empty list leaves an empty
                // string and nothing is updated.
                string temp = Sender.Awaiter.TrimEnd(',').TrimStart(',');
                string AWaiter = "";
                foreach (string userid in temp.Split(','))
                {
                    AWaiter = userid;
                }
                if (!AWaiter.Equals(""))
                {
                    // That user is written as the maker, together with the session user id.
                    MaterialUsageRecordEntity.UpdateZDR(cmdSql, Sender.dbe, WFINST, AWaiter, entity.UserId, ref ErrMsg);
                    if (!ErrMsg.Equals(""))
                    {
                        ActionIsDone = false;
                        throw new Exception(ErrMsg);
                    }
                }
            }
            #endregion
        }

        protected override bool CanSubmit()
        {
            // The base checks run first; after that only the check for the current step code
            // applies, since each branch tests a different code.
            if (!base.CanSubmit()) return false;
            #region 子表/工作记录必录字段检查
            string sBH = (CurMO as CLYLZDSQModel).XLXSBJYLZD_SQDH;
            string ErrMsg = "";
            string WFWPID = TWorkflow.Utils.WFGetBZSWID((CurMO as CLYLZDSQModel).WFID, (CurMO as CLYLZDSQModel).WPID);
            TDatabase BODB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder cmdSql = new SqlBuilder(BODB);
            DataSet MXds = new DataSet();
            // At step 0020 any row from IsCmpZDR means a detail row still has no maker, and
            // submission is refused.
            if (WFWPID.Equals("0020"))
            {
                MaterialUsageRecordEntity.IsCmpZDR(cmdSql, BODB, sBH, ref MXds);
                if (MXds.Tables[0].Rows.Count > 0)
                {
                    this.WorkFlowResult.ErrorMessage = "制定人为空，不允许提交！";
                    return false;
                }
            }
            if (WFWPID.Equals("0030"))
            {
                // At step 0030 the check is limited to the current user, and any returned row
                // means revised fields are still empty.
                MaterialUsageRecordEntity.IsCmpXLBJCP(cmdSql, BODB, sBH, tSession.UserId, ref MXds);
                if (MXds.Tables[0].Rows.Count > 0)
                {
                    this.WorkFlowResult.ErrorMessage = "修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！";
                    return false;
                }
            }
            if (WFWPID.Equals("0050"))
            {
                // At step 0050 any returned row is an unfinished product; only the first is named
                // in the message, by model, spec, standard and voltage level.
                MaterialUsageRecordEntity.IsCmpXLXSCLQD(cmdSql, BODB, sBH, ref MXds);
                if (MXds.Tables[0].Rows.Count > 0)
                {
                    ErrMsg = "报价产品【" + MXds.Tables[0].Rows[0]["XLXHID"].ToString().Trim() + "，"
                                          + MXds.Tables[0].Rows[0]["XLGGID"].ToString().Trim() + "，"
                                          + MXds.Tables[0].Rows[0]["XLBZ_XLBZLXMC"].ToString().Trim() + "，"
                                          + MXds.Tables[0].Rows[0]["DYDJID"].ToString().Trim() + "】";
                    // If that row's awaiter list resolves to user names, the message says who
                    // still holds it; an empty result means the record was never generated.
                    if (!this._curWorkFlow.UserInfo.GetUserNames(MXds.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString()).Equals(""))
                    {
                        ErrMsg += "还在" + this._curWorkFlow.UserInfo.GetUserNames(MXds.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString()) + "待处理，未提交至结束，此用量制定申请记录不允许提交！";
                    }
                    else
                    {
                        ErrMsg += "还未生成材料用量模块记录，此用量制定申请记录不允许提交！";
                    }
                    this.WorkFlowResult.ErrorMessage = ErrMsg;
                    return false;
                }
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 流程步骤参数事件
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="ParamName"></param>
        /// <param name="Value"></param>
        /// <param name="Succeess"></param>
        protected override void WFOnGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess)
        {
            // The base handler always runs first; only the 制定人 parameter is handled here.
            base.WFOnGetParamEvent(Sender, ParamName, ref Value, ref Succeess);
            if (ParamName == "制定人")
            {
                #region 根据线缆销售线缆标材用量制定申请子表(XLXSBJYLZDMX)中的制定人工号(XLXSBJYLZDMX_ZDRGH)动态确定流水环节办理人
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder cmdSql = new SqlBuilder(dbe);
                cmdSql.Clear();
                cmdSql.Add("select  distinct XLXSBJYLZDMX_ZDRGH from XLXSBJYLZDMX  ");
                cmdSql.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
                cmdSql.Add("   where 1=1 ");
                cmdSql.Add(" and XLXSBJYLZD_WFID=:pWFID and XLXSBJYLZD_WFINST=:pWFINST ");
                cmdSql.ParamByName("pWFID").Value = Sender.WFID;
                cmdSql.ParamByName("pWFINST").Value = Sender.WFInst;
                DataSet MXds = dbe.OpenDataSet(cmdSql);
                if (MXds.Tables[0].Rows.Count > 0)
                {
                    List<string> zdr = new List<string>();
                    for (int i = 0; i < MXds.Tables[0].Rows.Count; i++)
                    {
                        // Blank makers and repeats after trimming are skipped, e.g. rows 1001,
                        // "1001 " and blank give the single entry 1001.
                        if (!MXds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim().Equals("") && !zdr.Contains(MXds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim()))
                        {
                            zdr.Add(MXds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim());
                        }
                    }
                    //获取工序环节办理人集合
                    for (int i = 0; i < zdr.Count; i++)
                    {
                        // Makers are appended to Value as it came back from the base handler, then
                        // the outer commas are trimmed, so 1001 and 1002 give 1001,1002.
                        Value += zdr[i].Trim() + ",";
                    }
                    Value = Value.TrimStart(',').TrimEnd(',');
                }
                else
                {
                    // With no detail rows the parameter resolves to an empty string; Succeess is
                    // set true in both cases.
                    Value = "";
                }
                Succeess = true;
                #endregion
            }
        }
        #endregion
        
        /// <summary>
        /// Loads the detail rows of request sBH into MO.MXInfos, adding them to whatever the list
        /// already holds.
        /// </summary>
        private void SetMXMO(string sBH, CLYLZDSQModel MO)
        {
            SqlBuilder cmdSql = new SqlBuilder(dbBO);
            string mxFieldStr = "XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJDMX_XSSX,BJCP,XLBZ,ZDR,XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC,XDBJCP,XDXLBZ,XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHSJ";
            cmdSql.Clear();
            cmdSql.Add(" select XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJDMX_XSSX,XLXSBJYLZD_WFID,XLXSBJYLZD_WPID,XLXSBJYLZD_WFAWAITER,XLXSBJYLZDMX_ZDRGH, ");
            // Product text joins model and spec with a space when the voltage level is blank or
            // '--', otherwise model-voltage spec, e.g. YJV, 0.6/1kV and 3x95 give YJV-0.6/1kV
            // 3x95; XDBJCP below builds the same text from the revised columns.
            cmdSql.Add("        case when ISNULL(XLXSBJYLZDMX_BJDDYDJID,' ') = ' ' then rtrim(XLXSBJYLZDMX_BJDXLXHID) || ' ' || rtrim(XLXSBJYLZDMX_BJDXLGGID) else ");
            cmdSql.Add("        case when ISNULL(XLXSBJYLZDMX_BJDDYDJID,' ') = '--' then rtrim(XLXSBJYLZDMX_BJDXLXHID) || ' ' || rtrim(XLXSBJYLZDMX_BJDXLGGID) else ");
            cmdSql.Add("        rtrim(XLXSBJYLZDMX_BJDXLXHID) || '-' || rtrim(XLXSBJYLZDMX_BJDDYDJID) || ' ' || rtrim(XLXSBJYLZDMX_BJDXLGGID) end end as BJCP, ");
            // A full-width colon is appended to the maker name; a blank name becomes a single
            // space.
            cmdSql.Add("        case when ISNULL(A.XLBZ_XLBZLXMC,' ') = ' ' then ' ' else A.XLBZ_XLBZLXMC end as XLBZ, case when ISNULL(RSRYJBXX_RYMC,' ') = ' ' then ' ' else rtrim(RSRYJBXX_RYMC) || '：' end as ZDR, ");
            cmdSql.Add("        ISNULL(XLXSBJYLZDMX_BZDBZ,'N') as XLXSBJYLZDMX_BZDBZ,ISNULL(XLXSBJYLZDMX_DZSC,'N') as XLXSBJYLZDMX_DZSC, ");
            cmdSql.Add("        case when ISNULL(XLXSBJYLZDMX_DYDJID,' ') = ' ' then rtrim(XLXSBJYLZDMX_XLXHID) || ' ' || rtrim(XLXSBJYLZDMX_XLGGID) else ");
            cmdSql.Add("        case when ISNULL(XLXSBJYLZDMX_DYDJID,' ') = '--' then rtrim(XLXSBJYLZDMX_XLXHID) || ' ' || rtrim(XLXSBJYLZDMX_XLGGID) else ");
            cmdSql.Add("        rtrim(XLXSBJYLZDMX_XLXHID) || '-' || rtrim(XLXSBJYLZDMX_DYDJID) || ' ' || rtrim(XLXSBJYLZDMX_XLGGID) end end as XDBJCP, ");
            cmdSql.Add("        case when ISNULL(B.XLBZ_XLBZLXMC,' ') = ' ' then ' ' else B.XLBZ_XLBZLXMC end as XDXLBZ,XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHSJ");
            cmdSql.Add(" from XLXSBJYLZDMX ");
            cmdSql.Add(" left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
            // The quote sheet detail is matched by the header's sheet id plus the detail's sheet
            // line number.
            cmdSql.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJYLZD_BJDID and XLXSBJDMX_XH = XLXSBJYLZDMX_BJDXH ");
            cmdSql.Add(" left join RSRYJBXX on RSRYJBXX_GH = XLXSBJYLZDMX_ZDRGH ");
            cmdSql.Add(" left join XLBZ A on XLXSBJYLZDMX_BJDXLBZID = A.XLBZ_XLBZID ");
            cmdSql.Add(" left join XLBZ B on XLXSBJYLZDMX_XLBZID = B.XLBZ_XLBZID ");
            cmdSql.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH ");
            // Sorting by maker first keeps each maker's rows together.
            cmdSql.Add(" order by XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_XH ");
            cmdSql.ParamByName("XLXSBJYLZDMX_SQDH").Value = sBH;
            DataSet MXds = dbBO.OpenDataSet(cmdSql);
            if (MXds.Tables[0].Rows.Count > 0)
            {
                // Workflow fields come from the joined header, so the first row's values hold for
                // every row.
                string WFID = MXds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim();
                string WPID = MXds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim();
                string Awaiter = MXds.Tables[0].Rows[0]["XLXSBJYLZD_WFAWAITER"].ToString().Trim();
                string BZSWID = TWorkflow.Utils.WFGetBZSWID(WFID, WPID);
                // The awaiter list is comma-wrapped, so the user id is searched with commas on
                // both sides.
                bool IsAwaiter = Awaiter.Contains("," + tSession.UserId + ",");
                for (int i = 0; i < MXds.Tables[0].Rows.Count; i++)
                {
                    // At step 0030 an awaiting user gets only the detail rows where they are the
                    // maker; other users, and every other step, get all rows.
                    if (BZSWID.Equals("0030") && IsAwaiter == true)
                    {
                        string ZDRGH = MXds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim();
                        if (!ZDRGH.Equals(tSession.UserId))
                        {
                            continue;
                        }
                    }
                    CLYLZDSQMXModel mxMo = new CLYLZDSQMXModel();
                    foreach (string sField in mxFieldStr.Split(','))
                    {
                        // Each listed column is copied by reflection, trimmed and as a string,
                        // into the property of the same name; names with no matching property are
                        // skipped, and a matching property has to accept a string value.
                        if (mxMo.GetType().GetProperty(sField.Trim()) != null)
                        {
                            mxMo.GetType().GetProperty(sField.Trim()).SetValue(mxMo, MXds.Tables[0].Rows[i][sField.Trim()].ToString().Trim(), null);
                        }
                    }
                    MO.MXInfos.Add(mxMo);
                }
            }
        }
    }
}
