// Stand-in for the platform's workflow engine: a bill's workflow instance (step, awaiters,
// handlers) kept in the tables of db/workflow.sql (WFDEF, WFPROC, WFPOPT, WFINST, WFLOG, WFWORK)
// and moved on submit / approve / send back / pull back / dispatch. Steps follow one another
// in WFPXH order; 'ZZZZ' ends a flow. A plain engine, not a designer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Caching;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_WORKFLOW
{
    public delegate void TWFBeforeActionEvent(TWorkflow Sender, TWFAction Action, ref bool CanAction);
    public delegate void TWFAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone);
    public delegate void TWFGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess);

    /// <summary>Names of the users in an awaiter or handler list.</summary>
    public class TWFUserInfo
    {
        private readonly TWorkflow _wf;
        internal TWFUserInfo(TWorkflow wf) { _wf = wf; }

        /// <summary>",U01,U02," -> "张三,李四" (ids without a SYSUSER row are shown as they are).</summary>
        public string GetUserNames(string users)
        {
            var ids = TWorkflow.SplitUsers(users);
            if (ids.Count == 0) return "";
            var names = new List<string>();
            foreach (string id in ids)
            {
                SqlBuilder sql = new SqlBuilder(_wf.dbe);
                sql.Add("select SYSUSER_USERNAME from SYSUSER where SYSUSER_USERID = :pID");
                sql.ParamByName("pID").Value = id;
                DataTable t = _wf.dbe.OpenDataSet(sql).Tables[0];
                names.Add(t.Rows.Count > 0 ? t.Rows[0][0].ToString().Trim() : id);
            }
            return string.Join(",", names);
        }
    }

    public class TWorkflow
    {
        public const string EndWPID = "ZZZZ";

        private readonly CMISproSession _session;
        private TDatabase _dbe;

        public TWorkflow(CMISproSession session, Cache cache)
        {
            _session = session;
            CurUserID = session != null ? session.UserId : "";
            Enabled = true;
            WFRights = new TWFRights();
            UserInfo = new TWFUserInfo(this);
        }

        #region state of the loaded instance
        public double UMID { get; set; }
        public string CurUserID { get; set; }
        public bool Enabled { get; set; }
        /// <summary>True when the loaded instance is not waiting for CurUserID.</summary>
        public bool ReadOnly { get; set; }
        public string WFID { get; private set; } = "";
        public double WFInst { get; private set; }
        public string WPID { get; private set; } = "";
        public string Awaiter { get; private set; } = "";
        public string Handler { get; private set; } = "";
        public string Creater { get; private set; } = "";
        public string WFState { get; private set; } = "";
        public string WPState { get; private set; } = "";
        /// <summary>Time of the last action on the instance.</summary>
        public DateTime WAend { get; private set; }
        /// <summary>Module that handles the current step.</summary>
        public int WPNMDID { get; private set; }
        /// <summary>Why no next step could be found (set by WFGetNextWFP).</summary>
        public string sFSWTJSM { get; private set; } = "";
        public TWFRights WFRights { get; private set; }
        public TWFUserInfo UserInfo { get; private set; }
        public bool IsFinished { get { return WPID == EndWPID || WPID == "ZZZY" || WFState == "9"; } }

        /// <summary>The connection every workflow write goes through; callers write their bill's
        /// state on it so that both go in one transaction.</summary>
        public TDatabase dbe
        {
            get { return _dbe ?? (_dbe = TContextDatabases.GetDatabase("DBERP")); }
        }
        #endregion

        public event TWFBeforeActionEvent OnBeforeAction;
        public event TWFAfterActionEvent OnAfterAction;
        public event TWFGetParamEvent OnGetParam;

        #region definitions
        /// <summary>The workflow id of a business code (WFDEF_WFVID) or id; "" when there is none.</summary>
        public string GetWFID(string code)
        {
            return Utils.ResolveWFID(dbe, code);
        }

        /// <summary>The workflows in use for business code sWFVID: ids and names, index by index.</summary>
        public void GetWFListALL(string sWFVID, ref ArrayList arWFID, ref ArrayList arWFName)
        {
            if (arWFID == null) arWFID = new ArrayList();
            if (arWFName == null) arWFName = new ArrayList();
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("select WFDEF_WFID, WFDEF_WFMC from WFDEF where WFDEF_WFVID = :pVID and coalesce(WFDEF_QY,'Y') = 'Y' order by WFDEF_WFID");
            sql.ParamByName("pVID").Value = (sWFVID ?? "").Trim();
            foreach (DataRow r in dbe.OpenDataSet(sql).Tables[0].Rows)
            {
                arWFID.Add(r["WFDEF_WFID"].ToString().Trim());
                arWFName.Add(r["WFDEF_WFMC"].ToString().Trim());
            }
        }

        public string WFGetStartWPID(string sWFID)
        {
            var steps = Steps(sWFID);
            return steps.Count > 0 ? steps[0].WPID : "";
        }

        public string GetWPName(string sWFID, string sWPID)
        {
            var step = Steps(sWFID).FirstOrDefault(s => s.WPID == (sWPID ?? "").Trim());
            if (step != null) return step.Name;
            return (sWPID ?? "").Trim() == EndWPID ? "结束" : "";
        }

        /// <summary>A named option of a step ("" when not set).</summary>
        public string GetWPOption(string sWFID, string sWPID, string sName)
        {
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("select WFPOPT_VALUE from WFPOPT where WFPOPT_WFID = :pWFID and WFPOPT_WPID = :pWPID and WFPOPT_NAME = :pNAME");
            sql.ParamByName("pWFID").Value = GetWFID(sWFID);
            sql.ParamByName("pWPID").Value = (sWPID ?? "").Trim();
            sql.ParamByName("pNAME").Value = sName;
            DataTable t = dbe.OpenDataSet(sql).Tables[0];
            return t.Rows.Count > 0 ? t.Rows[0][0].ToString().Trim() : "";
        }

        /// <summary>The step after sWPID, as "WPID=Name" lines: the first line is sWPID itself,
        /// the next one the step it goes on to.</summary>
        public string WFGetNextWFP(string sWFID, string sWPID)
        {
            sFSWTJSM = "";
            var steps = Steps(sWFID);
            int i = steps.FindIndex(s => s.WPID == (sWPID ?? "").Trim());
            if (i < 0)
            {
                sFSWTJSM = "流程" + sWFID + "没有环节" + sWPID;
                return "";
            }
            var sb = new StringBuilder();
            sb.Append(steps[i].WPID).Append('=').Append(steps[i].Name).Append("\r\n");
            if (i + 1 < steps.Count)
                sb.Append(steps[i + 1].WPID).Append('=').Append(steps[i + 1].Name).Append("\r\n");
            else
                sFSWTJSM = "环节" + sWPID + "是最后一步";
            return sb.ToString();
        }

        /// <summary>The step before the current one in the log, and who sent the bill on from it.</summary>
        public void WFGetPrevWFP(string sWFID, double dWFInst, ref TWFPList list, ref ArrayList arAGT, ref ArrayList arUsers, ref ArrayList arWPIDs)
        {
            if (list == null) list = new TWFPList();
            DataRow last = LastLogInto(sWFID, dWFInst, CurrentWPID(sWFID, dWFInst));
            if (last == null) return;
            string wpid = last["WFLOG_WPID"].ToString().Trim();
            list.Add(wpid, GetWPName(sWFID, wpid));
            arWPIDs?.Add(wpid);
            string user = last["WFLOG_USERID"].ToString().Trim();
            if (user != "") arUsers?.Add(user);
        }

        /// <summary>The users a step goes to, without the enclosing commas. "@Name" asks the
        /// page for parameter Name; "$CREATER" is the instance's creator.</summary>
        public string WFGetNextAwaiter(string sWFID, string sWPID)
        {
            var step = Steps(sWFID).FirstOrDefault(s => s.WPID == (sWPID ?? "").Trim());
            if (step == null) return "";
            var users = new List<string>();
            foreach (string part in step.Awaiter.Split(','))
            {
                string p = part.Trim();
                if (p == "") continue;
                if (p == "$CREATER")
                {
                    if (Creater != "") users.Add(Creater);
                    else if (CurUserID != "") users.Add(CurUserID);
                }
                else if (p.StartsWith("@"))
                {
                    string value = ""; bool ok = false;
                    OnGetParam?.Invoke(this, p.Substring(1), ref value, ref ok);
                    if (ok) users.AddRange(SplitUsers(value));
                }
                else users.Add(p);
            }
            return string.Join(",", users.Distinct());
        }

        public void WFGetUsers(string sWFID, string sWPID, ref ArrayList arUsers)
        {
            if (arUsers == null) arUsers = new ArrayList();
            foreach (string u in SplitUsers(WFGetNextAwaiter(sWFID, sWPID))) arUsers.Add(u);
        }

        public bool WFIsStopWPID(string sWFID, string sWPID)
        {
            string w = (sWPID ?? "").Trim();
            if (w == EndWPID || w == "ZZZY") return true;
            var step = Steps(sWFID).FirstOrDefault(s => s.WPID == w);
            return step != null && step.Stop;
        }

        /// <summary>True when sWPID is the last step before the end.</summary>
        public bool IsLastWFP(string sWFID, string sWPID)
        {
            var steps = Steps(sWFID).Where(s => s.WPID != EndWPID && s.WPID != "ZZZY").ToList();
            return steps.Count > 0 && steps[steps.Count - 1].WPID == (sWPID ?? "").Trim();
        }
        #endregion

        #region instances
        /// <summary>Starts a new instance at the first step, waiting for sUserID.</summary>
        public void WFNewInst(string sWFID, string sUserID)
        {
            string wfid = GetWFID(sWFID);
            if (wfid == "") throw new Exception("没有定义流程：" + sWFID);
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("select coalesce(max(WFINST_WFINST),0) + 1 from WFINST where WFINST_WFID = :pWFID");
            sql.ParamByName("pWFID").Value = wfid;
            double inst = Convert.ToDouble(dbe.OpenDataSet(sql).Tables[0].Rows[0][0]);
            string start = WFGetStartWPID(wfid);
            string awaiter = "," + sUserID + ",";
            DateTime now = DateTime.Now;

            sql = new SqlBuilder(dbe);
            sql.Add("insert into WFINST (WFINST_WFID, WFINST_WFINST, WFINST_WPID, WFINST_AWAITER, WFINST_HANDLER, WFINST_CREATER, WFINST_WFSTATE, WFINST_WPSTATE, WFINST_UMID, WFINST_CJSJ)");
            sql.Add(" values (:pWFID, :pINST, :pWPID, :pAWAITER, '', :pUSER, '0', '0', :pUMID, :pNOW)");
            sql.ParamByName("pWFID").Value = wfid;
            sql.ParamByName("pINST").Value = inst;
            sql.ParamByName("pWPID").Value = start;
            sql.ParamByName("pAWAITER").Value = awaiter;
            sql.ParamByName("pUSER").Value = sUserID;
            sql.ParamByName("pUMID").Value = UMID;
            sql.ParamByName("pNOW").Value = now;
            dbe.ExecSQL(sql);
            OpenWork(wfid, inst, start, awaiter, now);
            AddLog(wfid, inst, "", start, GetWFActionName(TWFAction.Start), sUserID, awaiter, "", now);
            WFInfo(wfid, inst, sUserID);
        }

        /// <summary>A new bill's start (a page's or a business object's save of it): a new instance
        /// at the first step awaiting sUserID, its maker, told to the bill as after any action
        /// (OnAfterAction, a draft), whose handler records it in the bill's row.</summary>
        public void WFStart(string sWFID, string sUserID)
        {
            WFNewInst(sWFID, sUserID);
            OnAfterAction?.Invoke(this, TWFAction.Start, true);
        }

        /// <summary>Loads an instance and the rights sUserID has on it; false when there is none.</summary>
        public bool WFInfo(string sWFID, double dWFInst, string sUserID)
        {
            if (!string.IsNullOrEmpty(sUserID)) CurUserID = sUserID.Trim();
            WFRights.Clear();
            ErrorMessage = "";
            DataRow r = InstRow(sWFID, dWFInst);
            if (r == null)
            {
                WFID = GetWFID(sWFID); WFInst = dWFInst; WPID = ""; Awaiter = ""; Handler = ""; Creater = "";
                WFState = ""; WPState = ""; WPNMDID = 0; ReadOnly = false;
                WFRights.Grant(TWFRight.EDIT); WFRights.Grant(TWFRight.E_Edit); WFRights.Grant(TWFRight.wfrSave);
                ErrorMessage = WFID == "" ? "没有定义流程：" + sWFID : "单据还没有流程实例";
                return false;
            }
            WFID = r["WFINST_WFID"].ToString().Trim();
            WFInst = Convert.ToDouble(r["WFINST_WFINST"]);
            WPID = r["WFINST_WPID"].ToString().Trim();
            Awaiter = r["WFINST_AWAITER"].ToString().Trim();
            Handler = r["WFINST_HANDLER"].ToString().Trim();
            Creater = r["WFINST_CREATER"].ToString().Trim();
            WFState = r["WFINST_WFSTATE"].ToString().Trim();
            WPState = r["WFINST_WPSTATE"].ToString().Trim();
            var step = Steps(WFID).FirstOrDefault(s => s.WPID == WPID);
            WPNMDID = step != null ? step.MDID : 0;
            DataRow last = LastLog(WFID, WFInst);
            WAend = last != null && last["WFLOG_AEND"] != DBNull.Value ? Convert.ToDateTime(last["WFLOG_AEND"]) : DateTime.MinValue;

            bool awaiting = IsAwaiter(CurUserID) && !IsFinished;
            ReadOnly = !awaiting;
            if (awaiting)
            {
                WFRights.Grant(TWFRight.EDIT); WFRights.Grant(TWFRight.E_Edit); WFRights.Grant(TWFRight.wfrSave);
                WFRights.Grant(TWFRight.wr_AcceptWork); WFRights.Grant(TWFRight.SUBMIT);
                if (WPID != WFGetStartWPID(WFID)) WFRights.Grant(TWFRight.BACK);
            }
            return true;
        }

        public string GetWPID(string sWFID, double dWFInst)
        {
            return CurrentWPID(sWFID, dWFInst);
        }

        /// <summary>The awaiters of the loaded instance's current step, as names.</summary>
        public string GetProcessor()
        {
            return UserInfo.GetUserNames(Awaiter);
        }

        public bool IsAwaiter(string sUserID)
        {
            return !string.IsNullOrEmpty(sUserID) && ("," + Awaiter.Trim(',') + ",").Contains("," + sUserID.Trim() + ",");
        }

        /// <summary>True when sUserID has nothing left to do on the instance's current step.</summary>
        public bool WFWorkIsDone(string sWFID, double dWFInst, string sUserID)
        {
            DataRow r = InstRow(sWFID, dWFInst);
            if (r == null) return true;
            string aw = "," + r["WFINST_AWAITER"].ToString().Trim().Trim(',') + ",";
            return !aw.Contains("," + (sUserID ?? "").Trim() + ",");
        }

        /// <summary>Sends the instance on to p.sNextWPID, waiting for p.sNextAwaiter.</summary>
        public void WFSubmit(string sWFID, double dWFInst, string sUserID, TWFActionParam p)
        {
            Move(sWFID, dWFInst, sUserID, p, GetWFActionName(p.WFAction ?? TWFAction.Submit));
        }

        /// <summary>Sends the instance back to p.sNextWPID (an earlier step).</summary>
        public void WFReturn(string sWFID, double dWFInst, string sUserID, TWFActionParam p)
        {
            if (string.IsNullOrEmpty(p.sWPState)) p.sWPState = "R";
            Move(sWFID, dWFInst, sUserID, p, GetWFActionName(p.WFAction ?? TWFAction.Back));
        }

        /// <summary>Removes an instance with its log and work items.</summary>
        public void WFDelete(string sWFID, double dWFInst, string sOpinion)
        {
            string wfid = GetWFID(sWFID);
            foreach (string t in new[] { "WFWORK", "WFLOG", "WFINST" })
            {
                SqlBuilder sql = new SqlBuilder(dbe);
                sql.Add("delete from " + t + " where " + t + "_WFID = :pWFID and " + t + "_WFINST = :pINST");
                sql.ParamByName("pWFID").Value = wfid;
                sql.ParamByName("pINST").Value = dWFInst;
                dbe.ExecSQL(sql);
            }
        }
        #endregion

        #region actions with events (business objects and pages)
        /// <summary>Submits the loaded instance to sNextWPID (default: the next step) for
        /// sNextAwaiter (default: the step's users). Returns false with ErrorMessage set when it
        /// cannot go.</summary>
        public bool Submit(string sNextWPID, string sNextAwaiter, string sOpinion, TWFAction action = TWFAction.Submit)
        {
            // A bill that has its workflow (WFInfo found no instance) but no instance yet starts
            // one at the first step, for the submitting user, on its first submit.
            if (WPID == "" && WFID != "" && Enabled && !string.IsNullOrEmpty(CurUserID))
                WFNewInst(WFID, CurUserID);
            string next = string.IsNullOrEmpty(sNextWPID) ? NextOf(WPID) : sNextWPID.Trim();
            // The submit that ends the workflow is its approver's approval.
            if (action == TWFAction.Submit && next == EndWPID) action = TWFAction.waApprove;
            return Run(action, () =>
            {
                if (next == "") return "当前环节" + WPID + "没有下一步：" + sFSWTJSM;
                return Go(next, sNextAwaiter, sOpinion, action, "0");
            });
        }

        /// <summary>Sends the loaded instance back to sNextWPID (default: the step it came from).</summary>
        public bool Return(string sNextWPID, string sNextAwaiter, string sOpinion, TWFAction action = TWFAction.Back)
        {
            return Run(action, () =>
            {
                DataRow from = LastLogInto(WFID, WFInst, WPID);
                string prev = !string.IsNullOrEmpty(sNextWPID) ? sNextWPID.Trim() : from != null ? from["WFLOG_WPID"].ToString().Trim() : "";
                if (prev == "" || prev == WPID) return "当前环节" + GetWPName(WFID, WPID) + "不能退回";
                string awaiter = !string.IsNullOrEmpty(sNextAwaiter) ? sNextAwaiter
                    : from != null && from["WFLOG_WPID"].ToString().Trim() == prev ? from["WFLOG_USERID"].ToString().Trim() : "";
                return Go(prev, awaiter, sOpinion, action, "R");
            });
        }

        /// <summary>The user who last sent the instance on takes it back, while the next step has
        /// not acted on it.</summary>
        public bool Pullback(string sOpinion)
        {
            string user = CurUserID;
            // Pullback is asked by the sender, not by the awaiters, so it checks the log itself.
            DataRow last = LastLog(WFID, WFInst);
            if (last == null || last["WFLOG_USERID"].ToString().Trim() != user || last["WFLOG_NEXTWPID"].ToString().Trim() != WPID
                || last["WFLOG_WPID"].ToString().Trim() == "" || IsFinished)
                return Fail("只有刚提交的人可以取回");
            string back = last["WFLOG_WPID"].ToString().Trim();
            return Perform(TWFAction.Pullback, () => Go(back, user, sOpinion, TWFAction.Pullback, "0"));
        }

        /// <summary>Dispatch (指派): the current step goes to other users, or to another step.</summary>
        public bool Dispatch(string sNextWPID, string sNextAwaiter, string sOpinion)
        {
            return Run(TWFAction.Dispatch, () => SplitUsers(sNextAwaiter).Count == 0 ? "请指定处理人"
                : Go(string.IsNullOrEmpty(sNextWPID) ? WPID : sNextWPID.Trim(), sNextAwaiter, sOpinion, TWFAction.Dispatch, "0"));
        }

        /// <summary>Deliver (传递): hands the current step to other users at the same step.</summary>
        public bool Deliver(string sNextWPID, string sNextAwaiter, string sOpinion)
        {
            return Run(TWFAction.Deliver, () => SplitUsers(sNextAwaiter).Count == 0 ? "请指定处理人"
                : Go(string.IsNullOrEmpty(sNextWPID) ? WPID : sNextWPID.Trim(), sNextAwaiter, sOpinion, TWFAction.Deliver, "0"));
        }

        /// <summary>Why the last action did not go.</summary>
        public string ErrorMessage { get; private set; } = "";

        private bool Fail(string msg) { ErrorMessage = msg; return false; }

        private bool Run(TWFAction action, Func<string> body)
        {
            ErrorMessage = "";
            if (!Enabled) return Fail("流程未启用");
            if (WPID == "") return Fail("单据还没有流程");
            if (IsFinished) return Fail("流程已经结束");
            if (!IsAwaiter(CurUserID)) return Fail("当前环节不在等待您处理");
            return Perform(action, body);
        }

        /// <summary>Runs an action between the before and after events, in one transaction on dbe
        /// with what the after event writes (unless the caller has one open): an after event that
        /// throws undoes the move, and the action fails with its message.</summary>
        private bool Perform(TWFAction action, Func<string> body)
        {
            FromWPID = WPID;
            bool can = true;
            OnBeforeAction?.Invoke(this, action, ref can);
            if (!can) return Fail(ErrorMessage);
            string wfid = WFID;
            double inst = WFInst;
            bool own = !dbe.InTransaction;
            if (own) dbe.BeginTrans();
            try
            {
                string err = body();
                bool done = err == "";
                OnAfterAction?.Invoke(this, action, done);
                if (own) dbe.CommitTrans();
                ErrorMessage = err;
                return done;
            }
            catch (Exception e)
            {
                if (!own) throw;
                dbe.RollbackTrans();
                WFInfo(wfid, inst, CurUserID);
                return Fail((e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
            }
        }

        /// <summary>The step the last action left.</summary>
        public string FromWPID { get; private set; } = "";

        /// <summary>An action as a handler of one kind names it: a submit (but the first step's,
        /// its maker's submit) and the closing approval as approve, a send-back as back.</summary>
        public TWFAction NamedFor(TWFAction action, TWFAction approve, TWFAction back)
        {
            if (action == TWFAction.Back) return back;
            return action == TWFAction.waApprove || action == TWFAction.Submit && FromWPID != WFGetStartWPID(WFID) ? approve : action;
        }

        /// <summary>Moves the loaded instance to wpid; "" when done, else the reason.</summary>
        private string Go(string wpid, string awaiter, string opinion, TWFAction action, string wpState)
        {
            string users = string.Join(",", SplitUsers(string.IsNullOrEmpty(awaiter) && wpid != EndWPID ? WFGetNextAwaiter(WFID, wpid) : awaiter));
            if (users == "" && !WFIsStopWPID(WFID, wpid)) return "环节" + GetWPName(WFID, wpid) + "没有处理人";
            var p = new TWFActionParam
            {
                sOpinion = opinion ?? "",
                sNextWFID = WFID,
                sNextWPID = wpid,
                sNextAwaiter = users,
                sWFState = WFIsStopWPID(WFID, wpid) ? "9" : "0",
                sWPState = wpState
            };
            Move(WFID, WFInst, CurUserID, p, GetWFActionName(action));
            return "";
        }

        private string NextOf(string wpid)
        {
            var sl = WFGetNextWFP(WFID, wpid).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            return sl.Length > 1 ? sl[1].Split('=')[0].Trim() : "";
        }
        #endregion

        #region page helpers
        /// <summary>SQL condition: bills of workflow code sWFCode waiting for sUserID.</summary>
        public string GetWhereAgent(string sWFCode, string sUserID, string sAwaiterField, string sWFIDField, string sWPIDField)
        {
            string user = (sUserID ?? "").Trim().Replace("'", "''");
            string wfid = GetWFID(sWFCode).Replace("'", "''");
            return "(" + sWFIDField + " = '" + wfid + "' and " + sAwaiterField + " like '%," + user + ",%' and "
                + sWPIDField + " not in ('ZZZZ','ZZZY'))";
        }

        /// <summary>Makes read-only the controls the start step of sWFID lists in its option
        /// "只读字段" (comma separated control ids) on a new or copied bill.</summary>
        public void SetFormRights(System.Web.UI.Page page, string sWFID, object state)
        {
            string fields = GetWPOption(sWFID, WFGetStartWPID(sWFID), "只读字段");
            foreach (string id in fields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var c = FindControl(page, id.Trim()) as System.Web.UI.WebControls.WebControl;
                if (c != null) c.Enabled = false;
            }
        }

        private static System.Web.UI.Control FindControl(System.Web.UI.Control root, string id)
        {
            if (root == null) return null;
            if (root.ID == id) return root;
            foreach (System.Web.UI.Control c in root.Controls)
            {
                var f = FindControl(c, id);
                if (f != null) return f;
            }
            return null;
        }

        public string GetWFActionName(TWFAction action)
        {
            switch (action)
            {
                case TWFAction.Start:
                    return "开始处理";
                case TWFAction.Agree: case TWFAction.waApprove:
                    return "同意";
                case TWFAction.Back: case TWFAction.Reject:
                    return "退回";
                case TWFAction.Pullback:
                    return "取回";
                case TWFAction.Dispatch: return "指派";
                case TWFAction.Deliver: return "传递";
                case TWFAction.M_Delete: return "整单退回";
                default: return "提交";
            }
        }
        #endregion

        #region storage
        internal sealed class Step
        {
            public string WPID, Name, BZSWID, Awaiter; public bool Stop; public int MDID;
        }

        internal List<Step> Steps(string sWFID)
        {
            return Utils.LoadSteps(dbe, GetWFID(sWFID));
        }

        private DataRow InstRow(string sWFID, double dWFInst)
        {
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("select * from WFINST where WFINST_WFID = :pWFID and WFINST_WFINST = :pINST");
            sql.ParamByName("pWFID").Value = GetWFID(sWFID);
            sql.ParamByName("pINST").Value = dWFInst;
            DataTable t = dbe.OpenDataSet(sql).Tables[0];
            return t.Rows.Count > 0 ? t.Rows[0] : null;
        }

        private string CurrentWPID(string sWFID, double dWFInst)
        {
            DataRow r = InstRow(sWFID, dWFInst);
            return r != null ? r["WFINST_WPID"].ToString().Trim() : "";
        }

        private DataTable Log(string wfid, double inst)
        {
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("select * from WFLOG where WFLOG_WFID = :pWFID and WFLOG_WFINST = :pINST order by WFLOG_XH");
            sql.ParamByName("pWFID").Value = GetWFID(wfid);
            sql.ParamByName("pINST").Value = inst;
            return dbe.OpenDataSet(sql).Tables[0];
        }

        private DataRow LastLog(string wfid, double inst)
        {
            DataTable t = Log(wfid, inst);
            return t.Rows.Count > 0 ? t.Rows[t.Rows.Count - 1] : null;
        }

        /// <summary>The last forward move into wpid from another step.</summary>
        private DataRow LastLogInto(string wfid, double inst, string wpid)
        {
            DataTable t = Log(wfid, inst);
            for (int i = t.Rows.Count - 1; i >= 0; i--)
            {
                DataRow r = t.Rows[i];
                string from = r["WFLOG_WPID"].ToString().Trim();
                if (r["WFLOG_NEXTWPID"].ToString().Trim() == wpid && from != "" && from != wpid
                    && r["WFLOG_ACTNAME"].ToString().Trim() != GetWFActionName(TWFAction.Back)
                    && r["WFLOG_ACTNAME"].ToString().Trim() != GetWFActionName(TWFAction.Pullback))
                    return r;
            }
            return null;
        }

        private void Move(string sWFID, double dWFInst, string sUserID, TWFActionParam p, string actName)
        {
            string wfid = GetWFID(sWFID);
            DataRow r = InstRow(wfid, dWFInst);
            if (r == null) throw new Exception("流程实例不存在：" + sWFID + "/" + dWFInst);
            string from = r["WFINST_WPID"].ToString().Trim();
            string to = string.IsNullOrEmpty(p.sNextWPID) ? from : p.sNextWPID.Trim();
            // The awaiters are kept as ",A,B," whether the caller gives them bare or wrapped.
            string users = string.Join(",", SplitUsers(p.sNextAwaiter));
            string awaiter = to == EndWPID || users == "" ? "" : "," + users + ",";
            string user = (sUserID ?? "").Trim();
            string handler = r["WFINST_HANDLER"].ToString().Trim();
            if (user != "" && !("," + handler.Trim(',') + ",").Contains("," + user + ","))
                handler = (handler == "" ? "," : handler.TrimEnd(',') + ",") + user + ",";
            DateTime now = DateTime.Now;

            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("update WFINST set WFINST_WPID = :pWPID, WFINST_AWAITER = :pAWAITER, WFINST_HANDLER = :pHANDLER,");
            sql.Add(" WFINST_WFSTATE = :pWFSTATE, WFINST_WPSTATE = :pWPSTATE where WFINST_WFID = :pWFID and WFINST_WFINST = :pINST");
            sql.ParamByName("pWPID").Value = to;
            sql.ParamByName("pAWAITER").Value = awaiter;
            sql.ParamByName("pHANDLER").Value = handler;
            sql.ParamByName("pWFSTATE").Value = to == EndWPID ? "9" : string.IsNullOrEmpty(p.sWFState) ? "0" : p.sWFState;
            sql.ParamByName("pWPSTATE").Value = string.IsNullOrEmpty(p.sWPState) ? "0" : p.sWPState;
            sql.ParamByName("pWFID").Value = wfid;
            sql.ParamByName("pINST").Value = dWFInst;
            dbe.ExecSQL(sql);

            sql = new SqlBuilder(dbe);
            sql.Add("update WFWORK set WFWORK_WCSJ = :pNOW, WFWORK_HANDLER = :pUSER where WFWORK_WFID = :pWFID and WFWORK_WFINST = :pINST and WFWORK_WCSJ is null");
            sql.ParamByName("pNOW").Value = now;
            sql.ParamByName("pUSER").Value = user;
            sql.ParamByName("pWFID").Value = wfid;
            sql.ParamByName("pINST").Value = dWFInst;
            dbe.ExecSQL(sql);
            OpenWork(wfid, dWFInst, to, awaiter, now);
            AddLog(wfid, dWFInst, from, to, actName, user, awaiter, p.sOpinion ?? "", now);
            WFInfo(wfid, dWFInst, CurUserID);
        }

        private void OpenWork(string wfid, double inst, string wpid, string awaiter, DateTime now)
        {
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("insert into WFWORK (WFWORK_WFID, WFWORK_WFINST, WFWORK_XH, WFWORK_WPID, WFWORK_AWAITER, WFWORK_JSSJ, WFWORK_WCSJ)");
            sql.Add(" select cast(:pWFID as varchar), cast(:pINST as numeric), coalesce(max(WFWORK_XH),0) + 1, cast(:pWPID as varchar), cast(:pAWAITER as varchar), cast(:pNOW as timestamp),");
            sql.Add(" case when cast(:pWPID as varchar) in ('ZZZZ','ZZZY') then cast(:pNOW as timestamp) end from WFWORK where WFWORK_WFID = :pWFID and WFWORK_WFINST = :pINST");
            sql.ParamByName("pWFID").Value = wfid;
            sql.ParamByName("pINST").Value = inst;
            sql.ParamByName("pWPID").Value = wpid;
            sql.ParamByName("pAWAITER").Value = awaiter;
            sql.ParamByName("pNOW").Value = now;
            dbe.ExecSQL(sql);
        }

        private void AddLog(string wfid, double inst, string from, string to, string act, string user, string awaiter, string opinion, DateTime now)
        {
            SqlBuilder sql = new SqlBuilder(dbe);
            sql.Add("insert into WFLOG (WFLOG_WFID, WFLOG_WFINST, WFLOG_XH, WFLOG_WPID, WFLOG_NEXTWPID, WFLOG_ACTNAME, WFLOG_USERID, WFLOG_AWAITER, WFLOG_OPINION, WFLOG_AEND)");
            sql.Add(" select cast(:pWFID as varchar), cast(:pINST as numeric), coalesce(max(WFLOG_XH),0) + 1, cast(:pFROM as varchar), cast(:pTO as varchar),");
            sql.Add(" cast(:pACT as varchar), cast(:pUSER as varchar), cast(:pAWAITER as varchar), cast(:pOPINION as varchar), cast(:pNOW as timestamp)");
            sql.Add(" from WFLOG where WFLOG_WFID = :pWFID and WFLOG_WFINST = :pINST");
            sql.ParamByName("pWFID").Value = wfid;
            sql.ParamByName("pINST").Value = inst;
            sql.ParamByName("pFROM").Value = from;
            sql.ParamByName("pTO").Value = to;
            sql.ParamByName("pACT").Value = act;
            sql.ParamByName("pUSER").Value = user;
            sql.ParamByName("pAWAITER").Value = awaiter;
            sql.ParamByName("pOPINION").Value = opinion;
            sql.ParamByName("pNOW").Value = now;
            dbe.ExecSQL(sql);
        }

        internal static List<string> SplitUsers(string users)
        {
            return (users ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(u => u.Trim()).Where(u => u != "").ToList();
        }
        #endregion

        /// <summary>Lookups that need no instance.</summary>
        public static class Utils
        {
            /// <summary>The standard step code (WFPBZSWID) of a step; the step id itself when it
            /// has none.</summary>
            public static string WFGetBZSWID(string sWFID, string sWPID)
            {
                string w = (sWPID ?? "").Trim();
                var db = TContextDatabases.GetDatabase("DBERP");
                var step = LoadSteps(db, ResolveWFID(db, sWFID)).FirstOrDefault(s => s.WPID == w);
                return step != null && step.BZSWID != "" ? step.BZSWID : w;
            }

            /// <summary>The step id of a standard step code (the reverse of WFGetBZSWID).</summary>
            public static string WFGetYHSWID(string sWFID, string sBZSWID)
            {
                string b = (sBZSWID ?? "").Trim();
                var db = TContextDatabases.GetDatabase("DBERP");
                var step = LoadSteps(db, ResolveWFID(db, sWFID)).FirstOrDefault(s => s.BZSWID == b);
                return step != null ? step.WPID : b;
            }

            /// <summary>True when a workflow of business code sWFVID is defined and in use.</summary>
            public static bool QYWFByWFVID(string sWFVID)
            {
                var db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select 1 from WFDEF where WFDEF_WFVID = :pVID and coalesce(WFDEF_QY,'Y') = 'Y'");
                sql.ParamByName("pVID").Value = (sWFVID ?? "").Trim();
                return db.OpenDataSet(sql).Tables[0].Rows.Count > 0;
            }

            internal static string ResolveWFID(TDatabase db, string code)
            {
                string c = (code ?? "").Trim();
                if (c == "") return "";
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select WFDEF_WFID from WFDEF where WFDEF_WFID = :pCODE or WFDEF_WFVID = :pCODE order by case when WFDEF_WFID = :pCODE then 0 else 1 end");
                sql.ParamByName("pCODE").Value = c;
                DataTable t = db.OpenDataSet(sql).Tables[0];
                return t.Rows.Count > 0 ? t.Rows[0][0].ToString().Trim() : "";
            }

            internal static List<Step> LoadSteps(TDatabase db, string wfid)
            {
                var list = new List<Step>();
                if (wfid == "") return list;
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("select WFPWPID, WFPNAME, WFPBZSWID, WFPAWAITER, WFPSTOP, WFPMDID from WFPROC where WFPWFID = :pWFID order by WFPXH, WFPWPID");
                sql.ParamByName("pWFID").Value = wfid;
                foreach (DataRow r in db.OpenDataSet(sql).Tables[0].Rows)
                    list.Add(new Step
                    {
                        WPID = r["WFPWPID"].ToString().Trim(),
                        Name = r["WFPNAME"].ToString().Trim(),
                        BZSWID = r["WFPBZSWID"].ToString().Trim(),
                        Awaiter = r["WFPAWAITER"].ToString().Trim(),
                        Stop = r["WFPSTOP"].ToString().Trim() == "Y",
                        MDID = r["WFPMDID"] == DBNull.Value ? 0 : Convert.ToInt32(r["WFPMDID"])
                    });
                return list;
            }
        }
    }
}

namespace BraraRia.N_WORKFLOW
{
    /// <summary>The workflow engine under the name the customer request page uses for it.</summary>
    public class gtWorkflow : TWorkflow
    {
        public gtWorkflow(BraraRia.N_MISPRO.CMISproSession session, System.Web.Caching.Cache cache) : base(session, cache) { }
    }
}
