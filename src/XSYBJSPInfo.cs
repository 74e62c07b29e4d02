/*
 * Wraps an XSYBJSPModel together with a workflow rights object and a StateResult for extra
 * validation messages. The copying constructor passes the model to the base CopyModelProperty,
 * then builds rights from the model's WFID and WFINST and applies the caller's edit and delete
 * flags.
 */
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;

using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销量销售报价单审批Info
    /// </summary>
    public class XSYBJSPInfo : XSYBJSPModel
    {

        /// <summary>
        /// 工作流权限
        /// </summary>
        public WorkFlowRights WFRights
        {
            get { return _WFRights; }
            set { _WFRights = value; }
        }
        private WorkFlowRights _WFRights = new WorkFlowRights();

        /// <summary>
        /// 附加效验信息
        /// </summary>
        public StateResult StateMessage
        {
            get { return _StateResult; }
            set { _StateResult = value; }
        }
        private StateResult _StateResult = new StateResult();


        /// <summary>
        /// 构造函数
        /// </summary>
        public XSYBJSPInfo()
            : base()
        {
        }

        /// <summary>
        /// 根据Model来构造Info
        /// </summary>
        /// <param name="CanEdit">编辑权限</param>
        /// <param name="CanDelete">删除权限</param>
        public XSYBJSPInfo(XSYBJSPModel MO, bool CanEdit, bool CanDelete)
            : base()
        {
            CopyModelProperty((ModelBase)MO);

            // The new rights object replaces the field's default instance, and CanEdit and
            // CanDelete are set afterwards so they land on this new one.
            WFRights = new WorkFlowRights(MO.WFID, MO.WFINST);
            WFRights.CanEdit = CanEdit;
            WFRights.CanDelete = CanDelete;
        }
    }
}
