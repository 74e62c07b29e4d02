/*
 * Sets up the filter form for a single-record query page. On every request, postbacks included,
 * Page_Load registers the master page, the query table and the PriceCheckQuery entity with the
 * SingleQueryBase members and then calls InitPage. On the first request only, InitControls fills
 * the filter drop-downs. The employee, region and counterparty lists are loaded from DBERP through
 * TComboBox.SetComboBox, and the status and import-flag lists are built from fixed items.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Source;
using BraraRia.N_MISPRO.Utility;




namespace BraraRia.CableSalesQuote
{
    public class CableDealQuery : SingleQueryBase
    {
        protected Table QueryTable;
        protected gtLabel GtLabel2;
        protected gtTextBox DealNumberBox;
        protected gtLabel GtLabel4;
        protected gtComboBox EmployeeComboBox;
        protected gtLabel GtLabel6;
        protected gtComboBox RegionComboBox;
        protected gtLabel GtLabel7;
        protected gtComboBox CounterpartyComboBox;
        protected gtLabel GtLabel3;
        protected gtDateTimeTextBox DealDateFrom;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox DealDateTo;
        protected gtLabel GtLabel5;
        protected gtComboBox StatusComboBox;
        protected gtLabel GtLabel8;
        protected gtComboBox ImportFlagComboBox;

        /// <summary>
        /// Query entity kept for the page's lifetime and handed to CurQueryEntity in Page_Load.
        /// </summary>
        private PriceCheckQuery qryEntity = new PriceCheckQuery();

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860032;
            UMName = "线缆销售价格表查价单";

            // These three assignments run before InitPage on every request, so the base members
            // already hold the page's objects when InitPage is called.
            this.CurMaster = this.Master;
            this.CurQueryTable = QueryTable;
            CurQueryEntity = this.qryEntity;

            // Drop-down items are built only on the first request, so a postback does not rebuild
            // the lists or reset what the user picked.
            if (!IsPostBack) InitControls();
            this.InitPage();
        }

        private void InitControls()
        {
            //管理员
            string sql = "";
            // The display text joins PYBM, RYMC and GH with '|', and each column is wrapped in
            // isnull so a null column is replaced before concatenation. The value is GH.
            sql += "select RSRYJBXX_GH as ID,rtrim(isNull(RSRYJBXX_PYBM,' ')) || '|' || rtrim(isNULL(RSRYJBXX_RYMC,' '))|| '|' || rtrim(isNUll(RSRYJBXX_GH,' '))as NAME ";
            // Only people whose TYBZ is not 'Y' and whose USER flag is 'Y' are listed, ordered by
            // PYBM and then by RYID.
            sql += "from RSRYJBXX where isnull(RSRYJBXX_TYBZ,'N') <> 'Y' and isnull(RSRYJBXX_USER,'N') = 'Y' order by isnull(RSRYJBXX_PYBM,' '),RSRYJBXX_RYID ";
            TComboBox.SetComboBox("DBERP", EmployeeComboBox, sql, true);
            EmployeeComboBox.ShowValue = false;


            #region 状态
            StatusComboBox.ClearItems();
            StatusComboBox.Items.Add(new ListItem("", ""));
            StatusComboBox.Items.Add(new ListItem("空", "空"));
            StatusComboBox.Items.Add(new ListItem("进行", "I"));
            StatusComboBox.Items.Add(new ListItem("完成", "Z"));
            #endregion

            #region 导入标志
            ImportFlagComboBox.ClearItems();
            // A blank first item leaves the import filter unset; otherwise the filter value is Y
            // or N.
            ImportFlagComboBox.Items.Add(new ListItem("", ""));
            ImportFlagComboBox.Items.Add(new ListItem("已导入", "Y"));
            ImportFlagComboBox.Items.Add(new ListItem("未导入", "N"));
            #endregion

            //省市区域
            sql = "select distinct WXHYGL_SSQY as ID,WXHYGL_SSQY as NAME from WXHYGL where isnull(WXHYGL_TYBZ,'N')='N' ";
            // Distinct SSQY values serve as both ID and text, taken only from rows whose TYBZ is
            // null or 'N'.
            TComboBox.SetComboBox("DBERP", RegionComboBox, sql, true);

            //行业
            sql = "select distinct WXHYGL_WXHYBH as ID,WXHYGL_HYXM as NAME from WXHYGL where isnull(WXHYGL_TYBZ,'N')='N' ";
            // Lists distinct WXHYBH ids with HYXM as the text, using the same TYBZ filter as the
            // region list.
            TComboBox.SetComboBox("DBERP", CounterpartyComboBox, sql, true);
        }

    }
}
