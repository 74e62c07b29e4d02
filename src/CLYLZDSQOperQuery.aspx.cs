/*
 * Query page for material usage requests, built on SingleQueryBase. Page_Load registers the module
 * id, name, master, query table and query entity with the base. On the first load only, it fills
 * the voltage level list. It then calls InitPage. QueryLogicValid rejects negative section bounds
 * before the base validation runs.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Web.UI.WebControls;

    public class CLYLZDSQOperQuery : SingleQueryBase
    {
        /// <summary>
        /// Handed to the base as CurQueryEntity in Page_Load.
        /// </summary>
        private MaterialRequestQueryModel queryentity = new MaterialRequestQueryModel();
        protected BraraRia.N_CONTROL.gtCheckBox UnmadeMakerCheckBox;
        protected BraraRia.N_CONTROL.gtCheckBox CoreIdFuzzyCheckBox;
        protected BraraRia.N_CONTROL.gtComboBox VoltageLevelComboBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtLabel CoreIdLabel;
        protected BraraRia.N_CONTROL.gtTextBox CoreIdTextBox;
        protected BraraRia.N_CONTROL.gtNumTextBox MinSectionTextBox;
        protected BraraRia.N_CONTROL.gtNumTextBox MaxSectionTextBox;
        protected TableCell TableCell3;
        /// <summary>
        /// Hides the inherited member of the same name; Page_Load passes this table to the base as
        /// CurQueryTable.
        /// </summary>
        protected new Table QueryTalbe;
        /// <summary>
        /// Either bound below zero stops the query with a message, e.g. Min -1 and Max 10 is
        /// rejected while 0 passes; otherwise the base checks decide.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if ((this.MinSectionTextBox.Value < 0.0) || (this.MaxSectionTextBox.Value < 0.0))
            {
                base.ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            // Single quotes are doubled so the value stays inside the quoted literal of the SQL
            // below.
            string rTrimString = base.PageParam.GetRTrimString("BJDID").Replace("'", "''");
            // Lists voltage level ids as both value and text, skipping those flagged stopped (null
            // counts as 'N') and keeping only levels used in this quote's detail rows, ordered by
            // XLDYDJB_XH.
            TComboBox.SetComboBox("DBERP", this.VoltageLevelComboBox, System.String.Format("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name \r\n                                                               from XLDYDJB \r\n                                                               where isnull(XLDYDJB_TYBZ,'N')<>'Y' \r\n\t                                                              and exists(select 1 from XLXSBJDMX where XLXSBJDMX_DYDJID=XLDYDJB_DYDJID and XLXSBJDMX_BJDID='{0}' )\r\n                                                               order by XLDYDJB_XH ", rTrimString), true);
        }

        /// <summary>
        /// Cast fails with InvalidCastException if the page runs under a different master type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery) base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 0x60300a0;
            base.UMName = "材料用量制定申请";
            base.CurMaster = this.Master;
            base.CurQueryTable = this.QueryTalbe;
            base.CurQueryEntity = this.queryentity;
            // Only the first load fills the list, so post-backs do not rebuild it.
            if (!base.IsPostBack)
            {
                this.InitControl();
            }
            base.InitPage();
        }
    }
}
