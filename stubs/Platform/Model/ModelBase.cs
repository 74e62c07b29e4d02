// Stand-in for the platform's business object layer used by the services: ModelBase (one record
// as a plain object, with its workflow columns), BOBase (lists records through a named query and
// runs the workflow actions on one), ServiceBase (the class Ajax services derive from),
// InfoList<T> (a page of records a service returns) and MNamedQuery (a saved query scheme).
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;

namespace BraraRia.N_MODEL.ModelBase
{
    /// <summary>One record as a plain object, with the workflow columns of its bill.</summary>
    [Serializable]
    public class ModelBase
    {
        public string WFID { get; set; } = "";
        public double WFINST { get; set; }
        public string WPID { get; set; } = "";
        public string WPNAME { get; set; } = "";
        public string WFAWAITER { get; set; } = "";
        public string WFHANDLER { get; set; } = "";
        public string ACTNAME { get; set; } = "";
        /// <summary>Maintainer name, id and time of the record.</summary>
        public string WHR { get; set; } = "";
        public string WHRID { get; set; } = "";
        public string WHSJ { get; set; } = "";
        /// <summary>Attachment count and document group id of the record.</summary>
        public int FJS { get; set; }
        public double DOCGRPID { get; set; }

        /// <summary>Copies each public property of MO into this object's property of the same
        /// name (an Info built from its Model takes the model's values).</summary>
        public void CopyModelProperty(ModelBase MO)
        {
            if (MO == null) return;
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
            foreach (System.Reflection.PropertyInfo src in MO.GetType().GetProperties(flags))
            {
                if (!src.CanRead || src.GetIndexParameters().Length > 0) continue;
                System.Reflection.PropertyInfo dst = MostDerived(GetType(), src.Name);
                if (dst == null || !dst.CanWrite || dst.GetIndexParameters().Length > 0) continue;
                if (!dst.PropertyType.IsAssignableFrom(src.PropertyType)) continue;
                dst.SetValue(this, src.GetValue(MO, null), null);
            }
        }

        /// <summary>The public instance property of that name declared nearest to type t (a
        /// property a subclass hides with "new" is not the one set).</summary>
        private static System.Reflection.PropertyInfo MostDerived(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                System.Reflection.PropertyInfo p = t.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }
    }

    /// <summary>A page of records and what the user may do with them.</summary>
    [Serializable]
    public class InfoList<T>
    {
        public List<T> Infos { get; set; } = new List<T>();
        public int TotalInfos { get; set; }
        public bool CanInsert { get; set; }
        /// <summary>Whether the records' workflow steps may be dispatched (指派) or delivered (传递).</summary>
        public bool CanDispatch { get; set; }
        public bool CanDeliver { get; set; }
    }

    /// <summary>The query scheme a report or list opens with by default.</summary>
    [Serializable]
    public class MNamedQuery
    {
        public string NQNAME { get; set; } = "";
        public string JCHZFS { get; set; } = "";
        public string JCHZFSMC { get; set; } = "";
        public string XSJCMX { get; set; } = "";
        public string XSJCXJ { get; set; } = "";
    }

    /// <summary>Base of the Ajax service classes (their [AjaxMethod] statics are called over HTTP).</summary>
    public class ServiceBase
    {
        /// <summary>The signed-in user's session.</summary>
        public static CMISproSession tSession { get { return CMISproSessionManager.GetCurrentSession(); } }

        /// <summary>The module the call comes from: the logic context's RefUmId, else the request's
        /// refumid, UMID or (numeric) service value; 0 when none is known.</summary>
        protected static int GetNetMdIdOfRefMdId()
        {
            int umid = TLogicContext.Current.RefUmId;
            System.Web.HttpContext ctx = System.Web.HttpContext.Current;
            if (umid != 0 || ctx == null) return umid;
            foreach (string key in new[] { "refumid", "UMID", "service" })
                if (int.TryParse(ctx.Request[key], out umid) && umid != 0) return umid;
            return 0;
        }
    }

