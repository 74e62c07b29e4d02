/*
 * Builds the search page for the quotation list. On every load it hands the page's master, table
 * and QuotePriceQuery instance to the SingleQueryBase members, and then calls InitPage. On the
 * first request only, it also fills the selector controls. The items come from workflow and staff
 * helpers, from ERP tables, and from fixed item sets whose values the list compares.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_PUBLIC.DGC;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Query form of the quotation list (XLBJDList). Each control carries the name of the
    /// QuotePriceQuery field it sets; the list builds its SQL from those fields.
    /// </summary>
    public class XLBJDQuery : SingleQueryBase
    {
        /// <summary>
        /// Created together with the page object and assigned to CurQueryEntity on every load, so
        /// the base members always receive this same instance.
        /// </summary>
        QuotePriceQuery queryentity = new QuotePriceQuery();

        protected Table QueryTalbe;
        protected gtComboBox cbxSW;
        protected gtComboBox cbxWFAWAITER;
        protected gtCheckedDropDownList cbxSTATE;
        protected gtDateTimeTextBox datBJRQS;
        protected gtDateTimeTextBox datBJRQZ;
        protected gtTextBox txtBJDID;
        protected gtComboBox cbxBJFLID;
        protected gtTextBox txtXHDW;
        protected gtCheckedDropDownList cbxXSBM;
        protected gtComboBox cbxTXY;
        protected gtTextBox txtKH;
        protected gtTextBox txtKHDH;
        protected gtTextBox txtXM;
        protected gtTextBox txtBJBZ;
        protected gtNumTextBox numBJZJES;
        protected gtNumTextBox numBJZJEZ;
        protected gtComboBox cbxFKJG;
        protected gtComboBox cbxZCJHSCQK;
        protected gtComboBox cbxPXFS;

        public MasterSingleQuery Master
        {
            get { return ((MasterSingleQuery)Page.Master); }
        }

        /// <summary>
        /// The Cur* members are assigned before InitPage on every request, postbacks included. The
        /// lists are filled only on the first request and are never refilled here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "查询";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        private void InitControl()
        {
            // The state list is filled from the workflow process named XLXSBJ_BJD. The other two
            // lists come from the module's workflow steps and from the staff helper.
            WorkFlowUtils.SetCombox_WFSW(UMID, tSession, cbxSW);
            StaffDirectory.SetComboBox_GH(cbxWFAWAITER, "", true, true);
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxSTATE);
            // Categories whose TYBZ is 'Y' still appear, with (停用) appended to their name. They
            // are ordered by XSXH and then by id.
            TComboBox.SetComboBox("DBERP", cbxBJFLID, "select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID", true);

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 order by XSY_ZJM");
            System.Data.DataSet ds = db.OpenDataSet(sql);
            cbxTXY.ClearItems();
            cbxTXY.Items.Add(new ListItem("", ""));
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                // An empty ZJM is derived from the name with ConvertZJM. Each item shows
                // "ZJM|name", and its value is the name alone.
                string sTXY = ds.Tables[0].Rows[j][0].ToString().Trim();
                string sZJM = ds.Tables[0].Rows[j][1].ToString().Trim();
                if (sZJM.Equals("")) sZJM = CMISproConvert.ConvertZJM(sTXY).Trim();
                cbxTXY.Items.Add(new ListItem(sZJM + "|" + sTXY, sTXY));
            }

            // As in the list: with option HJU006 set, only those departments.
            sql.Clear();
            // The always-true 1=1 lets the optional HJU006 condition start with " and ".
            sql.Add(" SELECT BM_BMID,BM_MC FROM BM where 1=1 ");
            if (!string.IsNullOrEmpty(GetOption("HJU006").Trim()))
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("BM_BMID", GetOption("HJU006").Trim()));
            sql.Add(" order by BM_BMID ");
            ds = db.OpenDataSet(sql);
            // This list gets no blank item, unlike the single-choice lists above and below it.
            cbxXSBM.ClearItems();
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                cbxXSBM.Items.Add(new ListItem(ds.Tables[0].Rows[j]["BM_MC"].ToString().Trim(), ds.Tables[0].Rows[j]["BM_BMID"].ToString().Trim()));

            // Feedback results as the list shows them (XLXSBJD_ZBZT).
            cbxFKJG.ClearItems();
            // A blank first item leaves the feedback result unfiltered.
            cbxFKJG.Items.Add(new ListItem("", ""));
            cbxFKJG.Items.Add(new ListItem("全部中标", "Y"));
            cbxFKJG.Items.Add(new ListItem("部分中标", "P"));
            cbxFKJG.Items.Add(new ListItem("未中标", "N"));
            cbxFKJG.Items.Add(new ListItem("废标", "F"));
            cbxFKJG.Items.Add(new ListItem("弃标", "Q"));

            cbxZCJHSCQK.ClearItems();
            cbxZCJHSCQK.Items.Add(new ListItem("", ""));
            cbxZCJHSCQK.Items.Add(new ListItem("已生成", "已生成"));
            cbxZCJHSCQK.Items.Add(new ListItem("未生成", "未生成"));

            // Each sort value equals its text, the value the list compares.
            cbxPXFS.ClearItems();
            // The sort list gets no blank item.
            cbxPXFS.Items.Add(new ListItem("报价单号倒序↓", "报价单号倒序↓"));
            cbxPXFS.Items.Add(new ListItem("报价单号正序↑", "报价单号正序↑"));
            cbxPXFS.Items.Add(new ListItem("报价日期倒序↓", "报价日期倒序↓"));
            cbxPXFS.Items.Add(new ListItem("报价日期正序↑", "报价日期正序↑"));
        }
    }
}
