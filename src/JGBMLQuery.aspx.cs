/*
 * Drives a single-query page with two plain data holders alongside. Page_Load hands the query
 * table, query entity, program ID and name to the SingleQueryBase base, fills the selection lists
 * only on the first request, and then calls InitPage on every request. Two postback handlers keep
 * the lists consistent: choosing a product catalog looks up its configured category code and
 * selects it, and choosing a category enables the validity-period list only for "JGB".
 * QueryLogicValid stops a query that has no category before the base checks run. SZXXInfo and
 * FJXXModel are property bags whose backing fields start as empty strings or zero.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC2;
using Newtonsoft.Json;

namespace BraraRia.CableSalesQuote
{
    public class JGBMLQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxFLID;
        protected gtLabel GtLabel2;
        protected gtComboBox CatalogCombo;
        protected gtLabel GtLabel3;
        protected gtComboBox ValidPeriodCombo;
        protected gtLabel GtLabel4;
        protected gtDateTimeTextBox CheckDateBox;
        protected gtLabel GtLabel5;
        protected gtComboBox SortOrderCombo;

        #region 初始化
        /// <summary>
        /// One query entity per page instance; Page_Load passes it to the base class as
        /// CurQueryEntity on every request.
        /// </summary>
        PriceCategoryQuery queryentity = new PriceCategoryQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            //参数
            UMID = 100860018;//UMID必须赋值 不然得不到正确的查询条件
            UMName = "线缆销售报价价格目录";//程序名要设置正确，这会影响报表打印的报表名
            // Uses the typed Master property declared below, so the cast to MasterSingleQuery
            // happens here on each load.
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // The lists are built only on the first request, so postbacks do not rebuild them
            // under the user's current selections. The catalog list is limited to the catalog IDs
            // matched by option BJU016 when that option is non-empty, and lists every catalog
            // otherwise.
            if (!IsPostBack)
            {
                //分类
                cbxFLID.ClearItems();
                // The item values are the codes the handlers work with:
                // cbxFLID_SelectedIndexChanged compares against "JGB", and
                // cbxCPMLID_SelectedIndexChanged selects an item by a code read from
                // XLXSJGBPZ_MXBH.
                cbxFLID.Items.Add(new ListItem("报价价格表", "JGB"));
                cbxFLID.Items.Add(new ListItem("基价价格表", "JGC"));
                cbxFLID.Items.Add(new ListItem("材料行情价格表", "JGD"));
                cbxFLID.Items.Add(new ListItem("表价实时计算价格表", "JGE"));
                cbxFLID.Items.Add(new ListItem("价格表调价表", "JZJ"));
                cbxFLID.Items.Add(new ListItem("报价单调价表", "BJD"));
                cbxFLID.Items.Add(new ListItem("优先取价价格表", "JGF"));

                //排序方式
                SortOrderCombo.ClearItems();
                // The blank first item lets the sort order be left unset; otherwise the condition
                // value is "0" or "1".
                SortOrderCombo.Items.Add(new ListItem("", ""));
                SortOrderCombo.Items.Add(new ListItem("优先按价格表号倒序↑", "0"));
                SortOrderCombo.Items.Add(new ListItem("优先按价格表号正序↓", "1"));

                //产品目录
                if (!base.GetOption("BJU016").Equals("")) TComboBox.SetComboBox("DBERP", CatalogCombo, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", base.GetOption("BJU016")) + " order by XLXSCPML_CPMLID", true);
                else TComboBox.SetComboBox("DBERP", CatalogCombo, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where 1=1 order by XLXSCPML_CPMLID", true);

                //适用产品价
                SetcbxSYCCJ();
            }
            // InitPage runs on first loads and postbacks alike, after UMID, UMName and the Cur*
            // properties have been assigned above.
            InitPage();
        }
        #endregion

        #region 初始化适用产品价
        /// <summary>
        /// Rebuilds the validity-period list from the database. The list always starts with a blank
        /// item, which cbxFLID_SelectedIndexChanged relies on when it clears the selection.
        /// </summary>
        private void SetcbxSYCCJ()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            ValidPeriodCombo.ClearItems();
            ValidPeriodCombo.Items.Add(new ListItem("", ""));
            // Only "JGB" rows whose ID appears in some row's comma-separated XLXSJGB_JGBIDS list
            // are kept. Wrapping both sides in commas matches whole IDs: ID 12 matches ",5,12,"
            // but not ",112,5,". Rows are ordered newest start first. A missing end date counts as
            // 9999-12-31, so open-ended entries come ahead of dated ones with the same start.
            sql.Add(@"select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC  from XLXSJGB a where XLXSJGB_MXBH='JGB' 
                        and exists( select 1 from XLXSJGB b where (',' ||b.XLXSJGB_JGBIDS ||',') like  '%,'||a.XLXSJGB_JGBID||',%') 
                        order by XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc, XLXSJGB_JGBID ");
            DataSet dspz = database.OpenDataSet(sql);
            for (int pi = 0; pi < dspz.Tables[0].Rows.Count; pi++)
            {
                string ibjdid = dspz.Tables[0].Rows[pi]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = dspz.Tables[0].Rows[pi]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = dspz.Tables[0].Rows[pi]["XLXSJGB_YXQZ"].ToString().Trim();
                string bjmc = dspz.Tables[0].Rows[pi]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty start or end date is shown as "--" instead of being passed to
                // ConvertDate.
                if (yxqs.Equals("")) yxqs = "--";
                else yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals("")) yxqz = "--";
                else yxqz = CMISproConvert.ConvertDate(yxqz);
                // The text shown is "ID|start至end|name", for example "A1|--至<converted end>|name"
                // when the start date is empty. The item value is the bare ID only.
                ValidPeriodCombo.Items.Add(new ListItem(ibjdid + "|" + yxqs + "至" + yxqz + "|" + bjmc, ibjdid));
            }
        }
        #endregion

        #region 产品目录改变
        /// <summary>
        /// Selecting a catalog selects the category configured for it in XLXSJGBPZ. If no
        /// configuration row exists, the category is left as it was.
        /// </summary>
        protected void cbxCPMLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add(@"select XLXSJGBPZ_MXBH from XLXSJGBPZ where XLXSJGBPZ_CPMLID=:pCPMLID ");
            // The catalog ID is bound as a parameter and trimmed before the lookup.
            sql.ParamByName("pCPMLID").Value = CatalogCombo.SelectedValue.Trim();
            DataSet dspz = database.OpenDataSet(sql);
            // When several configuration rows exist for a catalog, only the first returned row is
            // used.
            if (dspz.Tables[0].Rows.Count > 0) cbxFLID.SelectedValue = dspz.Tables[0].Rows[0]["XLXSJGBPZ_MXBH"].ToString().Trim();
        }
        #endregion

        #region 分类编号改变
        /// <summary>
        /// Only category "JGB" allows a validity period. For any other category the selection is
        /// reset to the blank item before the list is disabled, so the earlier pick is no longer
        /// selected.
        /// </summary>
        protected void cbxFLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxFLID.SelectedValue.Trim().Equals("JGB"))
            {
                ValidPeriodCombo.Enabled = true;
            }
            else
            {
                ValidPeriodCombo.SelectedValue = "";
                ValidPeriodCombo.Enabled = false;
            }
        }
        #endregion

        #region Master初始化
        /// <summary>
        /// Hides Page.Master with a typed version; the cast throws InvalidCastException if the
        /// page's master is not a MasterSingleQuery.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        #endregion

        #region 查询条件校验
        /// <summary>
        /// A blank category shows a message and returns false at once, so the base validation does
        /// not run. Otherwise the result is whatever the base check returns.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (cbxFLID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("分类--不允许为空！"); return false;
            }
            return base.QueryLogicValid();
        }
        #endregion

    }
    #region 设置信息结构
    /// <summary>
    /// Holds one settings entry with eight string properties and two integer properties. Each
    /// property reads and writes its own private field with no checks.
    /// </summary>
    public class SZXXInfo
    {
        #region 事件实体
        public string Code
        {
            get { return this._BH; }
            set { this._BH = value; }
        }
        public string Name
        {
            get { return this._MC; }
            set { this._MC = value; }
        }
        public string DataType
        {
            get { return this._SJLX; }
            set { this._SJLX = value; }
        }
        public string PrintField
        {
            get { return this._DYZD; }
            set { this._DYZD = value; }
        }
        public string Title
        {
            get { return this._BT; }
            set { this._BT = value; }
        }
        public string InputMode
        {
            get { return this._SRFS; }
            set { this._SRFS = value; }
        }
        public int WIDTH
        {
            get { return this._WIDTH; }
            set { this._WIDTH = value; }
        }
        public int ROWS
        {
            get { return this._ROWS; }
            set { this._ROWS = value; }
        }
        public string Unit
        {
            get { return this._JLDW; }
            set { this._JLDW = value; }
        }
        public string Category
        {
            get { return this._MJLB; }
            set { this._MJLB = value; }
        }
        /// <summary>
        /// Strings default to empty and numbers to zero, so an unset property never reads as null.
        /// </summary>
        private string _BH = string.Empty;
        private string _MC = string.Empty;
        private string _SJLX = string.Empty;
        private string _DYZD = string.Empty;
        private string _BT = string.Empty;
        private string _SRFS = string.Empty;
        private int _WIDTH = 0;
        private int _ROWS = 0;
        private string _JLDW = string.Empty;
        private string _MJLB = string.Empty;
        #endregion
    }
    #endregion

    #region 附加信息 MODEL
    /// <summary>
    /// Holds BJDID plus numbered extension slots on a ModelBase: ten text, five number, five date
    /// and five memo values. The date slots are plain strings, so no date format is enforced here.
    /// </summary>
    public class FJXXModel : ModelBase
    {
        #region 报价单模型
        public string BJDID
        {
            get { return this._BJDID; }
            set { this._BJDID = value; }
        }

        public string ExtraText01
        {
            get { return this._KZZF01; }
            set { this._KZZF01 = value; }
        }
        public string ExtraText02
        {
            get { return this._KZZF02; }
            set { this._KZZF02 = value; }
        }
        public string ExtraText03
        {
            get { return this._KZZF03; }
            set { this._KZZF03 = value; }
        }
        public string ExtraText04
        {
            get { return this._KZZF04; }
            set { this._KZZF04 = value; }
        }
        public string ExtraText05
        {
            get { return this._KZZF05; }
            set { this._KZZF05 = value; }
        }
        public string ExtraText06
        {
            get { return this._KZZF06; }
            set { this._KZZF06 = value; }
        }
        public string ExtraText07
        {
            get { return this._KZZF07; }
            set { this._KZZF07 = value; }
        }
        public string ExtraText08
        {
            get { return this._KZZF08; }
            set { this._KZZF08 = value; }
        }
        public string ExtraText09
        {
            get { return this._KZZF09; }
            set { this._KZZF09 = value; }
        }
        public string ExtraText10
        {
            get { return this._KZZF10; }
            set { this._KZZF10 = value; }
        }
        public double ExtraNumber01
        {
            get { return this._KZSZ01; }
            set { this._KZSZ01 = value; }
        }
        public double ExtraNumber02
        {
            get { return this._KZSZ02; }
            set { this._KZSZ02 = value; }
        }
        public double ExtraNumber03
        {
            get { return this._KZSZ03; }
            set { this._KZSZ03 = value; }
        }
        public double ExtraNumber04
        {
            get { return this._KZSZ04; }
            set { this._KZSZ04 = value; }
        }
        public double ExtraNumber05
        {
            get { return this._KZSZ05; }
            set { this._KZSZ05 = value; }
        }
        public string ExtraDate01
        {
            get { return this._KZRQ01; }
            set { this._KZRQ01 = value; }
        }
        public string ExtraDate02
        {
            get { return this._KZRQ02; }
            set { this._KZRQ02 = value; }
        }
        public string ExtraDate03
        {
            get { return this._KZRQ03; }
            set { this._KZRQ03 = value; }
        }
        public string ExtraDate04
        {
            get { return this._KZRQ04; }
            set { this._KZRQ04 = value; }
        }
        public string ExtraDate05
        {
            get { return this._KZRQ05; }
            set { this._KZRQ05 = value; }
        }
        public string ExtraMemo01
        {
            get { return this._KZWB01; }
            set { this._KZWB01 = value; }
        }
        public string ExtraMemo02
        {
            get { return this._KZWB02; }
            set { this._KZWB02 = value; }
        }
        public string ExtraMemo03
        {
            get { return this._KZWB03; }
            set { this._KZWB03 = value; }
        }
        public string ExtraMemo04
        {
            get { return this._KZWB04; }
            set { this._KZWB04 = value; }
        }
        public string ExtraMemo05
        {
            get { return this._KZWB05; }
            set { this._KZWB05 = value; }
        }
        /// <summary>
        /// Every slot starts empty or zero, so a new instance carries no null strings until a
        /// caller assigns one.
        /// </summary>
        private string _BJDID = string.Empty;
        private string _KZZF01 = string.Empty;
        private string _KZZF02 = string.Empty;
        private string _KZZF03 = string.Empty;
        private string _KZZF04 = string.Empty;
        private string _KZZF05 = string.Empty;
        private string _KZZF06 = string.Empty;
        private string _KZZF07 = string.Empty;
        private string _KZZF08 = string.Empty;
        private string _KZZF09 = string.Empty;
        private string _KZZF10 = string.Empty;
        private double _KZSZ01 = 0;
        private double _KZSZ02 = 0;
        private double _KZSZ03 = 0;
        private double _KZSZ04 = 0;
        private double _KZSZ05 = 0;
        private string _KZRQ01 = string.Empty;
        private string _KZRQ02 = string.Empty;
        private string _KZRQ03 = string.Empty;
        private string _KZRQ04 = string.Empty;
        private string _KZRQ05 = string.Empty;
        private string _KZWB01 = string.Empty;
        private string _KZWB02 = string.Empty;
        private string _KZWB03 = string.Empty;
        private string _KZWB04 = string.Empty;
        private string _KZWB05 = string.Empty;
        #endregion
    }
    #endregion
}
