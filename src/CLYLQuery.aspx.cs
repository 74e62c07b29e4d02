/*
 * Runs the single-query form for cable sales quote material usage. Page_Load gives the base class
 * the module id and name, the master page, the query table and the query entity before calling
 * InitPage. The dropdowns are filled only on the first request. OnPreRender rebuilds the
 * JgczbComboBox list on every request: when DybjdText holds a quote number, only entries tied to
 * that quote are listed; otherwise every entry of type 'A' is. Each item's value has the form
 * "ID|version", and cbxJGCZB_SelectedIndexChanged copies the version part into JgczbVersionText.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_PUBLIC;
using System.Data;


namespace BraraRia.CableSalesQuote
{
    public class CLYLQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected TableRow TableRow1;
        protected gtLabel WorkflowLabel;
        protected gtComboBox WorkflowComboBox;
        protected TableRow TableRow2;
        protected gtLabel Label7;
        protected gtComboBox cbxWFAWAITER;
        protected TableRow TableRow3;
        protected gtLabel FlowStatusLabel;
        protected gtCheckedDropDownList FlowStatusList;
        protected gtLabel GtLabel5;
        protected gtComboBox JgczbComboBox;
        protected gtLabel GtLabel6;
        protected gtTextBox JgczbVersionText;
        protected gtLabel GtLabel7;
        protected gtComboBox ProductCategoryComboBox;
        protected TableRow TableRow6;
        protected gtLabel GtLabel2;
        protected gtComboBox XlxhComboBox;
        protected TableRow TableRow8;
        protected gtLabel GtLabel8;
        protected gtTextBox XlggText;
        protected gtLabel GtLabel1;
        protected gtTextBox txtWLID;
        protected gtLabel GtLabel3;
        protected gtTextBox MaterialNameText;
        protected TableRow TableRow4;
        protected gtLabel GtLabel4;
        protected gtComboBox GcComboBox;
        protected gtLabel GtLabel9;
        protected gtTextBox txtBJDID;
        protected gtLabel GtLabel10;
        protected gtComboBox SortComboBox;
        protected gtLabel GtLabel12;
        protected gtTextBox DybjdText;

        /// <summary>
        /// Query entity handed to the base class as CurQueryEntity in Page_Load.
        /// </summary>
        CLYL_M queryentity = new CLYL_M();

        /// <summary>
        /// Hides base.Master with a typed view; the cast throws InvalidCastException if the page's
        /// master is not a MasterSingleQuery.
        /// </summary>
        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID is also passed to WorkFlowUtils.SetCombox_WFSW in InitControl, which fills the
            // workflow list for this module.
            UMID = 100860014;
            UMName = "线缆销售报价材料用量";

            // These assignments come before InitPage so the base setup has the master, table and
            // entity to work with.
            CurMaster = Master;
            CurQueryTable = QueryTable;
            CurQueryEntity = queryentity;

            InitPage();

            // Postbacks skip this block, so the dropdowns are filled once, on the first request.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Runs late in every request, after postback event handlers, so a quote number changed in
        /// DybjdText during a postback already filters the list in the same response.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (!DybjdText.Text.Trim().Equals(""))
            {
                var tmpDB = TContextDatabases.GetDatabase("DBERP");
                var tmpSQL = new SqlBuilder(tmpDB);
                tmpSQL.Add("select XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
                tmpSQL.Add(" from XLJGCZBML ");
                // The exists clause joins the detail rows to their header by SQDH and to the
                // material list by model, spec, standard and voltage-level ids. It keeps only
                // directory entries whose ID and version occur in material lists for quote
                // :pBJDID.
                tmpSQL.Add(" where 1=1 ");
                tmpSQL.Add(" and exists(select 1 from XLXSBJYLZDMX ");
                tmpSQL.Add(" left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
                tmpSQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSCLQD_XLGGID = XLXSBJYLZDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJYLZDMX_XLBZID and XLXSCLQD_DYDJID = XLXSBJYLZDMX_DYDJID ");
                tmpSQL.Add(" where XLXSCLQD_JGCZBID =XLJGCZBML_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBML_JGCZBBBID and XLXSBJYLZD_BJDID=:pBJDID) ");
                tmpSQL.Add(" order by XLJGCZBML_JGCZBID");
                // The trimmed quote number is bound as a parameter, not concatenated into the SQL
                // text.
                tmpSQL.ParamByName("pBJDID").Value = DybjdText.Text.Trim();
                DataSet tmpDataSet = tmpDB.OpenDataSet(tmpSQL);

                JgczbComboBox.ClearItems();
                // A leading blank item lets the filter be left unset.
                JgczbComboBox.Items.Add(new ListItem("", ""));
                for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
                {
                    string tmpJGCZBBBID = tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    // The item text is "ID|name|version" and the value is "ID|version". For
                    // example, a row with ID A01, name X and version 2 gives the text "A01|X|2"
                    // and the value "A01|2".
                    JgczbComboBox.Items.Add(new ListItem(tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|"+ tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|"+ tmpJGCZBBBID,
                        tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + tmpJGCZBBBID));
                }
            }
            else
            {
                // With no quote number, every distinct entry of type 'A' is listed instead.
                var tmpDB = TContextDatabases.GetDatabase("DBERP");
                var tmpSQL = new SqlBuilder(tmpDB);
                tmpSQL.Add("select distinct XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBMC,XLJGCZBML_JGCZBBBID ");
                tmpSQL.Add(" from XLJGCZBML ");
                tmpSQL.Add(" where XLJGCZBML_CZBLX = 'A'");
                tmpSQL.Add(" order by XLJGCZBML_JGCZBID");
                DataSet tmpDataSet = tmpDB.OpenDataSet(tmpSQL);

                JgczbComboBox.ClearItems();
                JgczbComboBox.Items.Add(new ListItem("", ""));
                for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
                {
                    string tmpJGCZBBBID = tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBBBID"].ToString().Trim();
                    JgczbComboBox.Items.Add(new ListItem(tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBMC"].ToString().Trim() + "|" + tmpJGCZBBBID,
                        tmpDataSet.Tables[0].Rows[i]["XLJGCZBML_JGCZBID"].ToString().Trim() + "|" + tmpJGCZBBBID));
                }
            }
            // The base class's pre-render runs only after the list has been rebuilt.
            base.OnPreRender(e);
        }

        private void InitControl()
        {
            WorkFlowUtils.SetCombox_WFSW(UMID, tSession, WorkflowComboBox);
            
            // 审批人
            StaffDirectory.SetComboBox_GH(cbxWFAWAITER, "", true, true);
            cbxWFAWAITER.ShowValue = false;

            // 流程状态
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJCLYL", FlowStatusList);

            // 排序方式
            SortComboBox.ClearItems();
            // A blank first option leaves the sort order unset.
            SortComboBox.Items.Add(new ListItem("", ""));
            SortComboBox.Items.Add(new ListItem("维护时间倒排", "维护时间倒排"));
            SortComboBox.Items.Add(new ListItem("报价单号+显示序号", "报价单号+显示序号"));

            //型号
            TComboBox.SetComboBox("DBERP",XlxhComboBox,
                "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where XLXHB_XLXHID in (select XLXSCLQD_XLXHID from XLXSCLQD where 1=1) order by ID ",
                true);
            //工程
            TComboBox.SetComboBox("DBERP", GcComboBox,
                "select GC_GCID,case isnull(GC_TYBZ,'N') when 'Y' then rtrim(GC_GCMC)||'(停用)' else GC_GCMC end as Name from GC where 1=1 order by isnull(GC_TYBZ,'N'),GC_GCID ",
                true);

            //产品目录
            TComboBox.SetComboBox("DBERP", ProductCategoryComboBox,
                "SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1=1 order by XLXSCPML_CPMLID ",
                true);


        }
        /// <summary>
        /// Every non-blank value built in OnPreRender contains exactly one '|'. Index 1 is
        /// therefore the version: the value "A01|2" puts "2" into JgczbVersionText. Choosing the
        /// blank item clears the version box.
        /// </summary>
        protected void cbxJGCZB_SelectedIndexChanged(Object Sender, EventArgs e)
        {
            if (!JgczbComboBox.SelectedValue.Trim().Equals(""))
                JgczbVersionText.Text = JgczbComboBox.SelectedValue.Trim().Split('|')[1];
            else
                JgczbVersionText.Text = "";
        }

    }
}