    /// <summary>A business object: lists its records through CurNameQuery (PreQuerySQL builds
    /// QueryFunctionSQL) and runs the workflow on the current record CurMO.</summary>
    public class BOBase
    {
        private CMISproSession _session;
        private readonly Dictionary<string, object> _param = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        protected TWorkflow _curWorkFlow;

        public BOBase()
        {
            WorkFlowResult = new WorkFlowResult();
            Workflow();
        }

        public CMISproSession tSession
        {
            get { return _session ?? (_session = CMISproSessionManager.GetCurrentSession()); }
        }

        public TBaseNamedQuery CurNameQuery { get; set; }

        /// <summary>The list statement PreQuerySQL builds.</summary>
        public SqlBuilder QueryFunctionSQL { get; protected set; }

        /// <summary>Parameter values bound into QueryFunctionSQL.</summary>
        public Dictionary<string, object> Param { get { return _param; } }

        /// <summary>The record a workflow action works on.</summary>
        public ModelBase CurMO { get; set; }

        public WorkFlowResult WorkFlowResult { get; set; }

        public int UMID { get; set; }

        public TDatabase BODB { get { return TContextDatabases.GetDatabase("DBERP"); } }
        public TDatabase dbBO { get { return BODB; } }

        /// <summary>The count statement PreQuerySQL builds beside QueryFunctionSQL.</summary>
        public SqlBuilder QueryCountSQL { get; protected set; }

        /// <summary>Module option opid of module umid.</summary>
        public string GetOption(int umid, string opid) { return tSession.GetOption(umid, opid); }
        public string GetOption(string opid) { return tSession.GetOption(UMID, opid); }

        /// <summary>Binds Param into QueryFunctionSQL and QueryCountSQL.</summary>
        protected void ReplaceParams()
        {
            if (QueryFunctionSQL != null) BindParams(QueryFunctionSQL);
            if (QueryCountSQL != null) BindParams(QueryCountSQL);
        }

        /// <summary>Starts QueryFunctionSQL with "select top maxRecords" (all rows when maxRecords &lt;= 0);
        /// subclasses add the column list, from clause and sCondition, and the from clause of QueryCountSQL.</summary>
        protected virtual void PreQuerySQL(int maxRecords, string sCondition)
        {
            QueryFunctionSQL = new SqlBuilder(BODB);
            QueryFunctionSQL.Add(maxRecords > 0 ? "select top " + maxRecords + " " : "select ");
            QueryCountSQL = new SqlBuilder(BODB);
            _param.Clear();
        }

        private void BindParams(SqlBuilder sql)
        {
            foreach (KeyValuePair<string, object> kv in _param) sql.ParamByName(kv.Key).Value = kv.Value;
        }

        /// <summary>Runs QueryFunctionSQL.</summary>
        public DataSet OpenQueryFunctionSQL()
        {
            BindParams(QueryFunctionSQL);
            return BODB.OpenDataSet(QueryFunctionSQL);
        }

