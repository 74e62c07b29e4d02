/*
 * Query page for module 100860130, whose conditions are collected through a CableExpansionQuery
 * entity. On every request it hands its module id, name, master page, condition table and query
 * entity to SingleQueryBase, then calls InitPage. The sort-order combo is filled only on the first
 * load, and validation is left entirely to the base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Remoting;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// AdjustmentFactorExpansionQuery 的摘要说明
    /// 功能：
    /// 报价系统：价格等级报价，调价表的扩充表查询器
    /// </summary>
    /// <UMID>100860130</UMID>
    public class AdjustmentFactorExpansionQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected gtLabel GtLabel8;
        protected gtTextBox txtKCQXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chKCQXHJQPP;
        protected gtLabel GtLabel18;
        protected gtTextBox txtKCHXLXHID;
        protected TableCell TableCell1;
        protected gtCheckBox chKCHXHJQPP;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxPXFS;

        /// <summary>
        /// Query entity that holds this page's conditions; it is handed to the base class as
        /// CurQueryEntity on every load.
        /// </summary>
        CableExpansionQuery qryEntity = new CableExpansionQuery();
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // These assignments run on every request, postbacks included, and come before
            // InitPage, which is called after them.
            this.UMID = 100860130;
            this.UMName = "调价因子加点扩充表";
            this.CurMaster = Master;
            this.CurQueryTable = QueryTable;
            this.CurQueryEntity = qryEntity;

            // The sort options are added only on the first load; their values are "0", "1", "3"
            // and "4", and the selected value is what the page reports as the sort choice.
            if (!IsPostBack)
            {
                InitControl();
            }
            //载入页面，保存列表中的SQL语句；
            this.InitPage();
        }

        /// <summary>
        /// 校验查询条件的逻辑有效性。
        /// </summary>
        protected override bool QueryLogicValid()
        {
            // Adds no checks of its own, so a query is valid exactly when the base class says it
            // is.
            return base.QueryLogicValid();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            cbxPXFS.ClearItems();
            cbxPXFS.Items.Add(new ListItem("扩充前线缆型号正序↑", "0"));
            cbxPXFS.Items.Add(new ListItem("扩充前线缆型号倒序↓", "1"));
            cbxPXFS.Items.Add(new ListItem("扩充后线缆型号正序↑", "3"));
            cbxPXFS.Items.Add(new ListItem("扩充后线缆型号倒序↓", "4"));
        }
    }
}
