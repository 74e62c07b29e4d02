/*
 * Extends XLGGInfo with workflow rights and a state message, so one object carries a specification
 * record together with its own edit and delete permissions. The three-argument constructor first
 * copies MO's properties with CopyModelProperty, then builds WorkFlowRights from MO.WFID and
 * MO.WFINST, then sets CanEdit and CanDelete.
 */
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.CableSalesQuote
{
    public class XLCPInfo : XLGGInfo
    {
        /// <summary>
        /// Both fields start as new instances, so WFRights and StateMessage are not null after the
        /// parameterless constructor.
        /// </summary>
        private WorkFlowRights _WFRights = new WorkFlowRights();
        public WorkFlowRights WFRights
        {
            get { return _WFRights; }
            set { _WFRights = value; }
        }
        private StateResult _StateResult = new StateResult();
        public StateResult StateMessage
        {
            get { return _StateResult; }
            set { _StateResult = value; }
        }

        public XLCPInfo() { }
        public XLCPInfo(XLGGInfo MO, bool CanEdit, bool CanDelete)
        {
            this.CopyModelProperty(MO);
            // This replaces the default rights object. CanEdit and CanDelete are set afterwards,
            // so the caller's values override whatever the constructor gives them.
            WFRights = new WorkFlowRights(MO.WFID, MO.WFINST);
            WFRights.CanEdit = CanEdit;
            WFRights.CanDelete = CanDelete;
        }
    }
}
