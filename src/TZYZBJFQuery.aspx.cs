/*
 * A query form whose conditions are a price-table combo, a voltage-grade combo, a text box and
 * four numeric text boxes, run through the SingleQueryBase framework. Page_Load sets the function
 * ID and name and hands the master page, the QueryTalbe table and a TZYZBJF_M entity to the base
 * class. It fills the two combos only on the first request and calls InitPage on every request.
 * QueryLogicValid gates each query: a price table must be chosen and no numeric bound may be
 * negative before the base checks run.
 */
namespace BraraRia.CableSalesQuote
{
    //引用命名空间
    #region

    using BraraRia.N_CONTROL;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO.Data;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data;
    using BraraRia.N_MISPRO.Utility;

    #endregion

    public class TZYZBJFQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel32;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel31;
        protected gtNumTextBox txtBJSLSDY;
        protected gtLabel GtLabel9;
        protected gtNumTextBox txtBJSLSXY;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtBJSLZDY;
        protected gtLabel GtLabel11;
        protected gtNumTextBox txtBJSLZXY;

        #region Properties

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }

        #endregion

        //初始化窗体
        #region

        protected void Page_Load(object sender, EventArgs e)
        {
            //设置页头
            //设置功能UMID与窗体名称
            UMID = 100860089;
            UMName = "按电压芯线结构报价数量区间加价/报价数量";


            //具体页面进行设置


            CurMaster = Master;
            // These framework references are assigned before InitPage so that it can initialize
            // the framework objects with them.
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;


            // Combo items are loaded only on the first request, and postbacks rely on the items
            // already loaded.
            if (!IsPostBack)
            {
                InitControl();
            }
            //在InitPage方法中，将框架对象初始化

            InitPage();
        }

        #endregion


        #region Event Handler

        protected override bool QueryLogicValid()
        {
            // An empty selected value means no price table was picked, so the query is refused
            // before any other check.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            // Each of the four bounds is checked on its own: any one below zero, such as -1,
            // blocks the query, while zero is accepted.
            if (txtBJSLSDY.Value < 0 || txtBJSLSXY.Value < 0 || txtBJSLZDY.Value < 0 || txtBJSLZXY.Value < 0)
            {
                ShowMessage("报价数量查询不允许小于0！");
                return false;
            }

            // The base class validation runs only when both local checks pass, so its result
            // decides the outcome.
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            // Loads the price tables with MXBH 'BJD' and TJYS 'F', ordered by ID, into the
            // price-table combo.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='F' order by XLXSJGB_JGBID");
            System.Data.DataSet ds1 = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();

            // Each row becomes one item whose value is the table ID and whose text joins the ID,
            // the start and end dates, and the name when there is one.
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                string sTJBH = ds1.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sStartTime = ds1.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sEndTime = ds1.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sTJMC = ds1.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                // A blank date is shown as '--' and any other date goes through
                // CMISproConvert.ConvertDate, so a row with no start date shows text like
                // 'ID|--至<converted end>'.
                if (sStartTime.Equals("")) sStartTime = "--";
                else sStartTime = CMISproConvert.ConvertDate(sStartTime);
                if (sEndTime.Equals("")) sEndTime = "--";
                else sEndTime = CMISproConvert.ConvertDate(sEndTime);

                // Without a name, the item text stops after the date range and has no trailing
                // '|'.
                if (sTJMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sTJBH + "|" + sStartTime + "至" + sEndTime, sTJBH));
                }
                else
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sTJBH + "|" + sStartTime + "至" + sEndTime + "|" + sTJMC, sTJBH));
                }

            }
            // Fills the voltage-grade combo with the grades whose TYBZ flag is not 'Y' (a null
            // flag counts as 'N'), ordered by XH, using the ID as both value and text.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

        }

        #endregion

        #region Fields

        /// <summary>
        /// Query entity that is handed to the base class as CurQueryEntity in Page_Load.
        /// </summary>
        private TZYZBJF_M queryentity = new TZYZBJF_M();

        #endregion

       
    }
}
