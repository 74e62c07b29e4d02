/*
 * Maps several price-table database tables to entity classes through TableMap and ColumnMap
 * attributes, and provides a query page that compares two price tables. VoltageFactorEntity holds
 * factor values keyed by price table, factor, conductor material, a voltage range and a
 * quote-quantity range, with hand-written SQL in which OLD_ parameters locate the row being
 * updated. On the page, Page_Load hands the controls and query entity to the SingleQueryBase base
 * class on every request. It fills the dropdowns only on the first load, refills both price-table
 * lists whenever the table category changes, and QueryLogicValid rejects a query until five
 * selections are made.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Sys;
using BraraRia.N_MISPRO.Export;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.WorkFlow;
using System.IO.Compression;
namespace BraraRia.CableSalesQuote
{
    #region "<MODEL>"
    /// <summary>
    /// Declares three query fields by column code and Chinese caption; JGBID is added with an extra
    /// false argument that the other two calls omit.
    /// </summary>
    public class MaterialLossByProductUseQuery : TBaseNamedQuery
    {
        public MaterialLossByProductUseQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("DYDJFL", "电压等级分类");
        }
    } 
    #endregion

    #region "<MODEL>"
    // EntitySelSql reads one row matched on all seven key columns and left-joins XLXSTZYZ rows
    // whose MXBH is 'BJD' to bring in JJFS, so JJFS is null when no such factor row exists.
    // UpdateSql finds the row by JGBID plus the OLD_ values of DYSX, DYXX, BJSLSX, BJSLXX and
    // DTCLID, which lets those key columns be changed; YZID appears in neither its set nor its
    // where list. UpdateSql also stores a null YZZ as 0. DeleteSql matches six keys without YZID.
    // InsertSql's condition 1 <> 1 never holds, so it returns no rows.
    [TableMap(DbTableName = "XLXSBJDYZZ2", DB = "DBERP", Umid = 100860021, IsWorkFlow = false, IsAttach = false, UseWhr = true,
    EntitySelSql = @" select XLXSBJDYZZ2_JGBID,XLXSBJDYZZ2_YZID,XLXSTZYZ_JJFS,XLXSBJDYZZ2_DTCLID,XLXSBJDYZZ2_DYSX,XLXSBJDYZZ2_DYXX,XLXSBJDYZZ2_DYJLDW,
    XLXSBJDYZZ2_BJSLSX,XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_YZZ,XLXSBJDYZZ2_WHR,XLXSBJDYZZ2_WHRID,XLXSBJDYZZ2_WHSJ 
 from XLXSBJDYZZ2 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ2_YZID and XLXSTZYZ_MXBH='BJD' 
 where XLXSBJDYZZ2_JGBID =:XLXSBJDYZZ2_JGBID and XLXSBJDYZZ2_YZID =:XLXSBJDYZZ2_YZID and XLXSBJDYZZ2_DYSX=:XLXSBJDYZZ2_DYSX and XLXSBJDYZZ2_DYXX=:XLXSBJDYZZ2_DYXX  and XLXSBJDYZZ2_BJSLSX=:XLXSBJDYZZ2_BJSLSX and XLXSBJDYZZ2_BJSLXX=:XLXSBJDYZZ2_BJSLXX and XLXSBJDYZZ2_DTCLID=:XLXSBJDYZZ2_DTCLID",
    UpdateSql = @" update XLXSBJDYZZ2 
 set XLXSBJDYZZ2_JGBID = :XLXSBJDYZZ2_JGBID, XLXSBJDYZZ2_DTCLID=:XLXSBJDYZZ2_DTCLID, XLXSBJDYZZ2_DYSX=:XLXSBJDYZZ2_DYSX, XLXSBJDYZZ2_DYXX=:XLXSBJDYZZ2_DYXX, XLXSBJDYZZ2_DYJLDW=:XLXSBJDYZZ2_DYJLDW, 
 XLXSBJDYZZ2_BJSLSX=:XLXSBJDYZZ2_BJSLSX, XLXSBJDYZZ2_BJSLXX=:XLXSBJDYZZ2_BJSLXX,  XLXSBJDYZZ2_YZZ = isnull(:XLXSBJDYZZ2_YZZ,0), XLXSBJDYZZ2_WHR= :XLXSBJDYZZ2_WHR, XLXSBJDYZZ2_WHRID = :XLXSBJDYZZ2_WHRID, XLXSBJDYZZ2_WHSJ=:XLXSBJDYZZ2_WHSJ  where XLXSBJDYZZ2_JGBID =:XLXSBJDYZZ2_JGBID and XLXSBJDYZZ2_DYSX=:OLD_XLXSBJDYZZ2_DYSX and XLXSBJDYZZ2_DYXX=:OLD_XLXSBJDYZZ2_DYXX  and XLXSBJDYZZ2_BJSLSX=:OLD_XLXSBJDYZZ2_BJSLSX and XLXSBJDYZZ2_BJSLXX=:OLD_XLXSBJDYZZ2_BJSLXX and XLXSBJDYZZ2_DTCLID=:OLD_XLXSBJDYZZ2_DTCLID",
    DeleteSql = @" delete from XLXSBJDYZZ2 where XLXSBJDYZZ2_JGBID =:XLXSBJDYZZ2_JGBID and XLXSBJDYZZ2_DYSX=:XLXSBJDYZZ2_DYSX and XLXSBJDYZZ2_DYXX=:XLXSBJDYZZ2_DYXX and XLXSBJDYZZ2_BJSLSX=:XLXSBJDYZZ2_BJSLSX and XLXSBJDYZZ2_BJSLXX=:XLXSBJDYZZ2_BJSLXX and XLXSBJDYZZ2_DTCLID=:XLXSBJDYZZ2_DTCLID ",
           InsertSql = @" select XLXSBJDYZZ2_JGBID from XLXSBJDYZZ2 where 1 <> 1 ")]
    public class VoltageFactorEntity : EntityManager
    {




        // First key column, limited to 8 characters and not allowed to be null; every statement in
        // the table map filters on it.
        private string _PriceTableCode;
        [ColumnMap(DbField = "XLXSBJDYZZ2_JGBID", DbTitle = "调价表编号", CtrlName = "txtJGBID", Type = FieldType.String, IsKey = true, DefaultValue = "", Length = 8, IsAllowNull = false)]
        public string PriceTableCode
        {
            get { return _PriceTableCode; }
            set { _PriceTableCode = value; }
        }
        // Key column used by EntitySelSql, but UpdateSql and DeleteSql do not filter on it.
        private string _AdjustFactorId;
        [ColumnMap(DbField = "XLXSBJDYZZ2_YZID", DbTitle = "调价因子", CtrlName = "cbxYZID", Type = FieldType.String, IsKey = true, DefaultValue = "", Length = 10, IsAllowNull = true)]
        public string AdjustFactorId
        {
            get { return _AdjustFactorId; }
            set { _AdjustFactorId = value; }
        }
        private string _OldAdjustFactorId;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_YZID", DbTitle = "原调价因子编码", CtrlName = "txtOLD_YZID", Type = FieldType.String, IsKey = false, DefaultValue = "", Length = 10, IsAllowNull = true)]
        public string OldAdjustFactorId
        {
            get { return _OldAdjustFactorId; }
            set { _OldAdjustFactorId = value; }
        }

        // Key column that may be null; updates locate the row by the value held in
        // OLD_XLXSBJDYZZ2_DTCLID, not by this one.
        private string _ConductorMaterialId;
        [ColumnMap(DbField = "XLXSBJDYZZ2_DTCLID", DbTitle = "导体材料", CtrlName = "ConductorTypeBox", Type = FieldType.String, IsKey = true, DefaultValue = "", Length = 10, IsAllowNull = true)]
        public string ConductorMaterialId
        {
            get { return _ConductorMaterialId; }
            set { _ConductorMaterialId = value; }
        }
        // Carries the conductor material the row had before editing, bound to
        // :OLD_XLXSBJDYZZ2_DTCLID in UpdateSql's where clause so the key itself can change.
        private string _OLD_XLXSBJDYZZ2_DTCLID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_DTCLID", DbTitle = "原导体材料", CtrlName = "txtOLD_DTCLID", Type = FieldType.String, IsKey = false, DefaultValue = "", Length = 10, IsAllowNull = true, PrintVisible = false)]
        public string OLD_XLXSBJDYZZ2_DTCLID
        {
            get { return _OLD_XLXSBJDYZZ2_DTCLID; }
            set { _OLD_XLXSBJDYZZ2_DTCLID = value; }
        }
        private string _VoltageUpperLimit;
        // Mapped as FieldType.String although it holds a limit, while the quantity limits below
        // are mapped as Number; it defaults to "0" and may not be null.
        [ColumnMap(DbField = "XLXSBJDYZZ2_DYSX", DbTitle = "电压上限", CtrlName = "VoltageUpperValueField", Type = FieldType.String, IsKey = true, DefaultValue = "0", Length = 0, IsAllowNull = false)]
        public string VoltageUpperLimit
        {
            get { return _VoltageUpperLimit; }
            set { _VoltageUpperLimit = value; }
        }
        // Holds the pre-edit upper voltage limit for UpdateSql's where clause; if it differs from
        // the stored row, the update matches nothing.
        private string _OldVoltageUpperLimit;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_DYSX", DbTitle = "原电压上限", CtrlName = "txtOLD_DYSX", Type = FieldType.String, IsKey = false, DefaultValue = "0", Length = 0, IsAllowNull = true)]
        public string OldVoltageUpperLimit
        {
            get { return _OldVoltageUpperLimit; }
            set { _OldVoltageUpperLimit = value; }
        }
        // Together with VoltageUpperLimit, this forms the voltage range part of the row key; it
        // defaults to "0".
        private string _VoltageLowerLimit;
        [ColumnMap(DbField = "XLXSBJDYZZ2_DYXX", DbTitle = "电压下限", CtrlName = "VoltageLowerValueField", Type = FieldType.String, IsKey = true, DefaultValue = "0", Length = 0, IsAllowNull = false)]
        public string VoltageLowerLimit
        {
            get { return _VoltageLowerLimit; }
            set { _VoltageLowerLimit = value; }
        }
        // Holds the pre-edit lower voltage limit, bound to :OLD_XLXSBJDYZZ2_DYXX when updating.
        private string _OldVoltageLowerLimit;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_DYXX", DbTitle = "原电压下限", CtrlName = "txtOLD_DYXX", Type = FieldType.String, IsKey = false, DefaultValue = "0", Length = 0, IsAllowNull = true)]
        public string OldVoltageLowerLimit
        {
            get { return _OldVoltageLowerLimit; }
            set { _OldVoltageLowerLimit = value; }
        }
        // Not a key column, but it is required and written by UpdateSql.
        private string _VoltageUnit;
        [ColumnMap(DbField = "XLXSBJDYZZ2_DYJLDW", DbTitle = "电压计量单位", CtrlName = "VoltageUnitBox", Type = FieldType.String, IsKey = false, DefaultValue = "", Length = 8, IsAllowNull = false)]
        public string VoltageUnit
        {
            get { return _VoltageUnit; }
            set { _VoltageUnit = value; }
        }
        // Mapped as FieldType.Number but stored in a string property; it forms part of the key and
        // defaults to "0".
        private string _QuoteQuantityUpperLimit;
        [ColumnMap(DbField = "XLXSBJDYZZ2_BJSLSX", DbTitle = "报价数量上限", CtrlName = "QuantityUpperInput", Type = FieldType.Number, IsKey = true, DefaultValue = "0", Length = 0, IsAllowNull = false)]
        public string QuoteQuantityUpperLimit
        {
            get { return _QuoteQuantityUpperLimit; }
            set { _QuoteQuantityUpperLimit = value; }
        }
        // Holds the pre-edit quantity upper limit for the update's where clause; unlike the
        // current value, it is mapped as a String.
        private string _OldQuoteQuantityUpperLimit;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_BJSLSX", DbTitle = "原报价数量上限", CtrlName = "txtOLD_BJSLSX", Type = FieldType.String, IsKey = false, DefaultValue = "0", Length = 0, IsAllowNull = true)]
        public string OldQuoteQuantityUpperLimit
        {
            get { return _OldQuoteQuantityUpperLimit; }
            set { _OldQuoteQuantityUpperLimit = value; }
        }
        // Lower bound of the quote-quantity range and part of the row key, with a default of "0".
        private string _QuoteQuantityLowerLimit;
        [ColumnMap(DbField = "XLXSBJDYZZ2_BJSLXX", DbTitle = "报价数量下限", CtrlName = "QuantityLowerInput", Type = FieldType.Number, IsKey = true, DefaultValue = "0", Length = 0, IsAllowNull = false)]
        public string QuoteQuantityLowerLimit
        {
            get { return _QuoteQuantityLowerLimit; }
            set { _QuoteQuantityLowerLimit = value; }
        }
        // Holds the pre-edit quantity lower limit, bound to :OLD_XLXSBJDYZZ2_BJSLXX.
        private string _OldQuoteQuantityLowerLimit;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ2_BJSLXX", DbTitle = "原报价数量下限", CtrlName = "txtOLD_BJSLXX", Type = FieldType.String, IsKey = false, DefaultValue = "0", Length = 0, IsAllowNull = true)]
        public string OldQuoteQuantityLowerLimit
        {
            get { return _OldQuoteQuantityLowerLimit; }
            set { _OldQuoteQuantityLowerLimit = value; }
        }
        // Comes from the joined XLXSTZYZ table rather than XLXSBJDYZZ2; no statement in the table
        // map writes it.
        private string _AdjustMethod;
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", DbTitle = "调价方式", CtrlName = "cbxJJFS", Type = FieldType.String, IsKey = false, DefaultValue = "", Length = 2, IsAllowNull = true)]
        public string AdjustMethod
        {
            get { return _AdjustMethod; }
            set { _AdjustMethod = value; }
        }
        // Nullable in the mapping, yet UpdateSql turns a null into 0 through isnull, so a blank
        // entry is saved as zero.
        private string _FactorValue;
        [ColumnMap(DbField = "XLXSBJDYZZ2_YZZ", DbTitle = "因子值", CtrlName = "txtYZZ", Type = FieldType.Number, IsKey = false, DefaultValue = "0", Length = 0, IsAllowNull = true)]
        public string FactorValue
        {
            get { return _FactorValue; }
            set { _FactorValue = value; }
        }
        // Its field type is default(FieldType), which is the enum's zero value, unlike the
        // explicit types on the other columns.
        private string _MaintainedBy;
        [ColumnMap(DbField = "XLXSBJDYZZ2_WHR", DbTitle = "维护人", CtrlName = "txtWHR", Type = default(FieldType), IsKey = false, DefaultValue = "", Length = 30, IsAllowNull = true)]
        public string MaintainedBy
        {
            get { return _MaintainedBy; }
            set { _MaintainedBy = value; }
        }
        private string _MaintainerId;
        [ColumnMap(DbField = "XLXSBJDYZZ2_WHRID", DbTitle = "维护人工号", CtrlName = "txtWHRID", Type = FieldType.String, IsKey = false, DefaultValue = "", Length = 10, IsAllowNull = true)]
        public string MaintainerId
        {
            get { return _MaintainerId; }
            set { _MaintainerId = value; }
        }
        // Mapped as FieldType.DateTime while being held as a string, with a length of 10.
        private string _MaintainedTime;
        [ColumnMap(DbField = "XLXSBJDYZZ2_WHSJ", DbTitle = "维护时间", CtrlName = "ModifiedTimeBox", Type = FieldType.DateTime, IsKey = false, DefaultValue = "", Length = 10, IsAllowNull = true)]
        public string MaintainedTime
        {
            get { return _MaintainedTime; }
            set { _MaintainedTime = value; }
        }

    } 
    #endregion


    #region "<MODEL>"
    /// <summary>
    /// Declares no members, so everything this entity knows comes from the attribute; unlike
    /// VoltageFactorEntity, it sets UseWhr to false and supplies no SQL.
    /// </summary>
    [TableMap(DbTableName = "XLXSJGBYZ", DB = "DBERP", Umid = 100860018, IsWorkFlow = false, IsAttach = false
              , UseWhr = false)]
    public class PriceFactorEntity : EntityManager
    {
        



    }
    #endregion

    #region "<Query>"
    /// <summary>
    /// Query page for comparing an original price table with a comparison price table. The control
    /// fields correspond to markup controls, and only some of them are checked in QueryLogicValid.
    /// </summary>
    public class PriceComparisonQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxMXBH;
        protected gtLabel lblYSJGBID;
        protected gtComboBox cbxYSJGBID;
        protected gtLabel lblBDJGBID;
        protected gtComboBox cbxBDJGBID;
        protected gtLabel lblBDJG;
        protected gtComboBox cbxBDJG;
        protected gtLabel lblBDGS;
        protected gtComboBox cbxBDGS;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected System.Web.UI.WebControls.TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected gtCheckBox chkXLGGIDJQPP;
        protected gtLabel GtLabel1;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxPXFS;

        /// <summary>
        /// Handed to the base class as CurQueryEntity in Page_Load, so the base query logic works
        /// on this instance for the request.
        /// </summary>
        private PriceCompareQuery queryentity = new PriceCompareQuery();

        /// <summary>
        /// This cast throws InvalidCastException if the page's master is not a MasterSingleQuery.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // These base-class settings are assigned on every request, postbacks included, before
            // InitPage runs.
            UMID = 100860091;
            UMName = "线缆销售价格表比对";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // The lists are filled only on the first load, so a postback does not rebuild them and
            // reset the user's choices; InitControl must run before InitPage on that first
            // request.
            if (!IsPostBack)
                InitControl();

            InitPage();
        }
        /// <summary>
        /// Checks the five required dropdowns in a fixed order, shows a message for the first empty
        /// one and stops there; SelectedValue is trimmed, so a whitespace-only value counts as
        /// empty. Only when all five are set does the base class's validation run.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (string.IsNullOrEmpty(cbxMXBH.SelectedValue.Trim()))
            {
                ShowMessage("比对价格表分类--不允许为空！");
                return false;
            }
            if (string.IsNullOrEmpty(cbxYSJGBID.SelectedValue.Trim()))
            {
                ShowMessage("原始价格表--不允许为空！");
                return false;
            }
            if (string.IsNullOrEmpty(cbxBDJGBID.SelectedValue.Trim()))
            {
                ShowMessage("比对价格表--不允许为空！");
                return false;
            }
            if (string.IsNullOrEmpty(cbxBDJG.SelectedValue.Trim()))
            {
                ShowMessage("比对价格--不允许为空！");
                return false;
            }
            if (string.IsNullOrEmpty(cbxBDGS.SelectedValue.Trim()))
            {
                ShowMessage("比对公式--不允许为空！");
                return false;
            }

            return base.QueryLogicValid();
        }
        private void InitControl()
        {
            // Category codes JGB, JGC and JGF become the MXBH filter in SetJGBIDcbx.
            cbxMXBH.ClearItems();
            cbxMXBH.Items.Add(new System.Web.UI.WebControls.ListItem("报价价格表", "JGB"));
            cbxMXBH.Items.Add(new System.Web.UI.WebControls.ListItem("基价价格表", "JGC"));
            cbxMXBH.Items.Add(new System.Web.UI.WebControls.ListItem("优先取价价格表", "JGF"));

            cbxBDJG.ClearItems();
            cbxBDJG.Items.Add(new System.Web.UI.WebControls.ListItem("无税基价", "WSJJ"));
            cbxBDJG.Items.Add(new System.Web.UI.WebControls.ListItem("含税基价", "HSJJ"));
            cbxBDJG.Items.Add(new System.Web.UI.WebControls.ListItem("无税表价", "WSBJ"));
            cbxBDJG.Items.Add(new System.Web.UI.WebControls.ListItem("含税表价", "HSBJ"));

            // Formula codes "1" and "2". Going by the labels, an original price of 100 and a
            // comparison price of 80 give 80/100 = 0.8 under "1" and (100-80)/80*100 = 25 under
            // "2".
            cbxBDGS.ClearItems();
            cbxBDGS.Items.Add(new System.Web.UI.WebControls.ListItem("比对价格/原始价格", "1"));
            cbxBDGS.Items.Add(new System.Web.UI.WebControls.ListItem("(原始价格-比对价格)/比对价格*100", "2"));

            // For each sort option, the value is the same text as the label.
            cbxPXFS.ClearItems();
            cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("序号", "序号"));
            cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("型号+标准+规格序号+电压等级", "型号+标准+规格序号+电压等级"));
            
            // The standards list is ordered by XLBZ_PX and then by ID. The distinct voltage-level
            // list uses the ID as both value and display name.
            TComboBox.SetComboBox("DBERP", cbxST, @"select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
            // Both price-table lists are filled for whatever category cbxMXBH selects right after
            // it has been filled above.
            SetJGBIDcbx(cbxYSJGBID, cbxMXBH.SelectedValue.Trim());
            SetJGBIDcbx(cbxBDJGBID, cbxMXBH.SelectedValue.Trim());
        }
        /// <summary>
        /// Fills p_ComboBox with the price tables of category sMXBH. Rows are sorted by newest
        /// start date, then by end date, with a null end treated as 9999-12-31 so open-ended tables
        /// come first, then by ID. Each item shows id|start至end, plus |name when a name exists, and
        /// its value is always the bare ID; for example, a blank end date gives "id|start至--".
        /// </summary>
        private void SetJGBIDcbx(gtComboBox p_ComboBox, string sMXBH)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB ");
            SQL.Add("where XLXSJGB_MXBH=:pMXBH ");
            // When option BJU016 is set, the query keeps only tables whose CPMLID is null or
            // blank, or matches the option through GetWhereEqual. When the option is empty, no
            // product-catalogue filter is applied.
            if (!GetOption("BJU016").Equals(""))
            {
                SQL.Add(@" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption("BJU016")) + ") ");
            }

            SQL.Add("order by XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc,XLXSJGB_JGBID");
            // The parameter is bound after the SQL text is complete, and the category is passed as
            // a parameter, not concatenated into the text.
            SQL.ParamByName("pMXBH").Value = sMXBH;
            System.Data.DataSet DataSet = DB.OpenDataSet(SQL);
            // The list is cleared before filling, so a category with no tables leaves it empty,
            // and any earlier selection is lost.
            p_ComboBox.ClearItems();
            for (int i = 0; i < DataSet.Tables[0].Rows.Count; i++)
            {
                string sjgbid = DataSet.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string yxqs = DataSet.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string yxqz = DataSet.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string jgbmc = DataSet.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty dates are shown as "--"; any other value goes through
                // CMISproConvert.ConvertDate for display.
                if (yxqs.Equals(""))
                    yxqs = "--";
                else
                    yxqs = CMISproConvert.ConvertDate(yxqs);
                if (yxqz.Equals(""))
                    yxqz = "--";
                else
                    yxqz = CMISproConvert.ConvertDate(yxqz);

                // The name is appended only when it is non-empty, so there is no trailing
                // separator.
                if (jgbmc.Equals(""))
                    p_ComboBox.Items.Add(new System.Web.UI.WebControls.ListItem(sjgbid + "|" + yxqs + "至" + yxqz, sjgbid));
                else
                    p_ComboBox.Items.Add(new System.Web.UI.WebControls.ListItem(sjgbid + "|" + yxqs + "至" + yxqz + "|" + jgbmc, sjgbid));
            }

        }

        /// <summary>
        /// Changing the category rebuilds both price-table lists from the new MXBH, which drops the
        /// previously chosen tables.
        /// </summary>
        protected void cbxMXBH_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetJGBIDcbx(cbxYSJGBID, cbxMXBH.SelectedValue.Trim());
            SetJGBIDcbx(cbxBDJGBID, cbxMXBH.SelectedValue.Trim());
        }
        #endregion
    }
    #region "<Model>"
    /// <summary>
    /// Declares no members; the table, database and Umid mapping to XLXSJGBMX come entirely from
    /// the attribute.
    /// </summary>
    [TableMap(DbTableName = "XLXSJGBMX", DB = "DBERP", Umid = 100860001, UseWhr = false, IsWorkFlow = false)]
    public class XLJGB_DREntity : EntityManager
    {
        
    } 
    #endregion
}
