/*
 * Sets up a query page over ModelPointEntity. Page_Load registers the unit id, master, query table
 * and entity with SingleQueryBase, fills the sort list on first load only, and then calls
 * InitPage. The sort list has two entries with values "0" and "1". QueryLogicValid adds nothing to
 * the base check.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Runtime;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class DXKCBQuery : SingleQueryBase
    {
        #region  窗体控件定义
        protected System.Web.UI.WebControls.Table QueryTable;
        protected gtLabel GtLabel8;
        protected gtTextBox ModelIdTextBox;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected gtCheckBox ShowPointsCheckBox;
        protected gtLabel GtLabel4;
        protected gtComboBox SortOrderComboBox;
        #endregion

        #region  窗体参数定义
        private ModelPointEntity qryEntity = new ModelPointEntity();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)(Page.Master); }
        }
        #endregion

        #region  窗体初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860038;
            UMName = "报价单型号加点对照表";
            CurMaster = this.Master;
            CurQueryTable = this.QueryTable;
            CurQueryEntity = this.qryEntity;

            // Items are added only on the first request. Here this step runs before InitPage, the
            // reverse of the card dialogs.
            if (!Page.IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        //初始化控件
        private void InitControl()
        {SortOrderComboBox.ClearItems();SortOrderComboBox.Items.Add(new System.Web.UI.WebControls.ListItem("线缆型号正序↑", "0"));SortOrderComboBox.Items.Add(new System.Web.UI.WebControls.ListItem("线缆型号倒序↓", "1"));}
        #endregion

        #region  查询事件
        /// <summary>
        /// Returns exactly what the base validation returns. Checks specific to this page would go
        /// before that call.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            return base.QueryLogicValid();
        }
        #endregion
    }
}
