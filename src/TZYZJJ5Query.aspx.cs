/*
 * Runs a single-record query page: every load registers the master page, query table and query
 * entity with the base class, fills the dropdowns only on the first request, then calls InitPage.
 * Before a query runs, QueryLogicValid requires a price table and non-negative range bounds, then
 * defers to the base checks. InitControl reads price tables, models and voltage grades from the
 * DBERP database.
 */
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按型号电压主芯截面范围总芯数范围调表价 查询
    /// </summary>
	public partial class TZYZJJ5Query : BraraRia.N_MODEL.Page.SingleQueryBase
	{
        /// <summary>
        /// A new entity per page instance, handed to the base class as CurQueryEntity on every
        /// load.
        /// </summary>
        private CableVoltageSectionEntity queryentity = new CableVoltageSectionEntity();

        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860058;
            UMName = "按型号电压主芯截面范围总芯数范围调表价";

            // Set on every request, postbacks included, and before InitPage runs.
            base.CurMaster = Master;
            base.CurQueryTable = QueryTalbe;
            base.CurQueryEntity = queryentity;

            // Lists are built only on the first request, so postbacks do not clear and refill
            // PriceTableSelect.
            if (!IsPostBack)
            {
                this.InitControl();
            }
            this.InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // Checks stop at the first failure, so only one message is shown.
            if (PriceTableSelect.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            // Only negatives are rejected; zero passes.
            if (MainSectionStartMinBox.Value < 0 || MainSectionStartMaxBox.Value < 0 || MainSectionEndMinBox.Value < 0 || MainSectionEndMaxBox.Value < 0)
            {
                ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }
            if (CoreCountStartMinBox.Value < 0 || CoreCountStartMaxBox.Value < 0 || CoreCountEndMinBox.Value < 0 || CoreCountEndMaxBox.Value < 0)
            {
                ShowMessage("总芯数查询不允许小于0！");
                return false;
            }

            // Base validation runs only after this page's checks pass.
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            BraraRia.N_MISPRO.Data.TDatabase tmpDB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder tmpSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tmpDB);
            tmpSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='5' order by XLXSJGB_JGBID");
            System.Data.DataSet tmpDataSet = tmpDB.OpenDataSet(tmpSQL);
            PriceTableSelect.ClearItems();
            // Each row becomes an item whose value is the table ID and whose text is ID|start至end,
            // with |name added when a name exists.
            for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
            {
                string tmpValue = tmpDataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string tmpStartTime = tmpDataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string tmpEndTime = tmpDataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string tmpName = tmpDataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();


                // An empty date shows as "--"; others go through ConvertDate.
                if (tmpStartTime.Equals("")) tmpStartTime = "--";
                else tmpStartTime = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertDate(tmpStartTime);
                if (tmpEndTime.Equals("")) tmpEndTime = "--";
                else tmpEndTime = BraraRia.N_MISPRO.Utility.CMISproConvert.ConvertDate(tmpEndTime);

                // For example, ID P1 with no dates and no name gives "P1|--至--".
                if (tmpName.Equals(""))
                    PriceTableSelect.Items.Add(new System.Web.UI.WebControls.ListItem(tmpValue + "|" + tmpStartTime + "至" + tmpEndTime, tmpValue));
                else
                    PriceTableSelect.Items.Add(new System.Web.UI.WebControls.ListItem(tmpValue + "|" + tmpStartTime + "至" + tmpEndTime + "|" + tmpName, tmpValue));
            }
            // Null flags count as 'N', so only rows flagged 'Y' are dropped; the ID serves as both
            // value and text.
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", ModelSelect, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);
            // Ordered by XLDYDJB_XH rather than by ID.
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", VoltageGradeSelect, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }
    }
}
