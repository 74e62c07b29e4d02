/*
 * Code-behind for a single-record card page that edits one set of per-factor values. Each set is
 * keyed by JGBID, XLXHID, DYDJID, a ZXJM lower/upper pair and a BJSL lower/upper pair, and each
 * factor is stored as its own XLXSBJDYZZE row with a BJnn YZID. The TJYZList page parameter is a
 * comma-separated list of "BJnn|name" entries. It drives the labels, decimal places and enabled
 * state of twenty numeric boxes, the per-factor overlap checks and the rows written after save.
 * The overrides run inside the SingleCardBase flow: LoadRecord fills the form and the factor
 * boxes, DataLogicValid rejects bad or overlapping ranges, the before-save and before-delete hooks
 * install custom SQL, and Master_AfterSaveAction deletes and reinserts the factor rows. Hidden
 * txtOLD_ fields carry the loaded key across postbacks, and an upper bound of 0 means no upper
 * limit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote {
    /// <summary>
    /// Most overrides read or write the same seven key values (JGBID, XLXHID, DYDJID, ZXJMXX,
    /// ZXJMSX, BJSLXX, BJSLSX). Each substitutes a single space for a blank XLXHID or DYDJID, and
    /// every new query must do the same or its equality filters will miss stored rows.
    /// </summary>
    public class VoltageSectionQuoteInfo : SingleCardBase {

        #region 界面控件
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel1;
        /// <summary>
        /// ZXJMXX/ZXJMSX and BJSLXX/BJSLSX are lower/upper pairs, as the validation messages name
        /// them. An upper value of 0 is read as unbounded by the validation, the overlap SQL and
        /// the conflict messages alike.
        /// </summary>
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel GtLabel4;
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtBJSLSX;
        /// <summary>
        /// Unit text set by Page_Load to M or Km; it is also appended to the quantity range shown
        /// in overlap messages.
        /// </summary>
        protected gtLabel lblBJSLDW;
        /// <summary>
        /// Twenty label/box pairs, lblTJYZn and txtTJYZn for n = 1..20, are found by name through
        /// FindControl and cast directly, so these IDs must keep this numbering. Slot n always
        /// holds the factor whose id is BJnn.
        /// </summary>
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        /// <summary>
        /// Maintainer name and time are display-only (SetControlState disables them) and are
        /// refilled from the session and clock on new, copy and before save.
        /// </summary>
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID is not user-entered: new and copy take it from the XLXSBJDYZZE_JGBID page
        /// parameter, and it filters every query on this page.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// YZID key value: set to the FirstYZID page parameter on first load and after save, and
        /// passed as the YZID key when LoadRecord runs on a postback.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// The txtOLD_ fields hold the key the record was loaded or last saved with. LoadRecord
        /// reads them on postback and rewrites them, as does Master_AfterSaveAction, so edited key
        /// fields never lose track of the stored rows.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;
        #endregion

        #region 窗体加载
        /// <summary>
        /// Runs on every request. The unit label and factor labels are reapplied each time before
        /// InitPage, while InitControls runs only on the first request.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";
            this.CurMaster = Master;
            this.CurEntity = this.entity;
            this.PageHeight = 450;
            this.PageWidth = 500;

            // The option value passed through XLBJDUtils.GetDefaultBJU003 selects "M" only when it
            // equals "M"; any other result, including empty, gives "Km".
            if (XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003")).Equals("M")) {
                lblBJSLDW.Text = "M";
            }
            else {
                lblBJSLDW.Text = "Km";
            }
            // Labels and decimal places come from TJYZList and are set before the branch below, so
            // postbacks get them too.
            SetTJYZLable();

            if (!IsPostBack) {
                InitControls();
            }
            InitPage();
        }
        #endregion

        #region 数据集、记录集处理
        /// <summary>
        /// Registers one numeric ("N") report field per factor defined in XLXSTZYZ for MXBH 'BJD'
        /// and TJYS 'E', ordered by XSXH then YZID. The field names must match the column aliases
        /// built in ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd() {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql1 = new SqlBuilder(db);

            sql1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='E' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = db.OpenDataSet(sql1);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
                // For a trimmed YZID "BJ03" the field is named TZYZ_BJ03 and captioned with that
                // row's YZMC text.
                string strField = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strDisplay = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZE", strField, strDisplay, "N");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a pivot query returning one aggregate row for the current key, with one column
        /// per factor holding its YZZ value.
        /// </summary>
        protected override void ReportRecordSetAdd() {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql1 = new SqlBuilder(db);
            SqlBuilder sql2 = new SqlBuilder(db);

            sql2.Clear();
            sql2.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql2.Add("  from XLXSTZYZ");
            sql2.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='E' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds2 = db.OpenDataSet(sql2);
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++) {
                // Each factor adds a fragment, so with ids BJ01 and BJ02 the select list becomes
                // "1,sum(decode(XLXSBJDYZZE_YZID, 'BJ01', XLXSBJDYZZE_YZZ, 0)) as
                // TZYZ_BJ01,sum(... 'BJ02' ...) as TZYZ_BJ02". Rows of other factors contribute 0
                // to each sum.
                sql1.Add(string.Format(",sum(decode(XLXSBJDYZZE_YZID, '{0}', XLXSBJDYZZE_YZZ, 0)) as TZYZ_{0}", ds2.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading "select 1" gives the comma-prefixed fragments a column to follow, and
            // keeps the statement valid when XLXSTZYZ returns no factors.
            sql1.Text = "select 1" + sql1.Text
               + " from XLXSBJDYZZE where XLXSBJDYZZE_JGBID=:pJGBID"
               + " and XLXSBJDYZZE_XLXHID = :pXLXHID"
               + " and XLXSBJDYZZE_DYDJID = :pDYDJID"
               + " and XLXSBJDYZZE_ZXJMSX= :pZXJMSX"
               + " and XLXSBJDYZZE_ZXJMXX= :pZXJMXX"
               + " and XLXSBJDYZZE_BJSLSX= :pBJSLSX"
               + " and XLXSBJDYZZE_BJSLXX= :pBJSLXX"
               + "";
            // Parameters come from the visible controls, not the txtOLD_ fields, so the report
            // reflects what is currently on screen.
            sql1.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sql1.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            sql1.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            sql1.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
            sql1.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
            sql1.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            sql1.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            AddUserReportSQL("XLXSBJDYZZE", sql1);

            base.ReportRecordSetAdd();
        }

        #endregion

        #region 界面控制
        /// <summary>
        /// Beyond the base state, the maintainer fields are always locked. In Add, Copy and Edit
        /// only the factor boxes named in TJYZList become editable.
        /// </summary>
        protected override void SetControlState() {
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if ((this.ControlState == TControlState.Add) 
                || (this.ControlState == TControlState.Copy)
                || (this.ControlState == TControlState.Edit)) {

                // All twenty boxes are disabled first, so any slot without a matching TJYZList
                // entry stays read-only.
                for (int i = 1; i <= 20; i++) {
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txt.Enabled = false;
                }
                string strTJYZ = PageParam.GetRTrimString("TJYZList");
                string[] tempList = strTJYZ.Split(',');
                for (int i = 0; i < tempList.Length; i++) {
                    for (int j = 1; j <= 20; j++) {
                        // For j = 7 this gives "BJ07|". The PadLeft keeps slot 1 ("BJ01|") from
                        // matching an entry such as "BJ10|...".
                        string stemp = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (tempList[i].StartsWith(stemp))
                            txt.Enabled = true;
                    }
                }

            }
        }

        #endregion

        #region 业务数据处理 

        #region 打开记录
        /// <summary>
        /// Loads the stored record, then copies its key into the txtOLD_ fields and fills the
        /// factor boxes from the per-factor rows.
        /// </summary>
        protected override void LoadRecord(){

            // On the first request the key comes from page parameters; a blank XLXHID or DYDJID
            // becomes a space to match how rows are stored.
            if (!IsPostBack) {
                entity.Param.Add("XLXSBJDYZZE_JGBID", PageParam.GetRTrimString("XLXSBJDYZZE_JGBID"));
                entity.Param.Add("XLXSBJDYZZE_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZE_XLXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZE_XLXHID"));
                entity.Param.Add("XLXSBJDYZZE_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZE_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZE_DYDJID"));
                entity.Param.Add("XLXSBJDYZZE_ZXJMSX", PageParam.GetRTrimString("XLXSBJDYZZE_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZE_ZXJMXX", PageParam.GetRTrimString("XLXSBJDYZZE_ZXJMXX"));
                entity.Param.Add("XLXSBJDYZZE_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZE_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZE_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZE_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZE_YZID", PageParam.GetRTrimString("XLXSBJDYZZE_YZID"));
            }
            else {
                // On postback the visible key fields may already hold user edits, so the stored
                // record is located through the hidden txtOLD_ values instead.
                entity.Param.Add("XLXSBJDYZZE_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZE_XLXHID", txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZE_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZE_ZXJMSX", txtOLD_ZXJMSX.Value);
                entity.Param.Add("XLXSBJDYZZE_ZXJMXX", txtOLD_ZXJMXX.Value);
                entity.Param.Add("XLXSBJDYZZE_BJSLSX", txtOLD_BJSLSX.Value);
                entity.Param.Add("XLXSBJDYZZE_BJSLXX", txtOLD_BJSLXX.Value);
                entity.Param.Add("XLXSBJDYZZE_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();

            #region 界面赋值

            // Records the key just loaded, so later postbacks and the update's old-key match refer
            // to this record.
            txtOLD_XLXHID.Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = this.txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = this.txtZXJMXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // The "E" argument fills every {0}, so this reads XLXSBJDYZZE rows for the current
            // key, one row per factor id, with its value.
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "E"));
            sql.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID  ", "E"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID ", "E"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "E"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX ", "E"));
            sql.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "E"));
            sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sql.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            sql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
            sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;

            DataSet dsTZYZ = db.OpenDataSet(sql);
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++) {
                string yzid = dsTZYZ.Tables[0].Rows[i][0].ToString().Trim();
                double yzz = CMISproConvert.StrToFloat(dsTZYZ.Tables[0].Rows[i][1].ToString().Trim());
                // Only factors listed in TJYZList are shown. The "|" suffix makes the test match a
                // whole id at the end of an entry's prefix.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|")) {
                    for (int j = 1; j <= 20; j++) {
                        string stemp = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        // Rows whose id is not exactly one of BJ01..BJ20 are ignored. A matching
                        // row sets only its own box, e.g. id "BJ04" fills txtTJYZ4.
                        if (yzid.Equals(stemp))
                            txt.Value = yzz;
                    }
                }
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Starts a blank record stamped with the page's JGBID and the current user and time.
        /// </summary>
        protected override void OnNewRecorder() {
            base.OnNewRecorder();

            #region 界面赋值
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZE_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // With YCLQDCXWSZ set to "Y" both combos are preset from the page's key parameters. A
            // non-empty XLXHID parameter below still overrides the XLXHID combo.
            if (PageParam.GetRTrimString("YCLQDCXWSZ").Equals("Y")) {
                this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZE_XLXHID");
                this.cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZE_DYDJID");
            }
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID"))) {
                this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
            #endregion
        }

        /// <summary>
        /// A copy keeps the copied field values but takes JGBID from the page parameter and
        /// restamps the maintainer and time.
        /// </summary>
        protected override void OnCopyRecorder() {
            base.OnCopyRecorder();

            #region 界面赋值
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZE_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            #endregion
        }

        #endregion
        #region 合法性验证
        /// <summary>
        /// Runs the base checks first, then field rules, then one overlap query per TJYZList
        /// factor. It returns false on the first failure after showing a message.
        /// </summary>
        protected override bool DataLogicValid() {
            if (!base.DataLogicValid())
                return false;

            // DYDJID may only be set when XLXHID is set; both blank, or XLXHID alone, pass.
            if (this.cbxXLXHID.SelectedValue.Trim().Equals("")) {
                if (!this.cbxDYDJID.SelectedValue.Trim().Equals("")) {
                    ShowMessage("型号为空时电压等级必须为空！");
                    return false;
                }
            }
            if (this.txtZXJMXX.Value < 0) {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            if (this.txtZXJMSX.Value < 0) {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }

            // The order check applies only to a non-zero upper bound, so lower 50 with upper 0
            // passes and means 50 and above.
            if (this.txtZXJMSX.Value != 0) {
                if (this.txtZXJMXX.Value > this.txtZXJMSX.Value) {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }

            if (this.txtBJSLXX.Value < 0) {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }
            if (this.txtBJSLSX.Value < 0) {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }

            // Same rule for the quantity pair: lower 500 with upper 0 is accepted as open-ended.
            if (this.txtBJSLSX.Value != 0) {
                if (this.txtBJSLXX.Value > this.txtBJSLSX.Value) {
                    ShowMessage("报价数量下限不允许超过报价数量上限！");
                    return false;
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            #region 判断数据是否重复
            string strTJYZ = PageParam.GetRTrimString("TJYZList");
            string[] tempList = strTJYZ.Split(',');
            // Overlaps are checked per factor id, since each factor's rows are independent. The
            // first factor with a conflict stops validation.
            for (int i = 0; i < tempList.Length; i++) {
                // Add and Copy have no stored row of their own, so any row with the same JGBID,
                // YZID, XLXHID and DYDJID whose ranges intersect is a conflict.
                if (this.ControlState == TControlState.Add || (this.ControlState == TControlState.Copy)) {
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMXX,XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_BJSLXX,XLXSBJDYZZE_BJSLSX ");
                    sql.Add("from XLXSBJDYZZE ");
                    sql.Add("where XLXSBJDYZZE_JGBID=:pJGBID and XLXSBJDYZZE_YZID=:pYZID ");
                    sql.Add(" and XLXSBJDYZZE_XLXHID=:pXLXHID and XLXSBJDYZZE_DYDJID=:pDYDJID ");
                    // Section ranges are compared inclusively: a stored lower bound inside the new
                    // range, a stored non-zero upper bound inside it, or a stored range enclosing
                    // it. With new 25–35, a stored 10–25 conflicts because 25 lies in [25,35].
                    sql.Add(" and ((XLXSBJDYZZE_ZXJMXX>=:pZXJMXX ");
                    if (this.txtZXJMSX.Value != 0) {
                        sql.Add("   and XLXSBJDYZZE_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtZXJMSX.Value != 0) {
                        sql.Add("     XLXSBJDYZZE_ZXJMSX>0 and XLXSBJDYZZE_ZXJMSX>=:pZXJMXX and XLXSBJDYZZE_ZXJMSX<=:pZXJMSX ");
                    }
                    else {
                        sql.Add("     (XLXSBJDYZZE_ZXJMSX>0 and XLXSBJDYZZE_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZE_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZE_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZE_ZXJMSX=0 or XLXSBJDYZZE_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");

                    // Quantity ranges are compared half-open, so ranges may touch. With new
                    // 100–200, a stored 0–100 passes: 0 is not ≥ 100, 100 is not > 100, and 100 is
                    // not > 200.
                    sql.Add(" and ((XLXSBJDYZZE_BJSLXX>=:pBJSLXX ");
                    if (this.txtBJSLSX.Value != 0) {
                        sql.Add("   and XLXSBJDYZZE_BJSLXX<:pBJSLSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtBJSLSX.Value != 0) {
                        sql.Add("     XLXSBJDYZZE_BJSLSX>0 and XLXSBJDYZZE_BJSLSX>:pBJSLXX and XLXSBJDYZZE_BJSLSX<=:pBJSLSX ");
                    }
                    else {
                        sql.Add("     (XLXSBJDYZZE_BJSLSX>0 and XLXSBJDYZZE_BJSLSX>:pBJSLXX) or (XLXSBJDYZZE_BJSLSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZE_BJSLXX<:pBJSLXX and (XLXSBJDYZZE_BJSLSX=0 or XLXSBJDYZZE_BJSLSX>:pBJSLSX))");
                    sql.Add("      ) ");


                    sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    // The YZID is the text before "|", e.g. "BJ02" from "BJ02|name".
                    sql.ParamByName("pYZID").Value = tempList[i].Split('|')[0];
                    sql.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();

                    sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                    if (this.txtZXJMSX.Value != 0) {
                        sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                    }
                    sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
                    if (this.txtBJSLSX.Value != 0) {
                        sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }

                    DataSet ds = db.OpenDataSet(sql);
                    // The message describes only the first conflicting row returned. An open upper
                    // bound is shown as "～--", and the unit label is appended to the quantity
                    // range.
                    if (ds.Tables[0].Rows.Count > 0) {
                        string strZjmqj = "";
                        string strxlxdydj = "（型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_XLXHID"].ToString().Trim() + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_DYDJID"].ToString().Trim() + "）";

                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMSX"].ToString()) != 0)
                            strZjmqj = ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMSX"].ToString().Trim();
                        else
                            strZjmqj = ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim() + "～--";

                        string SlqjStr2 = "";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLSX"].ToString()) != 0)
                            SlqjStr2 = ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLSX"].ToString().Trim() + this.lblBJSLDW.Text.Trim();
                        else
                            SlqjStr2 = ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLXX"].ToString().Trim() + "～--"+ this.lblBJSLDW.Text.Trim();

                        // The factor is shown as its whole TJYZList entry with "(X)" removed,
                        // prefix included.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", strZjmqj, tempList[i].Replace("(X)",""), strxlxdydj, SlqjStr2));
                        return false;
                    }
                }
                else {
                    // For Edit the row being edited must not conflict with itself, so it is
                    // excluded by its stored key.
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZE_XLXHID,XLXSBJDYZZE_DYDJID,XLXSBJDYZZE_ZXJMXX,XLXSBJDYZZE_ZXJMSX,XLXSBJDYZZE_BJSLXX,XLXSBJDYZZE_BJSLSX ");
                    sql.Add("from XLXSBJDYZZE ");
                    sql.Add("where XLXSBJDYZZE_JGBID=:pJGBID and XLXSBJDYZZE_YZID=:pYZID ");
                    // A row counts as another record when any of its six key or range columns
                    // differs from the txtOLD_ values; JGBID and YZID are already fixed by the
                    // filter above.
                    sql.Add(" and (XLXSBJDYZZE_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZE_ZXJMSX<>:pOLDZXJMSX ");
                    sql.Add(" or XLXSBJDYZZE_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZE_BJSLSX<>:pOLDBJSLSX ");
                    sql.Add(" or XLXSBJDYZZE_XLXHID<>:pOLDXLXHID or XLXSBJDYZZE_DYDJID<>:pOLDDYDJID) ");
                    sql.Add(" and ((XLXSBJDYZZE_ZXJMXX>=:pZXJMXX ");
                    if (this.txtZXJMSX.Value != 0) {
                        sql.Add("   and XLXSBJDYZZE_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtZXJMSX.Value != 0) {
                        sql.Add("     XLXSBJDYZZE_ZXJMSX>0 and XLXSBJDYZZE_ZXJMSX>=:pZXJMXX and XLXSBJDYZZE_ZXJMSX<=:pZXJMSX ");
                    }
                    else {
                        sql.Add("     (XLXSBJDYZZE_ZXJMSX>0 and XLXSBJDYZZE_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZE_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZE_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZE_ZXJMSX=0 or XLXSBJDYZZE_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");

                    sql.Add(" and ((XLXSBJDYZZE_BJSLXX>=:pBJSLXX ");
                    if (this.txtBJSLSX.Value != 0) {
                        sql.Add("   and XLXSBJDYZZE_BJSLXX<:pBJSLSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (this.txtBJSLSX.Value != 0) {
                        sql.Add("     XLXSBJDYZZE_BJSLSX>0 and XLXSBJDYZZE_BJSLSX>:pBJSLXX and XLXSBJDYZZE_BJSLSX<=:pBJSLSX ");
                    }
                    else {
                        sql.Add("     (XLXSBJDYZZE_BJSLSX>0 and XLXSBJDYZZE_BJSLSX>:pBJSLXX) or (XLXSBJDYZZE_BJSLSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZE_BJSLXX<:pBJSLXX and (XLXSBJDYZZE_BJSLSX=0 or XLXSBJDYZZE_BJSLSX>:pBJSLSX))");
                    sql.Add("      ) ");

                    // Same-key filter for the new XLXHID and DYDJID, applied after the range tests
                    // and using the edited values.
                    sql.Add("      and ( XLXSBJDYZZE_XLXHID=:pXLXHID and XLXSBJDYZZE_DYDJID=:pDYDJID )");

                    sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = tempList[i].Split('|')[0];
                    // Old-key parameters use the same blank-to-space rule as the stored rows, or
                    // the self-exclusion test would treat the edited record as another.
                    sql.ParamByName("pOLDXLXHID").Value = this.txtOLD_XLXHID.Value.Trim().Equals("") ? " " : this.txtOLD_XLXHID.Value.Trim();
                    sql.ParamByName("pOLDDYDJID").Value = this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim();
                    sql.ParamByName("pOLDZXJMXX").Value = this.txtOLD_ZXJMXX.Value;
                    sql.ParamByName("pOLDZXJMSX").Value = this.txtOLD_ZXJMSX.Value;
                    sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
                    sql.ParamByName("pOLDBJSLXX").Value = this.txtOLD_BJSLXX.Value;
                    sql.ParamByName("pOLDBJSLSX").Value = this.txtOLD_BJSLSX.Value;

                    sql.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
                    sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
                    if (this.txtBJSLSX.Value != 0) {
                        sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
                    }
                    if (this.txtZXJMSX.Value != 0) {
                        sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
                    }

                    DataSet ds = db.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0) {
                        string strZjmqj = "";
                        string strxlxdydj = "（型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_XLXHID"].ToString().Trim() + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_DYDJID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMSX"].ToString()) != 0)
                            strZjmqj = ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMSX"].ToString().Trim();
                        else
                            strZjmqj = ds.Tables[0].Rows[0]["XLXSBJDYZZE_ZXJMXX"].ToString().Trim() + "～--";

                        string SlqjStr2 = "";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLSX"].ToString()) != 0)
                            SlqjStr2 = ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLSX"].ToString().Trim() + this.lblBJSLDW.Text.Trim();
                        else
                            SlqjStr2 = ds.Tables[0].Rows[0]["XLXSBJDYZZE_BJSLXX"].ToString().Trim() + "～--" + this.lblBJSLDW.Text.Trim();

                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】、报价数量区间【{3}】{2}的记录有交集，不允许保存！", strZjmqj, tempList[i].Replace("(X)",""), strxlxdydj, SlqjStr2));
                        return false;
                    }

                }
            }

            #endregion


            return true;
        }

        #endregion

        #region 保存前处理

        /// <summary>
        /// Before delete, installs a statement that removes the rows for the current key,
        /// restricted to the YZID condition CMISproDataBase.GetWhereEqual builds from the TJYZList
        /// ids.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e) {
            string strYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // isnull maps a null DYDJID to ' ', matching the blank-as-space convention used when
            // rows are written.
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZE where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID " 
                +" and XLXSBJDYZZE_XLXHID=:XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=isnull(:XLXSBJDYZZE_DYDJID,' ') "
                + " and XLXSBJDYZZE_ZXJMSX=:XLXSBJDYZZE_ZXJMSX and XLXSBJDYZZE_ZXJMXX=:XLXSBJDYZZE_ZXJMXX "
                + " and XLXSBJDYZZE_BJSLSX=:XLXSBJDYZZE_BJSLSX and XLXSBJDYZZE_BJSLXX=:XLXSBJDYZZE_BJSLXX and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", strYZID);

            return base.Master_BeforeDeleteAction(sender, e);
        }
        /// <summary>
        /// Runs the base checks first; if they fail, nothing is changed and false is returned.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e) {
             if (!base.Master_BeforeSaveAction(sender, e))
                return false;

             string strYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

             // The set list defaults null inputs to ' ' or 0. The where clause matches the OLD_
             // key parameters, so a record whose key fields were edited is still found under its
             // previous key.
             entity.EntityTable.UpdateSql = " update XLXSBJDYZZE "
                 + " set XLXSBJDYZZE_JGBID = :XLXSBJDYZZE_JGBID, "
                 + " XLXSBJDYZZE_XLXHID=:XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID=isnull(:XLXSBJDYZZE_DYDJID,' '),  "
                 + " XLXSBJDYZZE_ZXJMSX=isnull(:XLXSBJDYZZE_ZXJMSX,0), XLXSBJDYZZE_ZXJMXX=isnull(:XLXSBJDYZZE_ZXJMXX,0), "
                 + " XLXSBJDYZZE_BJSLSX=isnull(:XLXSBJDYZZE_BJSLSX,0), XLXSBJDYZZE_BJSLXX=isnull(:XLXSBJDYZZE_BJSLXX,0),"
                 + "XLXSBJDYZZE_YZZ=isnull(:XLXSBJDYZZE_YZZ,0), "
                 + " XLXSBJDYZZE_WHR=:XLXSBJDYZZE_WHR, XLXSBJDYZZE_WHRID=:XLXSBJDYZZE_WHRID, XLXSBJDYZZE_WHSJ=:XLXSBJDYZZE_WHSJ "
                 + " where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID "
                 + " and XLXSBJDYZZE_XLXHID =:OLD_XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=:OLD_XLXSBJDYZZE_DYDJID "
                 + " and XLXSBJDYZZE_ZXJMSX=:OLD_XLXSBJDYZZE_ZXJMSX and XLXSBJDYZZE_ZXJMXX=:OLD_XLXSBJDYZZE_ZXJMXX "
                 + " and XLXSBJDYZZE_BJSLSX=:OLD_XLXSBJDYZZE_BJSLSX and XLXSBJDYZZE_BJSLXX=:OLD_XLXSBJDYZZE_BJSLXX and "
                 + CMISproDataBase.GetWhereEqual("XLXSBJDYZZE_YZID", strYZID);

            #region 界面赋值
            // The maintainer fields shown on the form are restamped with the current user and time
            // before saving continues.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            #endregion

             return true;
        }
        #endregion
        #region 保存后处理
        /// <summary>
        /// After the base save, stores the saved key as the new old-key and rewrites the per-factor
        /// rows for the current key.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e) {

            #region 界面赋值
            // From here the saved key is the record's key; later postbacks and the next update
            // match on these values.
            txtOLD_XLXHID.Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = this.txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = this.txtZXJMXX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            #endregion

            //插入子表
            string strJGBID = this.txtJGBID.Value.Trim();
            string strXLXHID = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            string strDYDJID = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            string strYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Deletes the current key's rows for the listed factor ids before inserting. The "E"
            // argument fills every {0}, including the one in the GetWhereEqual column name, so a
            // resave does not leave duplicate factor rows.
            sql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and XLXSBJDYZZ{0}_DYDJID=:pDYDJID "
                + " and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and "
                + " XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX and " 
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", strYZID),
                 "E"));
            sql.ParamByName("pJGBID").Value = strJGBID;
            sql.ParamByName("pXLXHID").Value = strXLXHID;
            sql.ParamByName("pDYDJID").Value = strDYDJID;
            sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value;
            sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            db.ExecSQL(sql);

            string[] tempYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken before the loop, so every inserted factor row shares the same
            // WHSJ.
            DateTime dtNow = DateTime.Now;
            // Key, maintainer and time parameters are set once per TJYZList entry; only YZID and
            // YZZ change when a slot matches below.
            for (int i = 0; i < tempYZ.Length; i++) {
                sql.Clear();
                sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLXHID, XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, ", "E"));
                sql.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "E"));
                sql.Add(string.Format(" values(:pJGBID,:pXLXHID, :pDYDJID,:pZXJMSX,:pZXJMXX,:pBJSLSX,:pBJSLXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                sql.ParamByName("pJGBID").Value = strJGBID;
                sql.ParamByName("pXLXHID").Value = strXLXHID;
                sql.ParamByName("pDYDJID").Value = strDYDJID;
                sql.ParamByName("pZXJMSX").Value = this.txtZXJMSX.Value.ToString().Trim();
                sql.ParamByName("pZXJMXX").Value = this.txtZXJMXX.Value.ToString().Trim();
                sql.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value.ToString().Trim();
                sql.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value.ToString().Trim();
                sql.ParamByName("pWHR").Value = this.tSession.UserName;
                sql.ParamByName("pWHRID").Value = this.tSession.UserId;
                sql.ParamByName("pWHSJ").Value = dtNow;

                // Each entry matches at most one slot. An entry without a BJ01..BJ20 prefix
                // inserts no row.
                for (int j = 1; j <= 20; j++) {
                    string stempyz = "BJ" + j.ToString().PadLeft(2, '0')+"|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (tempYZ[i].StartsWith(stempyz)) {
                        // The stored id drops the "|", e.g. j = 4 gives "BJ04|" and then "BJ04",
                        // the id LoadRecord later matches exactly.
                        sql.ParamByName("pYZID").Value = stempyz.TrimEnd('|');
                        // The value is read from the slot's box whether or not that box is
                        // enabled.
                        sql.ParamByName("pYZZ").Value = txt.Value;
                        db.ExecSQL(sql);
                    }
                }
            }

            return base.Master_AfterSaveAction(sender, e);
        }
        #endregion
        #region 界面数据处理

        #region 设置Combox选择列表项
        /// <summary>
        /// Both lists exclude rows whose TYBZ is 'Y', with a null TYBZ counted as 'N'. XLXHID items
        /// sort by id, DYDJID items by XLDYDJB_XH.
        /// </summary>
        protected override void SetComboxItems() {
            TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

            base.SetComboxItems();
        }
        #endregion

        #region 设置默认值
        //设置默认值
        private void InitControls() {
            // First-request default for the YZID key, later read by LoadRecord on postbacks.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }
        #endregion

        #region 设置特性因子
        /// <summary>
        /// For each TJYZList entry, the slot whose "BJnn|" prefix it starts with gets the entry's
        /// text as its caption and a number of decimal places chosen by its suffix.
        /// </summary>
        private void SetTJYZLable() {
            string strTJYZ = PageParam.GetRTrimString("TJYZList");
            string[] tempList = strTJYZ.Split(',');
            for (int i = 0; i < tempList.Length; i++) {
                for (int j = 1; j <= 20; j++) {
                    string stemp = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lbl = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (tempList[i].StartsWith(stemp)) {
                        string strClmc = "";
                        // The prefix and any "(X)" are stripped and "：" appended, so
                        // "BJ03|Name(X)" gives the caption "Name：".
                        strClmc = tempList[i].Replace(stemp, "").Replace("(X)", "") + "：";
                        lbl.Text = strClmc;
                        // Entries ending "(%)" or "(元)" get 2 decimal places and "(X)" gets 4. Any
                        // other suffix leaves the box's own setting.
                        if (tempList[i].EndsWith("(%)") || tempList[i].EndsWith("(元)")) {
                            txt.DecimalPlaces = 2;
                        }
                        else if (tempList[i].EndsWith("(X)")) {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }

        }

        #endregion
        #endregion
        /// <summary>
        /// The page's master cast to MasterSingleCard. Its ContentFormControl is where the factor
        /// labels and boxes are looked up by ID.
        /// </summary>
        public MasterSingleCard Master {
            get {
                return (MasterSingleCard)Page.Master;
            }
        }
        /// <summary>
        /// Entity object whose Param values, filled in LoadRecord, select the record that
        /// base.LoadRecord reads.
        /// </summary>
        private PriceFactorZone entity = new PriceFactorZone();
    }
}
