// Stand-in for the platform's workflow value types: the actions, the action parameter, the
// rights of the current user on a bill, step lists, and the results the Ajax services return.
using System;
using System.Collections.Generic;
using System.Data;

namespace BraraRia.N_MISPRO
{
    /// <summary>A workflow action. Submit, waApprove (the submit that ends the workflow) and Back are
    /// the engine's; a handler hears them under its own names (TWorkflow.NamedFor: Send, Agree, Reject).
    /// TWorkflow.GetWFActionName gives the name written to a bill's *_ACTNAME column.</summary>
    public enum TWFAction
    {
        Start,
        Submit, Send,
        Agree, waApprove,
        Back, Reject,
        Pullback,
        Dispatch, Deliver,
        M_Delete
    }
}

namespace BraraRia.N_WORKFLOW
{
    using BraraRia.N_MISPRO;

    /// <summary>What a submit or a send-back moves the bill to.</summary>
    public struct TWFActionParam
    {
        public string sOpinion;
        public string sNextWFID;
        public string sNextWPID;
        public string sNextAwaiter;
        public string sNextNotifier;
        public string sWFState;
        public string sWPState;
        /// <summary>The action the move is recorded as (default: submit, or send back for WFReturn).</summary>
        public TWFAction? WFAction;
    }

    /// <summary>A right of the current user on the bill's current step.</summary>
    public enum TWFRight { EDIT, E_Edit, wfrSave, wr_AcceptWork, SUBMIT, BACK }

    /// <summary>The rights TWorkflow.WFInfo works out for its user.</summary>
    public class TWFRights
    {
        private readonly HashSet<TWFRight> _rights = new HashSet<TWFRight>();
        public void Clear() { _rights.Clear(); }
        public void Grant(TWFRight right) { _rights.Add(right); }
        public bool HasRight(TWFRight right) { return _rights.Contains(right); }
    }

    /// <summary>A list of steps (WPID and name), as WFGetPrevWFP returns them.</summary>
    public class TWFPList
    {
        private readonly List<KeyValuePair<string, string>> _items = new List<KeyValuePair<string, string>>();
        public int WFPCount { get { return _items.Count; } }
        public string WPIDs(int index) { return _items[index].Key; }
        public string WPNames(int index) { return _items[index].Value; }
        public void Add(string wpid, string name) { _items.Add(new KeyValuePair<string, string>(wpid, name)); }
        public void Clear() { _items.Clear(); }
    }

    /// <summary>The answer of a workflow action through a service.</summary>
    public class WorkFlowResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public string WFID { get; set; } = "";
        public double WFINST { get; set; }
        public string WPID { get; set; } = "";
        public string WPNAME { get; set; } = "";
        public string WFAWAITER { get; set; } = "";
        public string ACTNAME { get; set; } = "";
    }

    /// <summary>What the current user may do with one listed bill.</summary>
    public class WorkFlowRights
    {
        public bool CanEdit { get; set; }
        public bool CanDelete { get; set; }
        public bool CanSubmit { get; set; }
        public bool CanTrace { get; set; }
        public bool CanReturn { get; set; }

        public WorkFlowRights() { }

        /// <summary>Rights of the signed-in user on the bill's workflow instance: a bill with no
        /// instance yet may be submitted by anyone; otherwise only its awaiters may submit or send
        /// it back, and anyone may trace it.</summary>
        public WorkFlowRights(string WFID, double WFINST)
        {
            if (string.IsNullOrEmpty(WFID) || WFINST == 0)
            {
                CanSubmit = true;
                return;
            }
            CanTrace = true;
            var wf = new TWorkflow(CMISproSessionManager.GetCurrentSession(), null);
            if (!wf.WFInfo(WFID, WFINST, wf.CurUserID)) return;
            bool awaiting = wf.IsAwaiter(wf.CurUserID);
            CanSubmit = awaiting && !wf.IsFinished;
            CanReturn = CanSubmit && wf.WPID != wf.WFGetStartWPID(WFID);
        }
    }
}

namespace BraraRia.N_MODEL.ModelBase
{
    /// <summary>State and message a business object leaves after a check (0 = fine).</summary>
    public class StateResult
    {
        public int State { get; set; }
        public string Message { get; set; } = "";
    }
}