        /// <summary>The number of rows: QueryCountSQL when the object built one, else the rows QueryFunctionSQL gives.</summary>
        public int OpenQueryCountSQL()
        {
            SqlBuilder count = new SqlBuilder(BODB);
            string counted = QueryCountSQL == null ? "" : QueryCountSQL.ToString().Trim();
            if (counted.Length > 0)
            {
                // The subclass writes the from and where clauses; the count of them is asked here.
                if (!counted.StartsWith("select ", StringComparison.OrdinalIgnoreCase)) counted = "select count(*) " + counted;
                count.Add(counted);
                BindParams(count);
                object c = BODB.ExecScalar(count);
                return c == null ? 0 : Convert.ToInt32(c);
            }
            string text = QueryFunctionSQL.ToString();
            int order = text.LastIndexOf(" order by ", StringComparison.OrdinalIgnoreCase);
            if (order >= 0) text = text.Substring(0, order);
            // Without its own count, the rows of the whole statement (no top) are counted.
            text = System.Text.RegularExpressions.Regex.Replace(text, @"^\s*select\s+top\s+\d+\s", "select ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            count.Add("select count(*) from (" + text + ") cnt");
            BindParams(count);
            object n = BODB.ExecScalar(count);
            return n == null ? 0 : Convert.ToInt32(n);
        }

        public virtual ModelBase GetSingleModel(string Key) { return null; }
        public virtual ModelBase GetSingleModel(string sWFID, double dWFINST) { return null; }
        /// <summary>The result columns SetMO copies into the model (all columns when null).</summary>
        protected string[] aField;

        /// <summary>Copies a result row into the model: each column (of aField) to MO's property of that name.</summary>
        protected virtual void SetMO(DataRow dr, ModelBase MO)
        {
            foreach (DataColumn c in dr.Table.Columns)
            {
                if (aField != null && Array.IndexOf(aField, c.ColumnName) < 0) continue;
                System.Reflection.PropertyInfo p = MO.GetType().GetProperty(c.ColumnName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                if (p != null && p.CanWrite) { p.SetValue(MO, EntityValues.ConvertTo(dr[c], p.PropertyType), null); continue; }
                // A model whose property carries another name keeps the column in its field "_NAME".
                System.Reflection.FieldInfo f = NameField(MO, c.ColumnName);
                if (f != null) f.SetValue(MO, EntityValues.ConvertTo(dr[c], f.FieldType));
            }
        }

        /// <summary>The model's field "_NAME" (declared by the model or a model it derives from).</summary>
        private static System.Reflection.FieldInfo NameField(ModelBase MO, string name)
        {
            for (Type t = MO.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo f = t.GetField("_" + name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }
        public virtual void SetModel(ModelBase Model) { CurMO = Model; }
        /// <summary>Binds each ":name" of the statement from MO's property of that name (else its field "_NAME").</summary>
        public virtual void SetSqlParamWithMO(SqlBuilder SQL, ModelBase MO)
        {
            if (MO == null) return;
            foreach (string name in EntityValues.ParamNames(SQL.ToString()))
            {
                if (SQL.Params.Find(name) != null) continue;
                System.Reflection.PropertyInfo p = MO.GetType().GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                System.Reflection.FieldInfo f = p == null ? NameField(MO, name) : null;
                if (p == null && f == null) { object v; if (_param.TryGetValue(name, out v)) SQL.ParamByName(name).Value = v; continue; }
                object value = p != null ? p.GetValue(MO, null) : f.GetValue(MO);
                if (value is string && ((string)value).Trim().Length == 0) value = " ";
                SQL.ParamByName(name).Value = value;
            }
        }

        /// <summary>Whether Save inserts (Add/Copy states) or updates the current record.</summary>
        public TControlState ControlState { get; set; } = TControlState.Edit;

        /// <summary>State (0 fine) and message the last Save or Delete left.</summary>
        public StateResult StateMessage { get; set; } = new StateResult();

        /// <summary>The write statements PreInsertSQL/PreUpdateSQL/PreDeleteSQL build.</summary>
        public SqlBuilder InsertSQL { get; protected set; }
        public SqlBuilder UpdateSQL { get; protected set; }
        public SqlBuilder DeleteSQL { get; protected set; }

        /// <summary>Saves CurMO: the checks, then in one transaction the insert or update
        /// statement with CurMO's values, then AfterSaveAction. A failed check or statement
        /// leaves State 1 and its message in StateMessage.</summary>
        public virtual bool Save()
        {
            StateMessage = new StateResult();
            bool insert = ControlState == TControlState.Add || ControlState == TControlState.Copy;
            if (!DataLogicValid() || !BeforeSaveAction()) return Fail("");
            SqlBuilder sql;
            if (insert) { InsertSQL = new SqlBuilder(BODB); PreInsertSQL(); sql = InsertSQL; }
            else { UpdateSQL = new SqlBuilder(BODB); PreUpdateSQL(); sql = UpdateSQL; }
            return Run(sql, () => AfterSaveAction(), insert);
        }

        /// <summary>Deletes CurMO through the delete statement, in one transaction with AfterDelete.</summary>
        public virtual bool Delete()
        {
            StateMessage = new StateResult();
            if (!BeforeDeleteAction()) return Fail("");
            DeleteSQL = new SqlBuilder(BODB);
            PreDeleteSQL();
            return Run(DeleteSQL, null);
        }

        private bool Run(SqlBuilder sql, Func<bool> after, bool insert = false)
        {
            SetSqlParamWithMO(sql, CurMO);
            TDatabase db = BODB;
            db.BeginTrans();
            try
            {
                if (sql.ToString().Trim().Length > 0) db.ExecSQL(sql);
                // A new bill the object gave its workflow (CurMO.WFID) starts it as a bill card's
                // save does; the object's WFAfterActionEvent records it in its row.
                if (insert && !string.IsNullOrEmpty(CurMO.WFID)) Workflow().WFStart(CurMO.WFID, tSession.UserId);
                bool done = true;
                if (after == null) AfterDelete(db, ref done);
                if (!done) { db.RollbackTrans(); return Fail(""); }
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                return Fail(ex.Message);
            }
            if (after != null && !after()) return Fail("");
            return true;
        }

        private bool Fail(string message)
        {
            StateMessage.State = 1;
            if (message.Length > 0 || string.IsNullOrEmpty(StateMessage.Message)) StateMessage.Message = message.Length > 0 ? message : "操作未完成！";
            return false;
        }

        /// <summary>Hooks of the object's own writes (PreInsertSQL/PreUpdateSQL/PreDeleteSQL build
        /// their statements; the checks before and after may stop them).</summary>
        protected virtual void PreInsertSQL() { }
        protected virtual void PreUpdateSQL() { }
        protected virtual void PreDeleteSQL() { }
        protected virtual bool DataLogicValid() { return true; }
        protected virtual bool BeforeSaveAction() { return true; }
        protected virtual bool AfterSaveAction() { return true; }
        protected virtual bool BeforeDeleteAction() { return true; }
        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }

        /// <summary>The current record as a model.</summary>
        public virtual ModelBase GetModel() { return CurMO; }

        public virtual bool CanInsert() { return true; }
        public virtual bool CanEdit(ModelBase MO) { return true; }
        public virtual bool CanDelete(ModelBase MO) { return true; }

        /// <summary>Checks before a submit; a failure leaves its message in WorkFlowResult.</summary>
        protected virtual bool CanSubmit()
        {
            if (CurMO == null) { WorkFlowResult.ErrorMessage = "未找到记录！"; return false; }
            return true;
        }

        /// <summary>Submits CurMO's bill to step sNWPID with awaiters sNAWAITER and opinion sCLYJ.</summary>
        public virtual WorkFlowResult Submit(string sNWPID, string sNAWAITER, string sCLYJ)
        {
            WorkFlowResult = new WorkFlowResult();
            if (!CanSubmit()) return WorkFlowResult;
            TWorkflow wf = Workflow();
            if (CurMO.WFINST != 0) wf.WFInfo(CurMO.WFID, CurMO.WFINST, tSession.UserId);
            WorkFlowResult.Success = wf.Submit(sNWPID, sNAWAITER, sCLYJ);
            if (!WorkFlowResult.Success) WorkFlowResult.ErrorMessage = wf.ErrorMessage;
            WorkFlowResult.WFID = CurMO.WFID;
            WorkFlowResult.WFINST = CurMO.WFINST;
            WorkFlowResult.WPID = CurMO.WPID;
            WorkFlowResult.WPNAME = CurMO.WPNAME;
            WorkFlowResult.WFAWAITER = CurMO.WFAWAITER;
            WorkFlowResult.ACTNAME = CurMO.ACTNAME;
            return WorkFlowResult;
        }

        /// <summary>Sends CurMO's bill back to step sNWPID with awaiters sNAWAITER and opinion sCLYJ.</summary>
        public virtual WorkFlowResult Return(string sNWPID, string sNAWAITER, string sCLYJ)
        {
            return Act(wf => wf.Return(sNWPID, sNAWAITER, sCLYJ));
        }

        /// <summary>Dispatches CurMO's step to the awaiters sNAWAITER (at step sNWPID, else the same step).</summary>
        public virtual WorkFlowResult Dispatch(string sNWPID, string sNAWAITER, string sCLYJ)
        {
            return Act(wf => wf.Dispatch(sNWPID, sNAWAITER, sCLYJ));
        }

        /// <summary>Delivers CurMO's step to the awaiters sNAWAITER, who handle it at the same step.</summary>
        public virtual WorkFlowResult Deliver(string sNWPID, string sNAWAITER, string sCLYJ)
        {
            return Act(wf => wf.Deliver(sNWPID, sNAWAITER, sCLYJ));
        }

        /// <summary>Takes CurMO's bill back from the step it was submitted to.</summary>
        public virtual WorkFlowResult Pullback(string sCLYJ)
        {
            return Act(wf => wf.Pullback(sCLYJ));
        }

        private WorkFlowResult Act(Func<TWorkflow, bool> action)
        {
            WorkFlowResult = new WorkFlowResult();
            if (CurMO == null) { WorkFlowResult.ErrorMessage = "未找到记录！"; return WorkFlowResult; }
            TWorkflow wf = Workflow();
            if (!wf.WFInfo(CurMO.WFID, CurMO.WFINST, tSession.UserId)) { WorkFlowResult.ErrorMessage = wf.ErrorMessage; return WorkFlowResult; }
            WorkFlowResult.Success = action(wf);
            if (!WorkFlowResult.Success) WorkFlowResult.ErrorMessage = wf.ErrorMessage;
            WorkFlowResult.WFID = CurMO.WFID;
            WorkFlowResult.WFINST = CurMO.WFINST;
            WorkFlowResult.WPID = CurMO.WPID;
            WorkFlowResult.WPNAME = CurMO.WPNAME;
            WorkFlowResult.WFAWAITER = CurMO.WFAWAITER;
            WorkFlowResult.ACTNAME = CurMO.ACTNAME;
            return WorkFlowResult;
        }

        /// <summary>The workflow of this object's module, with its action events wired.</summary>
        protected TWorkflow Workflow()
        {
            if (_curWorkFlow == null)
            {
                _curWorkFlow = new TWorkflow(CMISproSessionManager.GetCurrentSession(), null) { UMID = UMID };
                _curWorkFlow.OnBeforeAction += (TWorkflow s, TWFAction a, ref bool can) => WFBeforeActionEvent(s, a, ref can);
                // A business object names a submit Agree and a send-back Reject.
                _curWorkFlow.OnAfterAction += (s, a, done) => WFAfterActionEvent(s, s.NamedFor(a, TWFAction.Agree, TWFAction.Reject), done);
                _curWorkFlow.OnGetParam += (TWorkflow s, string n, ref string v, ref bool ok) => WFOnGetParamEvent(s, n, ref v, ref ok);
            }
            return _curWorkFlow;
        }

        protected virtual void WFOnGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess) { }

        protected virtual void WFBeforeActionEvent(TWorkflow Sender, TWFAction Action, ref bool CanAction) { }

        /// <summary>After a workflow action: subclasses write the new state into their table.</summary>
        protected virtual void WFAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone) { }
    }
}

namespace BraraRia.N_MODEL.Business
{
    /// <summary>The signed-in user's session as the business layer names it.</summary>
    public class CMisproSessionEntity : BraraRia.N_MISPRO.CMISproSession
    {
    }
}
