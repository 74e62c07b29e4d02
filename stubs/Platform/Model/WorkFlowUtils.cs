// Stand-in for the platform's workflow list helpers of the page dialogs: they fill a list control
// or item list with the steps of a workflow (id = step id, text = step name), read from the WFPROC
// table of db/workflow.sql through Utils.Steps, or with the scopes of a workflow list's query.
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;

namespace BraraRia.N_MODEL.Dialog
{
    public static class WorkFlowUtils
    {
        /// <summary>Fills items with the steps of workflow sWFVID; bAddEmpty puts an empty item first.</summary>
        public static void SetListItemCollection_WFYWSW(string sWFVID, ListItemCollection items, bool bAddEmpty = true)
        {
            items.Clear();
            if (bAddEmpty) items.Add(new ListItem("", ""));
            foreach (DataRow r in Utils.Steps(sWFVID).Rows)
                items.Add(new ListItem(r["WFPNAME"].ToString().Trim(), r["WFPWPID"].ToString().Trim()));
        }

        /// <summary>The steps of workflow sWFVID as the choices of a multi-choice list.</summary>
        public static void SetCheckedDropDownList_WFPROC(string sWFVID, ListControl list)
        {
            SetListItemCollection_WFYWSW(sWFVID, list.Items, false);
        }

        /// <summary>The scopes of a workflow list's query (its SW condition): waiting for the user
        /// ("W"), handled by the user ("H"), all ("A").</summary>
        public static void SetCombox_WFSW(double umid, CMISproSession session, ListControl combo)
        {
            combo.Items.Clear();
            combo.Items.Add(new ListItem("待我处理", "W"));
            combo.Items.Add(new ListItem("我已处理", "H"));
            combo.Items.Add(new ListItem("全部", "A"));
        }
    }
}

namespace WFCS.Data
{
    /// <summary>Module numbers of the workflow message definitions.</summary>
    public static class ModuleCode
    {
        /// <summary>The quotation bill's messages (线缆销售报价单).</summary>
        public const int XLBJD_MsgDef = 100860000;
    }
}
