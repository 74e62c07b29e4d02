/*
 * Query page for quote workflows that uses DailyQuoteQuery. On the first request, InitControl
 * fills the applicant, workflow and quote category lists, and InitPage runs after it.
 * QueryLogicValid blocks every query until a workflow is chosen; the query itself is left to the
 * base class.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    public class CX_RBJLCCZQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        private DailyQuoteQuery queryentity = new DailyQuoteQuery();
        protected Table QueryTalbe;
        protected gtLabel lblSW;
        protected gtComboBox cbxWFID;
        protected gtLabel GtLabel11;
        protected gtComboBox cbxSQR;
        protected gtLabel GtLabel13;
        protected gtCheckedDropDownList cbxBJFLID;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox datBJRQS;
        protected gtLabel GtLabel2;
        protected gtDateTimeTextBox datBJRQZ;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860070;
            UMName = "日报价流程处置查询";
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            if (!Page.IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // An empty workflow shows a message and cancels the query; otherwise the base class
            // checks still apply.
            if (this.cbxWFID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择工作流！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            StaffDirectory.SetComboBox_GH(cbxSQR, "", true, true);

            // Cleared first so the list is rebuilt rather than appended to.
            this.cbxWFID.Items.Clear();
            TWorkflow workflow = new TWorkflow(tSession, Cache);
            ArrayList sqlist = new ArrayList();//流程引擎定义
            ArrayList wfMCarray = new ArrayList();
            // Fills two parallel lists for the XLXSBJ_BJD workflows: sqlist supplies each item's
            // value and wfMCarray its text at the same index, so wfMCarray needs at least as many
            // entries as sqlist.
            workflow.GetWFListALL("XLXSBJ_BJD", ref sqlist, ref wfMCarray);
            for (int i = 0; i < sqlist.Count; i++)
            {
                this.cbxWFID.Items.Add(new ListItem(wfMCarray[i].ToString().Trim(), sqlist[i].ToString().Trim()));
            }

            //销售产品分类
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder commandSQL = new SqlBuilder(DBERP);
            DataSet queryDS = new DataSet();
            commandSQL.Clear();
            // Categories whose TYBZ is Y get (停用) appended to their name, and a null TYBZ counts
            // as not Y. Rows are ordered by XSXH, then BJFLID; column 0 is read as the ID and
            // column 1 as the display text.
            commandSQL.Add(@"select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 = 1  ");
            commandSQL.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            queryDS = DBERP.OpenDataSet(commandSQL);
            cbxBJFLID.ClearItems();
            if (queryDS.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < queryDS.Tables[0].Rows.Count; j++)
                {
                    string ID = queryDS.Tables[0].Rows[j][0].ToString().Trim();
                    string Name = queryDS.Tables[0].Rows[j][1].ToString().Trim();
                    cbxBJFLID.Items.Add(new System.Web.UI.WebControls.ListItem(Name, ID));
                }
            }
        }
    }
}
