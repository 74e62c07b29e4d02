/*
 * Maintains one set of price-adjustment factor values for a cable quote on a single-card page
 * built on SingleCardBase. Each set is keyed by price table ID, feature type, feature and process
 * category. The TJYZList page parameter holds comma-separated entries of the form BJnn|caption,
 * and every path parses it the same way: labels, decimal places, editable boxes, the factor values
 * read, and the factor IDs deleted, updated and re-inserted in XLXSBJDYZZJ. LoadRecord takes the
 * key from page params on the first request and from hidden fields on postback. Saving runs
 * Master_BeforeSaveAction, which installs an update whose WHERE clause uses OLD_ key parameters,
 * and then Master_AfterSaveAction, which deletes and re-inserts one row per listed factor. A
 * static table of 167 process categories feeds the category combo box, and the two report hooks
 * pivot factor rows into one column per factor.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The protected overrides replace hooks declared by SingleCardBase. Page_Load sets the
    /// base-class identity, master, entity and size on every request before InitPage. The txtOLD_
    /// hidden fields carry the stored key between requests.
    /// </summary>
    public class CableFeaturePricingPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        #region Fields

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        /// <summary>
        /// Feature type selector. Its four fixed values decide which list cbxTZ receives, and its
        /// trimmed value is one of the four key parts written with every factor row.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxTZLX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel11;
        /// <summary>
        /// Feature selector. Its items depend on the cbxTZLX selection, and DataLogicValid requires
        /// its trimmed value to be non-empty before a save.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxTZ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        /// <summary>
        /// Process category selector filled from ArrGYFL with a blank first item.
        /// Master_AfterSaveAction stores the blank choice as a single space.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtComboBox cbxGYFL;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        /// <summary>
        /// Its trimmed text is stored as XHBBH on every factor row that Master_AfterSaveAction
        /// re-inserts.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtTextBox txtXHBBHZF;
        /// <summary>
        /// lblTJYZ1 to lblTJYZ20 and txtTJYZ1 to txtTJYZ20 are found by name through FindControl
        /// and cast without a null check. Box n serves the factor ID BJ followed by n padded to two
        /// digits: box 7 serves BJ07 and box 12 serves BJ12. Renaming a control or removing one
        /// from the form breaks every loop that walks the twenty.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ1;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ11;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ11;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ2;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ2;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ12;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ12;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ3;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ3;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ13;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ13;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ4;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ4;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ14;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ14;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ5;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ5;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ15;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ15;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ6;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ6;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ16;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ16;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ7;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ7;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ17;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ17;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ8;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ8;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ18;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ18;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ9;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ9;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ19;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ19;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ10;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ10;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJYZ20;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJYZ20;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        /// <summary>
        /// Maintainer name. SetControlState always disables it, and it is refreshed from the
        /// session on new, copy and save.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        /// <summary>
        /// Maintenance time, filled with CMISproConvert.ConvertTime of the current time. It is
        /// disabled like txtWHR.
        /// </summary>
        protected global::BraraRia.N_CONTROL.gtDateTime datWHSJ;
        /// <summary>
        /// Hidden user ID of the maintainer, set alongside txtWHR.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// Hidden price table ID. New and copied records take it from page param XLXSBJDYZZJ_JGBID,
        /// and every query and statement on this page filters on it.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;
        /// <summary>
        /// Hidden factor ID used as the entity key on postback. It is set from page param FirstYZID
        /// on the first request and again after each save.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
        /// <summary>
        /// txtOLD_TZLX, txtOLD_TZ and txtOLD_GYFL keep the key as last loaded or saved. A postback
        /// can therefore still address the stored row after the user has changed the three combo
        /// boxes.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_TZLX;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_TZ;
        protected global::System.Web.UI.WebControls.HiddenField txtOLD_GYFL;

        #endregion
        /// <summary>
        /// Process category table built once by the static constructor, with one row per category
        /// and seven string columns. SetComboxItems reads column 1 as item text, column 5 as item
        /// value and column 6 as the value passed to TableCache.DSMAC.IsRegMAC.
        /// </summary>
        public static readonly string[,] ArrGYFL;

        // 工艺分类数
        public const int CategoryCount = 167;
        /// <summary>
        /// Record object given to the base class as CurEntity. LoadRecord adds the five key values
        /// to its Param, and the delete and save hooks replace its DeleteSql and UpdateSql.
        /// </summary>
        PriceFactorByFeature entity = new PriceFactorByFeature();
        /// <summary>
        /// Typed view of the base Master. Every lookup of the twenty factor boxes and labels goes
        /// through its ContentFormControl.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Identity, master, entity and page size are assigned before InitPage, the last call
            // in this method, so that call runs with this page's settings in place.
            UMID = 100860150;
            base.UMName = "按线缆特征类型特征调报价";
            CurMaster = this.Master;
            CurEntity = this.entity;

            PageHeight = 450;
            PageWidth = 500;
            // Captions and decimal places come from the TJYZList page parameter and are reapplied
            // on every request, postbacks included, before InitPage.
            SetTJYZLable();

            // Only the first request copies FirstYZID into txtYZID. On a postback the hidden field
            // keeps its last value, including the one Master_AfterSaveAction set.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// Registers one numeric report field per factor definition in XLXSTZYZ with model BJD and
        /// type J, in display order and then by ID. ReportRecordSetAdd produces the matching column
        /// aliases from the same query, so both filters and orderings must stay identical or fields
        /// and columns will not line up.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='J' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");

            // Only the first table of the result is read. An empty result registers no factor
            // fields, and the base call still runs.
            DataSet DS = Database.OpenDataSet(SQL);
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                // The field name is TZYZ_ plus the trimmed factor ID, so an ID BJ01 gives
                // TZYZ_BJ01, the same alias ReportRecordSetAdd builds. The caption is the trimmed
                // factor name.
                string RepField = "TZYZ_" + DS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string RepFieldName = DS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZJ", RepField, RepFieldName, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a one-row pivot for the current key. For each factor ID in the XLXSTZYZ list,
        /// decode yields XLXSBJDYZZJ_YZZ when the row's YZID matches and 0 otherwise, and sum
        /// collapses all rows into one column TZYZ_&lt;id&gt;. For example, stored rows (BJ01, 1.5)
        /// and (BJ02, 3) give TZYZ_BJ01 = 1.5, TZYZ_BJ02 = 3 and 0 for every other listed factor.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SqlBuilder SQL2 = new SqlBuilder(Database);

            SQL2.Clear();
            SQL2.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL2.Add("  from XLXSTZYZ");
            SQL2.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='J' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            // SQL2 supplies the factor list. SQL only collects the column fragments until its text
            // is replaced below.
            DataSet DS2 = Database.OpenDataSet(SQL2);
            for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
            {
                // Each fragment starts with a comma because the statement begins with the literal
                // column 1. The column list therefore stays valid for any number of factors,
                // including none.
                SQL.Add(string.Format(",sum(decode(XLXSBJDYZZJ_YZID, '{0}', XLXSBJDYZZJ_YZZ, 0)) as TZYZ_{0}", DS2.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The four key values are concatenated into the text with single quotes doubled. They
            // come from txtJGBID and the current combo selections, not from the txtOLD_ fields.
            string szSQL = "select 1" + SQL.Text + " from XLXSBJDYZZJ where XLXSBJDYZZJ_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZJ_TZLX = '" + cbxTZLX.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJDYZZJ_TZ = '" + cbxTZ.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJDYZZJ_GYFLBM='" + cbxGYFL.SelectedValue.Trim().Replace("'", "''") + "' ";
            // SQL.Text is overwritten here. The fragments collected above survive only because
            // szSQL was built from SQL.Text just before.
            SQL.Text = szSQL;

            AddUserReportSQL("XLXSBJDYZZJ", SQL);
            base.ReportRecordSetAdd();
        }

        protected override void SetControlState()
        {
            // The base state is applied first, so the settings below take precedence over it.
            base.SetControlState();

            // Maintainer name and time are never editable on this page, whatever the control
            // state.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            // In add, copy and edit, all twenty factor boxes are disabled first, and then only
            // those with a BJnn| entry in TJYZList are enabled again. In any other state the boxes
            // keep what the base set.
            if (this.ControlState == TControlState.Add 
                || this.ControlState == TControlState.Copy 
                || this.ControlState == TControlState.Edit)
            {
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox Tjyz_txtTJYZ = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    Tjyz_txtTJYZ.Enabled = false;
                }

                string szTJYZList = this.PageParam.GetRTrimString("TJYZList");
                // An empty TJYZList splits into one empty entry that matches no prefix, so every
                // box stays disabled.
                string[] TJYZList = szTJYZList.Split(',');
                for (int j = 0; j < TJYZList.Length; j++)
                {
                    for (int k = 1; k <= 20; k++)
                    {
                        // The trailing | makes the match exact on the two-digit code. For example,
                        // BJ01| is not a prefix of an entry beginning BJ012|, and an entry for
                        // BJ21 matches no box.
                        string szTmp = "BJ"+k.ToString().PadLeft(2,'0') + "|";
                        gtNumTextBox Tjyz_txtTJYZ = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ"+k.ToString().Trim());
                        
                        if (TJYZList[j].StartsWith(szTmp)) Tjyz_txtTJYZ.Enabled = true;
                        
                    }
                }

            }
        }

        protected override void LoadRecord()
        {
            // On the first request the five key values come from page params. On postback they
            // come from the hidden fields, and the three key parts are taken from the txtOLD_
            // copies, so the record is found by its stored key even if the combo boxes now show
            // other values.
            if (!IsPostBack)
            {
                this.entity.Param.Add("XLXSBJDYZZJ_JGBID", this.PageParam.GetRTrimString("XLXSBJDYZZJ_JGBID"));
                this.entity.Param.Add("XLXSBJDYZZJ_TZLX", this.PageParam.GetRTrimString("XLXSBJDYZZJ_TZLX"));
                this.entity.Param.Add("XLXSBJDYZZJ_TZ", this.PageParam.GetRTrimString("XLXSBJDYZZJ_TZ"));
                this.entity.Param.Add("XLXSBJDYZZJ_GYFLBM", this.PageParam.GetRTrimString("XLXSBJDYZZJ_GYFLBM"));
                this.entity.Param.Add("XLXSBJDYZZJ_YZID", this.PageParam.GetRTrimString("XLXSBJDYZZJ_YZID"));
            }
            else
            {
                this.entity.Param.Add("XLXSBJDYZZJ_JGBID", this.txtJGBID.Value.Trim());
                this.entity.Param.Add("XLXSBJDYZZJ_TZLX", this.txtOLD_TZLX.Value.Trim());
                this.entity.Param.Add("XLXSBJDYZZJ_TZ", this.txtOLD_TZ.Value.Trim());
                this.entity.Param.Add("XLXSBJDYZZJ_GYFLBM", this.txtOLD_GYFL.Value.Trim());
                this.entity.Param.Add("XLXSBJDYZZJ_YZID", this.txtYZID.Value.Trim());
            }

            // After the base load, the combo selections are copied into the txtOLD_ fields. The
            // next postback and the save's OLD_ parameters then use this key.
            base.LoadRecord();

            txtOLD_TZLX.Value = cbxTZLX.SelectedValue.Trim();
            txtOLD_TZ.Value = cbxTZ.SelectedValue.Trim();
            txtOLD_GYFL.Value = cbxGYFL.SelectedValue.Trim();

            //从表赋值
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            SQL.Clear();
            // The {0} placeholder is always J, so this reads XLXSBJDYZZJ, the same table the
            // report, delete and save hooks use. Rows come back ordered by factor ID.
            SQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "J"));
            SQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_TZLX=:pTZLX  ", "J"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_TZ=:pTZ   ", "J"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_GYFLBM=:pGYFL   ", "J"));
            SQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "J"));
            // Unlike the report query, these key values are bound as parameters. They come from
            // txtJGBID and the current combo selections after the base load.
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL.ParamByName("pTZLX").Value = cbxTZLX.SelectedValue.Trim();
            SQL.ParamByName("pTZ").Value = cbxTZ.SelectedValue.Trim();
            SQL.ParamByName("pGYFL").Value = cbxGYFL.SelectedValue.Trim();

            DataSet DS = Database.OpenDataSet(SQL);
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                string szTmp = DS.Tables[0].Rows[i][0].ToString().Trim();
                // The value text is trimmed and converted with CMISproConvert.StrToFloat before it
                // is placed in a box.
                double dValue =CMISproConvert.StrToFloat( DS.Tables[0].Rows[i][1].ToString().Trim());

                // A row is shown only if TJYZList contains its factor ID followed by |. For
                // example, a row (BJ05, 2.5) goes into txtTJYZ5 when an entry BJ05| is listed.
                // Unlisted IDs are skipped, and a listed ID above BJ20 matches no box.
                if (this.PageParam.GetRTrimString("TJYZList").Contains(szTmp + "|"))
                {
                    for (int j = 1; j <= 20 ; j++)
                    {
                        string szSTmp = "BJ" + j.ToString().PadLeft(2, '0');
                        // The lookup runs for all twenty indexes on each row, and only the box
                        // whose BJnn equals the row's ID receives the value.
                        gtNumTextBox Tjyz_txtTJYZ = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (szTmp.Equals(szSTmp)) Tjyz_txtTJYZ.Value = dValue;
                    }
                }
            }

        }

        protected override void OnNewRecorder()
        {
            // The base creates the new record first, so the defaults below are not overwritten by
            // it.
            base.OnNewRecorder();

            // The price table ID of a new record always comes from the page param, never from user
            // input.
            txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZJ_JGBID");

            // Maintainer name and ID come from the session user, and the time is the current time
            // formatted by CMISproConvert.ConvertTime.
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

        }
        protected override void OnCopyRecorder()
        {
            // The same defaults as a new record are applied after the base copy, so they take
            // precedence over whatever the copy carried over.
            base.OnCopyRecorder();

            txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZJ_JGBID");
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

        }

        protected override bool DataLogicValid()
        {
            // Base validation runs first and stops the save if it fails.
            if (!base.DataLogicValid()) return false;

            // Feature type and feature must be non-empty after trimming. Each failure shows its
            // own message and returns false. The process category is not checked, so its blank
            // item is accepted.
            if (this.cbxTZLX.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("特征类型不允许为空！");
                return false;
            }
            if (this.cbxTZ.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("特征不允许为空！");
                return false;
            }
            return true;
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The factor ID list is derived from the same TJYZList parameter that drives the
            // boxes, through TZYZBJAInfo.GetYZIDList.
            string szInYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));

            // Replaces the entity's delete statement before the base delete runs. Rows of
            // XLXSBJDYZZJ are matched on the four key parameters and on the condition
            // CMISproDataBase.GetWhereEqual builds from the factor ID list, so the delete is
            // limited to this page's factors.
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZJ "
            + " where XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID "
            + "   and XLXSBJDYZZJ_TZLX=:XLXSBJDYZZJ_TZLX and XLXSBJDYZZJ_TZ=:XLXSBJDYZZJ_TZ and XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM"
            + "   and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZJ_YZID", szInYZIDList);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // If base validation fails, the method returns false at once and leaves UpdateSql as
            // it was.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            string szInYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));

            // The update rewrites the key columns, XHBBH and the maintainer columns on the rows
            // found by price table ID, the OLD_ key parameters and the listed factor IDs. Changing
            // feature type, feature or category therefore moves the stored rows to the new key.
            // The factor values are written later by Master_AfterSaveAction.
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZJ "
            + " set XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID "
            + "    , XLXSBJDYZZJ_TZLX =:XLXSBJDYZZJ_TZLX , XLXSBJDYZZJ_TZ =:XLXSBJDYZZJ_TZ "
            + " ,XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM"
            + " ,XLXSBJDYZZJ_XHBBH=:XLXSBJDYZZJ_XHBBH, XLXSBJDYZZJ_WHR=:XLXSBJDYZZJ_WHR"
            + " ,XLXSBJDYZZJ_WHRID=:XLXSBJDYZZJ_WHRID,XLXSBJDYZZJ_WHSJ=:XLXSBJDYZZJ_WHSJ "
            + " where XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID "
            + " and XLXSBJDYZZJ_TZLX =:OLD_XLXSBJDYZZJ_TZLX and XLXSBJDYZZJ_TZ =:OLD_XLXSBJDYZZJ_TZ and XLXSBJDYZZJ_GYFLBM=:OLD_XLXSBJDYZZJ_GYFLBM "
            + " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZJ_YZID", szInYZIDList);

            // Maintainer name, ID and time are refreshed from the session on every save.
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Runs after the base save. It first records the saved key in the txtOLD_ fields, so
            // later postbacks and saves address the new key.
            txtOLD_TZLX.Value = cbxTZLX.SelectedValue.Trim();
            txtOLD_TZ.Value = cbxTZ.SelectedValue.Trim();
            txtOLD_GYFL.Value = cbxGYFL.SelectedValue.Trim();

            // txtYZID goes back to FirstYZID, the same value InitControls sets on the first
            // request.
            txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");

            string szJGBID = txtJGBID.Value.Trim();
            string szTZLX = cbxTZLX.SelectedValue.Trim();
            // A blank feature or process category is stored as a single space. The delete and the
            // inserts both use these substituted values, so they address the same rows.
            string szTZ = cbxTZ.SelectedValue.Trim().Equals("") ? " " : cbxTZ.SelectedValue.Trim();
            string szGYFL = cbxGYFL.SelectedValue.Trim().Equals("") ? " " : cbxGYFL.SelectedValue.Trim();

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            // The factor ID list is derived from TJYZList in the same way as in the delete and
            // update hooks.
            string szInYZIDList = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            //删除后重插
            SQL.Add(string.Format(" delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_TZLX=:pTZLX   and XLXSBJDYZZ{0}_TZ=:pTZ and XLXSBJDYZZ{0}_GYFLBM=:pGYFL and ", "J") + CMISproDataBase.GetWhereEqual(string.Format("XLXSBJDYZZ{0}_YZID", "J"), szInYZIDList));
            SQL.ParamByName("pJGBID").Value = szJGBID;
            SQL.ParamByName("pTZLX").Value = szTZLX;
            SQL.ParamByName("pTZ").Value = szTZ;
            SQL.ParamByName("pGYFL").Value = szGYFL;
            // The delete must run before the inserts. Without it, each save would add a second row
            // per listed factor for this key.
            Database.ExecSQL(SQL);

            // TJYZList is split again here, and each entry is matched against BJ01| to BJ20| in
            // the same way as in SetControlState and SetTJYZLable.
            string[] arrYZTJ = this.PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken before the loop, so every row inserted by one save shares the
            // same WHSJ.
            DateTime dtNow = System.DateTime.Now;
            for (int i = 0; i < arrYZTJ.Length; i++)
            {
                // The statement and its fixed parameters are rebuilt for each entry. pYZID and
                // pYZZ are set only when the entry matches a box.
                SQL.Clear();
                SQL.Add(string.Format(" insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_TZLX,XLXSBJDYZZ{0}_TZ,XLXSBJDYZZ{0}_GYFLBM,XLXSBJDYZZ{0}_XHBBH,",
                                          "J"));
                SQL.Add(string.Format(" XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)",
                                          "J"));
                SQL.Add(string.Format(" values(:pJGBID,:pTZLX,:pTZ,:pGYFL,:pXHBBH,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                SQL.ParamByName("pJGBID").Value = szJGBID;
                SQL.ParamByName("pTZLX").Value = szTZLX;
                SQL.ParamByName("pTZ").Value = szTZ;
                SQL.ParamByName("pGYFL").Value = szGYFL;
                // XHBBH comes from the text box, not from a page param, and is the same for all
                // rows of one save.
                SQL.ParamByName("pXHBBH").Value = txtXHBBHZF.Text.Trim();
                SQL.ParamByName("pWHR").Value = this.tSession.UserName;
                SQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = dtNow;

                for (int j = 1; j <= 20; j++)
                {
                    string szTmp = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox Tjyz_txtTJYZ = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    // An entry with no BJnn| prefix for 01 to 20 matches no box and inserts
                    // nothing.
                    if (arrYZTJ[i].StartsWith(szTmp))
                    {
                        // The factor ID is the matched prefix without the pipe. For example, an
                        // entry BJ07|caption inserts YZID BJ07 with txtTJYZ7's value. An entry
                        // listed twice is inserted twice.
                        SQL.ParamByName("pYZID").Value = szTmp.TrimEnd('|');
                        SQL.ParamByName("pYZZ").Value = Tjyz_txtTJYZ.Value;
                        Database.ExecSQL(SQL);

                    }

                }

            }
            // The base after-save runs last, once the factor rows have been rewritten.
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Fills the three combo boxes. The feature list depends on the selected feature type and
        /// repeats the branches of cbxTZLX_OnSelectedIndexChanged, so any change to the items in
        /// one must be made in the other.
        /// </summary>
        protected override void SetComboxItems()
        {
            cbxTZLX.ClearItems();
            cbxTZLX.Items.Add(new ListItem("线缆特性", "线缆特性"));
            cbxTZLX.Items.Add(new ListItem("铠装外护", "铠装外护"));
            cbxTZLX.Items.Add(new ListItem("标准工序", "标准工序"));
            cbxTZLX.Items.Add(new ListItem("报价材料", "报价材料"));
            // If the selection matches none of the four types, cbxTZ keeps its existing items.
            if (cbxTZLX.SelectedValue.Trim() == "线缆特性")
            {
                cbxTZ.ClearItems();
                cbxTZ.Items.Add(new ListItem("N-", "N-"));
                cbxTZ.Items.Add(new ListItem("NH-", "NH-"));
            }
            else if (cbxTZLX.SelectedValue.Trim() == "铠装外护")
            {
                // For 铠装外护 the items come from XLXHB. Each ID and text is the right-trimmed KZCLID
                // joined with WHCLID, distinct and sorted by that ID.
                TComboBox.SetComboBox("DBERP", cbxTZ, "select distinct rtrim(XLXHB_KZCLID)||XLXHB_WHCLID as ID,rtrim(XLXHB_KZCLID)||XLXHB_WHCLID as Name from XLXHB " + " order by ID ", false);
            }
            else if (cbxTZLX.SelectedValue.Trim() == "标准工序")
            {
                cbxTZ.ClearItems();
                // For this type, the stored feature value is a code such as 3-50-03 rather than
                // the displayed text.
                cbxTZ.Items.Add(new ListItem("铝塑复合带屏蔽", "3-50-03"));
                cbxTZ.Items.Add(new ListItem("铜丝疏绕屏蔽", "3-50-04"));
            }
            else if (cbxTZLX.SelectedValue.Trim() == "报价材料")
            {
                cbxTZ.ClearItems();
                cbxTZ.Items.Add(new ListItem("尼龙护套料", "N-2"));
            }

            // Process categories start with a blank item. ArrGYFL rows then follow in table order
            // when their column 6 passes TableCache.DSMAC.IsRegMAC, with column 1 as text and
            // column 5 as value.
            cbxGYFL.ClearItems();
            cbxGYFL.Items.Add(new ListItem("", ""));
            for (int i = 0; i < ArrGYFL.GetLength(0); i++)
            {
                // Rows 41 and 68 share value CYDYDL and the same check key, as do rows 65 and 69
                // with MKTXDL. If the check passes for such a key, both rows add an item with the
                // same value.
                if (TableCache.DSMAC.IsRegMAC(ArrGYFL[i, 6]))
                {
                    cbxGYFL.Items.Add(new ListItem(ArrGYFL[i, 1], ArrGYFL[i, 5]));
                }

            }



            // The base combo setup runs after these lists are filled.
            base.SetComboxItems();
        }

        /// <summary>
        /// Rebuilds cbxTZ when the feature type changes, using the same four branches as
        /// SetComboxItems. An unrecognised type leaves cbxTZ untouched, and cbxGYFL is not rebuilt
        /// here.
        /// </summary>
        protected void cbxTZLX_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxTZLX.SelectedValue.Trim() == "线缆特性")
            {
                cbxTZ.ClearItems();
                cbxTZ.Items.Add(new ListItem("N-", "N-"));
                cbxTZ.Items.Add(new ListItem("NH-", "NH-"));
            }
            else if (cbxTZLX.SelectedValue.Trim() == "铠装外护")
            {
                TComboBox.SetComboBox("DBERP", cbxTZ, "select distinct rtrim(XLXHB_KZCLID)||XLXHB_WHCLID as ID,rtrim(XLXHB_KZCLID)||XLXHB_WHCLID as Name from XLXHB " + " order by ID ", false);
            }
            else if (cbxTZLX.SelectedValue.Trim() == "标准工序")
            {
                cbxTZ.ClearItems();
                cbxTZ.Items.Add(new ListItem("铝塑复合带屏蔽", "3-50-03"));
                cbxTZ.Items.Add(new ListItem("铜丝疏绕屏蔽", "3-50-04"));
            }
            else if (cbxTZLX.SelectedValue.Trim() == "报价材料")
            {
                cbxTZ.ClearItems();
                cbxTZ.Items.Add(new ListItem("尼龙护套料", "N-2"));
            }
        }
        private void InitControls()
        {
            // Runs only on the first request, from Page_Load.
            txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");

        }


        /// <summary>
        /// 设置特征依据lbale
        /// </summary>
        private void SetTJYZLable()
        {
            // Each TJYZList entry of the form BJnn|caption sets label n to the caption with (X)
            // removed and a full-width colon appended. It also sets box n's decimal places: 2 for
            // an entry ending in (%) or (元), 4 for one ending in (X), otherwise unchanged. For
            // example, BJ03|Rate(%) gives label 3 the text Rate(%)： and box 3 two decimals.
            string szTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] TJYZList = szTJYZList.Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string szTmp = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    // Both controls are looked up for every entry and every index, even when the
                    // entry does not match. The casts assume all twenty pairs exist.
                    gtNumTextBox Tjyz_txtTJYZ = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel Tjyz_lblTJYZ = (gtLabel)this.Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (TJYZList[i].StartsWith(szTmp))
                    {
                        // Replace removes every occurrence of the prefix and of (X) in the entry,
                        // not only the leading or trailing one.
                        string szLabelCaption = TJYZList[i].Replace(szTmp, "").Replace("(X)", "") + "：";
                        Tjyz_lblTJYZ.Text = szLabelCaption;

                        // The suffix test uses the full entry, so (%) and (元) stay in the caption
                        // while (X) is removed from it.
                        if (TJYZList[i].EndsWith("(%)") || TJYZList[i].EndsWith("(元)"))
                        {
                            Tjyz_txtTJYZ.DecimalPlaces = 2;
                        }
                        else if (TJYZList[i].EndsWith("(X)"))
                        {
                            Tjyz_txtTJYZ.DecimalPlaces = 4;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Looks up the name for one XLYSB ID through a bound parameter. It returns the trimmed
        /// XLYSB_XLYSMC of the first row, or an empty string when no row matches.
        /// </summary>
        private string getYSMC(string sYSID)
        {
            string szResult = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLdb = new SqlBuilder(Database);

            SQLdb.Clear();
            SQLdb.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where XLYSB_XLYSID = :pXLYSID ");
            SQLdb.ParamByName("pXLYSID").Value = sYSID;
            DataSet getDS = Database.OpenDataSet(SQLdb);
            if (getDS.Tables[0].Rows.Count > 0)
            {
                szResult = getDS.Tables[0].Rows[0]["XLYSB_XLYSMC"].ToString().Trim();
            }
            return szResult;
        }
        /// <summary>
        /// Builds the category table once, before the class is first used, in a local array that is
        /// assigned to ArrGYFL only at the end. The readonly field therefore never holds a partly
        /// filled table.
        /// </summary>
        static CableFeaturePricingPage()
        {
            // The row count comes from CategoryCount, and indexes 0 to 166 are filled below.
            // Adding a category means raising CategoryCount and adding a row at the next index.
            string[,] tempGYFL = new string[CategoryCount, 7];
            // Row order here is the order in which the categories appear in the combo box.
            tempGYFL[0, 0] = "CGY001"; tempGYFL[0, 1] = "超高压线缆"; tempGYFL[0, 2] = "ArrGYPZQD"; tempGYFL[0, 3] = "ArrCGYCS";
            tempGYFL[0, 4] = "101457005"; tempGYFL[0, 5] = "CGYDL"; tempGYFL[0, 6] = "XLDGY018";
            tempGYFL[1, 0] = "ZY001"; tempGYFL[1, 1] = "中压线缆"; tempGYFL[1, 2] = "ArrZYGYPZQD"; tempGYFL[1, 3] = "ArrZYCS";
            tempGYFL[1, 4] = "101457006"; tempGYFL[1, 5] = "ZYDL"; tempGYFL[1, 6] = "XLDZY018";
            tempGYFL[2, 0] = "DY001"; tempGYFL[2, 1] = "低压线缆（无屏蔽）"; tempGYFL[2, 2] = "ArrDYGYPZQD"; tempGYFL[2, 3] = "ArrDYCS";
            tempGYFL[2, 4] = "101457007"; tempGYFL[2, 5] = "DYWPPDL"; tempGYFL[2, 6] = "XLDDY018";
            tempGYFL[3, 0] = "DY002"; tempGYFL[3, 1] = "低压线缆（有屏蔽）"; tempGYFL[3, 2] = "ArrDY002GYPZQD"; tempGYFL[3, 3] = "ArrDY002CS";
            tempGYFL[3, 4] = "101457008"; tempGYFL[3, 5] = "DYYPPDL"; tempGYFL[3, 6] = "XLDDY028";
            tempGYFL[4, 0] = "DX001"; tempGYFL[4, 1] = "不带护套布电线"; tempGYFL[4, 2] = "ArrDX001GYPZQD"; tempGYFL[4, 3] = "ArrDX001CS";
            tempGYFL[4, 4] = "101457009"; tempGYFL[4, 5] = "WHTBDX"; tempGYFL[4, 6] = "XLDDX018";
            tempGYFL[5, 0] = "DX002"; tempGYFL[5, 1] = "对绞软电线工艺"; tempGYFL[5, 2] = "ArrDX002GYPZQD"; tempGYFL[5, 3] = "ArrDX002CS";
            tempGYFL[5, 4] = "101457010"; tempGYFL[5, 5] = "WHTDJRDX"; tempGYFL[5, 6] = "XLDDX028";
            tempGYFL[6, 0] = "DX003"; tempGYFL[6, 1] = "不带护套软电线"; tempGYFL[6, 2] = "ArrDX003GYPZQD"; tempGYFL[6, 3] = "ArrDX003CS";
            tempGYFL[6, 4] = "101457011"; tempGYFL[6, 5] = "WHTRDX"; tempGYFL[6, 6] = "XLDDX038";
            tempGYFL[7, 0] = "DX004"; tempGYFL[7, 1] = "带护套布电线"; tempGYFL[7, 2] = "ArrDX004GYPZQD"; tempGYFL[7, 3] = "ArrDX004CS";
            tempGYFL[7, 4] = "101457012"; tempGYFL[7, 5] = "YHTBDX"; tempGYFL[7, 6] = "XLDDX048";
            tempGYFL[8, 0] = "DX005"; tempGYFL[8, 1] = "带护套软电线"; tempGYFL[8, 2] = "ArrDX005GYPZQD"; tempGYFL[8, 3] = "ArrDX005CS";
            tempGYFL[8, 4] = "101457013"; tempGYFL[8, 5] = "YHTRDX"; tempGYFL[8, 6] = "XLDDX058";
            tempGYFL[9, 0] = "DX006"; tempGYFL[9, 1] = "扁形无护套电线"; tempGYFL[9, 2] = "ArrDX006GYPZQD"; tempGYFL[9, 3] = "ArrDX006CS";
            tempGYFL[9, 4] = "101457014"; tempGYFL[9, 5] = "BXWHTDX"; tempGYFL[9, 6] = "XLDDX068";
            tempGYFL[10, 0] = "GF001"; tempGYFL[10, 1] = "光伏电缆"; tempGYFL[10, 2] = "ArrGFGYPZQD"; tempGYFL[10, 3] = "ArrGFCS";
            tempGYFL[10, 4] = "101457015"; tempGYFL[10, 5] = "GFDL"; tempGYFL[10, 6] = "XLDGF018";
            tempGYFL[11, 0] = "KZ001"; tempGYFL[11, 1] = "控制线缆"; tempGYFL[11, 2] = "ArrKZ001GYPZQD"; tempGYFL[11, 3] = "ArrKZ001CS";
            tempGYFL[11, 4] = "101457016"; tempGYFL[11, 5] = "KZDL"; tempGYFL[11, 6] = "XLDKZ018";
            tempGYFL[12, 0] = "JKJY001"; tempGYFL[12, 1] = "架空绝缘线"; tempGYFL[12, 2] = "ArrJKJY001GYPZQD"; tempGYFL[12, 3] = "ArrJKJY001CS";
            tempGYFL[12, 4] = "101457017"; tempGYFL[12, 5] = "JKJYDL"; tempGYFL[12, 6] = "XLDJK018";
            tempGYFL[13, 0] = "JSJ001"; tempGYFL[13, 1] = "计算机线缆"; tempGYFL[13, 2] = "ArrJSJ001GYPZQD"; tempGYFL[13, 3] = "ArrJSJ001CS";
            tempGYFL[13, 4] = "101457018"; tempGYFL[13, 5] = "JSJDL"; tempGYFL[13, 6] = "XLDJS018";
            tempGYFL[14, 0] = "FH001"; tempGYFL[14, 1] = "柔性防火电缆"; tempGYFL[14, 2] = "ArrFH001GYPZQD"; tempGYFL[14, 3] = "ArrFH001CS";
            tempGYFL[14, 4] = "101457023"; tempGYFL[14, 5] = "FHDL"; tempGYFL[14, 6] = "XLDFH018";
            tempGYFL[15, 0] = "GSDL001"; tempGYFL[15, 1] = "高寿命低压电力电缆"; tempGYFL[15, 2] = "ArrGSDL001GYPZQD"; tempGYFL[15, 3] = "ArrGSDL001CS";
            tempGYFL[15, 4] = "101457025"; tempGYFL[15, 5] = "GSMDYDL"; tempGYFL[15, 6] = "XLDGS018";
            tempGYFL[16, 0] = "GSDX001"; tempGYFL[16, 1] = "高寿命电线"; tempGYFL[16, 2] = "ArrGSDX001GYPZQD"; tempGYFL[16, 3] = "ArrGSDX001CS";
            tempGYFL[16, 4] = "101457026"; tempGYFL[16, 5] = "GSMDX"; tempGYFL[16, 6] = "XLDGS028";
            tempGYFL[17, 0] = "NRDX001"; tempGYFL[17, 1] = "耐热交联聚烯烃电线"; tempGYFL[17, 2] = "ArrNRDX001GYPZQD"; tempGYFL[17, 3] = "ArrNRDX001CS";
            tempGYFL[17, 4] = "101457027"; tempGYFL[17, 5] = "NRJLDX"; tempGYFL[17, 6] = "XLDNR018";

            tempGYFL[18, 0] = "FH002"; tempGYFL[18, 1] = "云母带矿物绝缘波纹铜护套电缆"; tempGYFL[18, 2] = "ArrFH002GYPZQD"; tempGYFL[18, 3] = "ArrFH002CS";
            tempGYFL[18, 4] = "101457028"; tempGYFL[18, 5] = "YMDKWJYDL"; tempGYFL[18, 6] = "XLDFH028";

            tempGYFL[19, 0] = "FH003"; tempGYFL[19, 1] = "额定电压750V及以下矿物绝缘电缆"; tempGYFL[19, 2] = "ArrFH003GYPZQD"; tempGYFL[19, 3] = "ArrFH003CS";
            tempGYFL[19, 4] = "101457029"; tempGYFL[19, 5] = "KWJYDL"; tempGYFL[19, 6] = "XLDFH038";

            tempGYFL[20, 0] = "FH004"; tempGYFL[20, 1] = "金属护套无机矿物绝缘电缆"; tempGYFL[20, 2] = "ArrFH004GYPZQD"; tempGYFL[20, 3] = "ArrFH004CS";
            tempGYFL[20, 4] = "101457030"; tempGYFL[20, 5] = "WJKWJYDL"; tempGYFL[20, 6] = "XLDFH048";

            tempGYFL[21, 0] = "TLSZ001"; tempGYFL[21, 1] = "铁路数字信号电缆"; tempGYFL[21, 2] = "ArrTLSZ001GYPZQD"; tempGYFL[21, 3] = "ArrTLSZ001CS";
            tempGYFL[21, 4] = "101457031"; tempGYFL[21, 5] = "TLSZXHDL"; tempGYFL[21, 6] = "XLDTL018";

            tempGYFL[22, 0] = "DYBP001"; tempGYFL[22, 1] = "低压变频电缆"; tempGYFL[22, 2] = "ArrDYBP001GYPZQD"; tempGYFL[22, 3] = "ArrDYBP001CS";
            tempGYFL[22, 4] = "101457032"; tempGYFL[22, 5] = "DYBPDL"; tempGYFL[22, 6] = "XLDBP018";

            tempGYFL[23, 0] = "ZYBP001"; tempGYFL[23, 1] = "中压变频电缆"; tempGYFL[23, 2] = "ArrZYBP001GYPZQD"; tempGYFL[23, 3] = "ArrZYBP001CS";
            tempGYFL[23, 4] = "101457033"; tempGYFL[23, 5] = "ZYBPDL"; tempGYFL[23, 6] = "XLDBP028";

            tempGYFL[24, 0] = "TLXH001"; tempGYFL[24, 1] = "铁路信号电缆"; tempGYFL[24, 2] = "ArrTLXH001GYPZQD"; tempGYFL[24, 3] = "ArrTLXH001CS";
            tempGYFL[24, 4] = "101457034"; tempGYFL[24, 5] = "TLXHDL"; tempGYFL[24, 6] = "XLDTL028";

            tempGYFL[25, 0] = "TLYDQ001"; tempGYFL[25, 1] = "应答器数据传输电缆"; tempGYFL[25, 2] = "ArrTLYDQ001GYPZQD"; tempGYFL[25, 3] = "ArrTLYDQ001CS";
            tempGYFL[25, 4] = "101457035"; tempGYFL[25, 5] = "TLYDQDL"; tempGYFL[25, 6] = "XLDTL038";

            tempGYFL[26, 0] = "TLJZ001"; tempGYFL[26, 1] = "铁路列车计轴综合信号电缆"; tempGYFL[26, 2] = "ArrTLJZ001GYPZQD"; tempGYFL[26, 3] = "ArrTLJZ001CS";
            tempGYFL[26, 4] = "101457036"; tempGYFL[26, 5] = "TLJZDL"; tempGYFL[26, 6] = "XLDTL048";

            tempGYFL[27, 0] = "TLZH001"; tempGYFL[27, 1] = "铁路综合屏蔽信号电缆"; tempGYFL[27, 2] = "ArrTLZH001GYPZQD"; tempGYFL[27, 3] = "ArrTLZH001CS";
            tempGYFL[27, 4] = "101457037"; tempGYFL[27, 5] = "TLZHDL"; tempGYFL[27, 6] = "XLDTL058";

            tempGYFL[28, 0] = "TLDC001"; tempGYFL[28, 1] = "铁路长途对称通信电缆"; tempGYFL[28, 2] = "ArrTLDC001GYPZQD"; tempGYFL[28, 3] = "ArrTLDC001CS";
            tempGYFL[28, 4] = "101457038"; tempGYFL[28, 5] = "TLDCDL"; tempGYFL[28, 6] = "XLDTL068";

            tempGYFL[29, 0] = "SJL001"; tempGYFL[29, 1] = "数字通信用水平对绞电缆"; tempGYFL[29, 2] = "ArrSJL001GYPZQD"; tempGYFL[29, 3] = "ArrSJL001CS";
            tempGYFL[29, 4] = "101457039"; tempGYFL[29, 5] = "SZTXDL"; tempGYFL[29, 6] = "XLDSJ018";

            tempGYFL[30, 0] = "ZRRDL001"; tempGYFL[30, 1] = "通信电源用阻燃耐火软电缆"; tempGYFL[30, 2] = "ArrZRRDL001GYPZQD"; tempGYFL[30, 3] = "ArrZRRDL001CS";
            tempGYFL[30, 4] = "101457040"; tempGYFL[30, 5] = "TXZRNHDL"; tempGYFL[30, 6] = "XLDRDL018";

            tempGYFL[31, 0] = "KZ002"; tempGYFL[31, 1] = "企业标准控制电缆"; tempGYFL[31, 2] = ""; tempGYFL[31, 3] = "";
            tempGYFL[31, 4] = "101457041"; tempGYFL[31, 5] = "KZDLQB"; tempGYFL[31, 6] = "XLDKZ028";

            tempGYFL[32, 0] = "KZ003"; tempGYFL[32, 1] = "氟塑料控制电缆"; tempGYFL[32, 2] = ""; tempGYFL[32, 3] = "";
            tempGYFL[32, 4] = "101457042"; tempGYFL[32, 5] = "KZDLFSL"; tempGYFL[32, 6] = "XLDKZ038";

            tempGYFL[33, 0] = "KZ004"; tempGYFL[33, 1] = "硅橡胶控制电缆"; tempGYFL[33, 2] = ""; tempGYFL[33, 3] = "";
            tempGYFL[33, 4] = "101457043"; tempGYFL[33, 5] = "KZDLGXJ"; tempGYFL[33, 6] = "XLDKZ048";

            tempGYFL[34, 0] = "JSJ002"; tempGYFL[34, 1] = "耐高温计算机电缆"; tempGYFL[34, 2] = ""; tempGYFL[34, 3] = "";
            tempGYFL[34, 4] = "101457044"; tempGYFL[34, 5] = "JSJDLNGW"; tempGYFL[34, 6] = "XLDJS028";

            tempGYFL[35, 0] = "DHJ001"; tempGYFL[35, 1] = "电焊机电缆"; tempGYFL[35, 2] = ""; tempGYFL[35, 3] = "";
            tempGYFL[35, 4] = "101457045"; tempGYFL[35, 5] = "DHJDL"; tempGYFL[35, 6] = "XLDDHJ018";

            tempGYFL[36, 0] = "TYXT001"; tempGYFL[36, 1] = "通用橡套软电缆"; tempGYFL[36, 2] = ""; tempGYFL[36, 3] = "";
            tempGYFL[36, 4] = "101457046"; tempGYFL[36, 5] = "TYXTRDL"; tempGYFL[36, 6] = "XLDXT018";

            tempGYFL[37, 0] = "LJX"; tempGYFL[37, 1] = "铝绞线"; tempGYFL[37, 2] = "ArrLJX001GYPZQD"; tempGYFL[37, 3] = "ArrLJX001CS";
            tempGYFL[37, 4] = "101457047"; tempGYFL[37, 5] = "LJX001"; tempGYFL[37, 6] = "XLDLJX018";

            tempGYFL[38, 0] = "GXLJX"; tempGYFL[38, 1] = "钢芯铝绞线"; tempGYFL[38, 2] = "ArrLJX002GYPZQD"; tempGYFL[38, 3] = "ArrLJX002CS";
            tempGYFL[38, 4] = "101457048"; tempGYFL[38, 5] = "LJX002"; tempGYFL[38, 6] = "XLDLJX028";

            tempGYFL[39, 0] = "FFGXLJX"; tempGYFL[39, 1] = "防腐型钢芯铝绞线"; tempGYFL[39, 2] = "ArrLJX003GYPZQD"; tempGYFL[39, 3] = "ArrLJX003CS";
            tempGYFL[39, 4] = "101457049"; tempGYFL[39, 5] = "LJX003"; tempGYFL[39, 6] = "XLDLJX038";

            tempGYFL[40, 0] = "KZ005"; tempGYFL[40, 1] = "煤矿用控制电缆"; tempGYFL[40, 2] = "ArrKZ005GYPZQD"; tempGYFL[40, 3] = "ArrKZ005CS";
            tempGYFL[40, 4] = "101457061"; tempGYFL[40, 5] = "MKKZDL"; tempGYFL[40, 6] = "XLDMTKZ018";

            tempGYFL[41, 0] = "CYDY001"; tempGYFL[41, 1] = "船用低压电力电缆"; tempGYFL[41, 2] = ""; tempGYFL[41, 3] = "";
            tempGYFL[41, 4] = ""; tempGYFL[41, 5] = "CYDYDL"; tempGYFL[41, 6] = "XLDCYDY018";

            tempGYFL[42, 0] = "MT001"; tempGYFL[42, 1] = "采煤机软电缆"; tempGYFL[42, 2] = "ArrMT001GYPZQD"; tempGYFL[42, 3] = "ArrMT001CS";
            tempGYFL[42, 4] = "101457051"; tempGYFL[42, 5] = "MKCMJRDL"; tempGYFL[42, 6] = "XLDMT018";

            tempGYFL[43, 0] = "MT002"; tempGYFL[43, 1] = "采煤机屏蔽监视加强型软电缆"; tempGYFL[43, 2] = "ArrMT002GYPZQD"; tempGYFL[43, 3] = "ArrMT002CS";
            tempGYFL[43, 4] = "101457052"; tempGYFL[43, 5] = "MKCMJPBJSRDL"; tempGYFL[43, 6] = "XLDMT028";

            tempGYFL[44, 0] = "MT003"; tempGYFL[44, 1] = "采煤机金属屏蔽软电缆"; tempGYFL[44, 2] = "ArrMT003GYPZQD"; tempGYFL[44, 3] = "ArrMT003CS";
            tempGYFL[44, 4] = "101457053"; tempGYFL[44, 5] = "MKCMJJSPBRDL"; tempGYFL[44, 6] = "XLDMT038";

            tempGYFL[45, 0] = "MT004"; tempGYFL[45, 1] = "移动软电缆"; tempGYFL[45, 2] = "ArrMT004GYPZQD"; tempGYFL[45, 3] = "ArrMT004CS";
            tempGYFL[45, 4] = "101457054"; tempGYFL[45, 5] = "MKYDRDL"; tempGYFL[45, 6] = "XLDMT048";

            tempGYFL[46, 0] = "MT005"; tempGYFL[46, 1] = "移动金属屏蔽监视型软电缆"; tempGYFL[46, 2] = "ArrMT005GYPZQD"; tempGYFL[46, 3] = "ArrMT005CS";
            tempGYFL[46, 4] = "101457055"; tempGYFL[46, 5] = "MKYDJSPBJSRDL"; tempGYFL[46, 6] = "XLDMT058";

            tempGYFL[47, 0] = "MT006"; tempGYFL[47, 1] = "移动屏蔽软电缆"; tempGYFL[47, 2] = "ArrMT006GYPZQD"; tempGYFL[47, 3] = "ArrMT006CS";
            tempGYFL[47, 4] = "101457056"; tempGYFL[47, 5] = "MKYDPBRDL"; tempGYFL[47, 6] = "XLDMT068";

            tempGYFL[48, 0] = "MT007"; tempGYFL[48, 1] = "煤矿用电钻电缆"; tempGYFL[48, 2] = "ArrMT007GYPZQD"; tempGYFL[48, 3] = "ArrMT007CS";
            tempGYFL[48, 4] = "101457057"; tempGYFL[48, 5] = "MKDZDL"; tempGYFL[48, 6] = "XLDMT078";

            tempGYFL[49, 0] = "MT008"; tempGYFL[49, 1] = "煤矿用移动轻型软电缆"; tempGYFL[49, 2] = "ArrMT008GYPZQD"; tempGYFL[49, 3] = "ArrMT008CS";
            tempGYFL[49, 4] = "101457058"; tempGYFL[49, 5] = "MKYDQXRDL"; tempGYFL[49, 6] = "XLDMT088";

            tempGYFL[50, 0] = "MT009"; tempGYFL[50, 1] = "煤矿用矿工帽灯线"; tempGYFL[50, 2] = "ArrMT009GYPZQD"; tempGYFL[50, 3] = "ArrMT009CS";
            tempGYFL[50, 4] = "101457070"; tempGYFL[50, 5] = "MKMDX"; tempGYFL[50, 6] = "XLDMT098";

            tempGYFL[51, 0] = "MT010"; tempGYFL[51, 1] = "煤矿用中压电力电缆"; tempGYFL[51, 2] = "ArrMT010GYPZQD"; tempGYFL[51, 3] = "ArrMT010CS";
            tempGYFL[51, 4] = "101457059"; tempGYFL[51, 5] = "MKDLDL"; tempGYFL[51, 6] = "XLDMT108";

            // Rows 52 and 63 share check key XLDCLGY018 but differ in column 5, so both can be
            // listed under the same check with distinct values.
            tempGYFL[52, 0] = "CLGY001"; tempGYFL[52, 1] = "车辆高压电缆"; tempGYFL[52, 2] = ""; tempGYFL[52, 3] = "";
            tempGYFL[52, 4] = ""; tempGYFL[52, 5] = "CLGYDL"; tempGYFL[52, 6] = "XLDCLGY018";

            tempGYFL[53, 0] = "FN001"; tempGYFL[53, 1] = "风能电缆"; tempGYFL[53, 2] = ""; tempGYFL[53, 3] = "";
            tempGYFL[53, 4] = "101457151"; tempGYFL[53, 5] = "FNDL"; tempGYFL[53, 6] = "XLDFN018";

            tempGYFL[54, 0] = "MT011"; tempGYFL[54, 1] = "煤矿用低压电力电缆"; tempGYFL[54, 2] = "ArrMT011GYPZQD"; tempGYFL[54, 3] = "ArrMT011CS";
            tempGYFL[54, 4] = "101457060"; tempGYFL[54, 5] = "MKDYDLDL"; tempGYFL[54, 6] = "XLDMT118";

            tempGYFL[55, 0] = "QYB001"; tempGYFL[55, 1] = "潜油泵电缆"; tempGYFL[55, 2] = "ArrQYB001GYPZQD"; tempGYFL[55, 3] = "ArrQYB001CS";
            tempGYFL[55, 4] = "101457062"; tempGYFL[55, 5] = "QYBDL"; tempGYFL[55, 6] = "XLDQYBDL8";

            tempGYFL[56, 0] = "QCX001"; tempGYFL[56, 1] = "德标汽车低压线"; tempGYFL[56, 2] = "ArrQCX001GYPZQD"; tempGYFL[56, 3] = "ArrQCX001CS";
            tempGYFL[56, 4] = "101457087"; tempGYFL[56, 5] = "DBQCDYX"; tempGYFL[56, 6] = "XLDQCDY018";

            tempGYFL[57, 0] = "QCCD001"; tempGYFL[57, 1] = "电动汽车充电用电缆工艺"; tempGYFL[57, 2] = "ArrQCCD001GYPZQD"; tempGYFL[57, 3] = "ArrQCCD001CS";
            tempGYFL[57, 4] = "101457088"; tempGYFL[57, 5] = "DDQCCDYDL"; tempGYFL[57, 6] = "XLDQCCD018";

            tempGYFL[58, 0] = "JCX001"; tempGYFL[58, 1] = "低压轨道交通车辆电缆工艺"; tempGYFL[58, 2] = "ArrJCX001GYPZQD"; tempGYFL[58, 3] = "ArrJCX001CS";
            tempGYFL[58, 4] = "101457063"; tempGYFL[58, 5] = "DYGDJTDL"; tempGYFL[58, 6] = "XLDGDCL018";

            tempGYFL[59, 0] = "JCX002"; tempGYFL[59, 1] = "动车组第二类型低烟无卤标准壁电缆工艺"; tempGYFL[59, 2] = "ArrJCX002GYPZQD"; tempGYFL[59, 3] = "ArrJCX002CS";
            tempGYFL[59, 4] = "101457064"; tempGYFL[59, 5] = "DCZDEDL"; tempGYFL[59, 6] = "XLDGDCL028";

            tempGYFL[60, 0] = "JCX003"; tempGYFL[60, 1] = "铁路客车用电线电缆工艺"; tempGYFL[60, 2] = "ArrJCX003GYPZQD"; tempGYFL[60, 3] = "ArrJCX003CS";
            tempGYFL[60, 4] = "101457065"; tempGYFL[60, 5] = "TLKCYDL"; tempGYFL[60, 6] = "XLDGDCL038";

            tempGYFL[61, 0] = "JCX004"; tempGYFL[61, 1] = "低烟无卤标准壁电缆工艺"; tempGYFL[61, 2] = "ArrJCX004GYPZQD"; tempGYFL[61, 3] = "ArrJCX004CS";
            tempGYFL[61, 4] = "101457066"; tempGYFL[61, 5] = "DCZBZBDL"; tempGYFL[61, 6] = "XLDGDCL048";

            tempGYFL[62, 0] = "JZX001"; tempGYFL[62, 1] = "家装环保电线工艺"; tempGYFL[62, 2] = "ArrJZX001GYPZQD"; tempGYFL[62, 3] = "ArrJZX001CS";
            tempGYFL[62, 4] = "101457067"; tempGYFL[62, 5] = "JZHBDX"; tempGYFL[62, 6] = "XLDHBDX018";
            tempGYFL[63, 0] = "CLGY001"; tempGYFL[63, 1] = "车辆高压电缆工艺"; tempGYFL[63, 2] = "ArrCLGY001GYPZQD"; tempGYFL[63, 3] = "ArrCLGY001CS";
            tempGYFL[63, 4] = "101457068"; tempGYFL[63, 5] = "CLGY001"; tempGYFL[63, 6] = "XLDCLGY018";
            tempGYFL[64, 0] = "SJJ001"; tempGYFL[64, 1] = "升降机电缆工艺"; tempGYFL[64, 2] = "ArrSJJ001GYPZQD"; tempGYFL[64, 3] = "ArrSJJ001CS";
            tempGYFL[64, 4] = "101457069"; tempGYFL[64, 5] = "SJJDL"; tempGYFL[64, 6] = "XLDSJJ018";
            tempGYFL[65, 0] = "MKTX001"; tempGYFL[65, 1] = "煤矿用通信电缆"; tempGYFL[65, 2] = ""; tempGYFL[65, 3] = "";
            tempGYFL[65, 4] = ""; tempGYFL[65, 5] = "MKTXDL"; tempGYFL[65, 6] = "XLDMTTX018";
            tempGYFL[66, 0] = "GF002"; tempGYFL[66, 1] = "铝合金光伏电缆工艺"; tempGYFL[66, 2] = "ArrGFLHJGYPZQD"; tempGYFL[66, 3] = "ArrGFLHJCS";
            tempGYFL[66, 4] = "101457071"; tempGYFL[66, 5] = "GFLHJDL"; tempGYFL[66, 6] = "XLDGF028";
            tempGYFL[67, 0] = "DJYJX001"; tempGYFL[67, 1] = "电机引接线工艺"; tempGYFL[67, 2] = "ArrDJYJX001GYPZQD"; tempGYFL[67, 3] = "ArrDJYJX001CS";
            tempGYFL[67, 4] = "101457072"; tempGYFL[67, 5] = "DJYJX"; tempGYFL[67, 6] = "XLDYJX018";
            // Same column 5 value and check key as row 41.
            tempGYFL[68, 0] = "CYDY001"; tempGYFL[68, 1] = "船用低压电力电缆工艺"; tempGYFL[68, 2] = "ArrCYDY001GYPZQD"; tempGYFL[68, 3] = "ArrCYDY001CS";
            tempGYFL[68, 4] = "101457073"; tempGYFL[68, 5] = "CYDYDL"; tempGYFL[68, 6] = "XLDCYDY018";
            // Same column 5 value and check key as row 65.
            tempGYFL[69, 0] = "MKTX001"; tempGYFL[69, 1] = "煤矿用通信电缆工艺"; tempGYFL[69, 2] = "ArrMKTX001GYPZQD"; tempGYFL[69, 3] = "ArrMKTX001CS";
            tempGYFL[69, 4] = "101457074"; tempGYFL[69, 5] = "MKTXDL"; tempGYFL[69, 6] = "XLDMTTX018";
            tempGYFL[70, 0] = "TL001"; tempGYFL[70, 1] = "拖链电缆工艺"; tempGYFL[70, 2] = "ArrTL001GYPZQD"; tempGYFL[70, 3] = "ArrTL001CS";
            tempGYFL[70, 4] = "101457075"; tempGYFL[70, 5] = "TLDL"; tempGYFL[70, 6] = "XLDTLDL018";
            tempGYFL[71, 0] = "BDL001"; tempGYFL[71, 1] = "扁电缆工艺"; tempGYFL[71, 2] = "ArrBDL001GYPZQD"; tempGYFL[71, 3] = "ArrBDL001CS";
            tempGYFL[71, 4] = "101457076"; tempGYFL[71, 5] = "BXYDRDL"; tempGYFL[71, 6] = "XLDBDL018";
            tempGYFL[72, 0] = "YDXT001"; tempGYFL[72, 1] = "移动橡套卷筒电缆工艺"; tempGYFL[72, 2] = "ArrYDXT001GYPZQD"; tempGYFL[72, 3] = "ArrYDXT001CS";
            tempGYFL[72, 4] = "101457077"; tempGYFL[72, 5] = "YDXTDL"; tempGYFL[72, 6] = "XLDYDXT018";
            tempGYFL[73, 0] = "DGJ001"; tempGYFL[73, 1] = "盾构机用软电缆工艺"; tempGYFL[73, 2] = "ArrDGJ001GYPZQD"; tempGYFL[73, 3] = "ArrDGJ001CS";
            tempGYFL[73, 4] = "101457078"; tempGYFL[73, 5] = "DGJRDL"; tempGYFL[73, 6] = "XLDDGJ018";
            tempGYFL[74, 0] = "CYZY001"; tempGYFL[74, 1] = "船用中压电力电缆工艺"; tempGYFL[74, 2] = "ArrCYZY001GYPZQD"; tempGYFL[74, 3] = "ArrCYZY001CS";
            tempGYFL[74, 4] = "101457079"; tempGYFL[74, 5] = "CYZYDL"; tempGYFL[74, 6] = "XLDCYZY018";
            tempGYFL[75, 0] = "CYKZ001"; tempGYFL[75, 1] = "船用控制电缆工艺"; tempGYFL[75, 2] = "ArrCYKZ001GYPZQD"; tempGYFL[75, 3] = "ArrCYKZ001CS";
            tempGYFL[75, 4] = "101457080"; tempGYFL[75, 5] = "CYKZDL"; tempGYFL[75, 6] = "XLDCYKZ018";
            tempGYFL[76, 0] = "CYYB001"; tempGYFL[76, 1] = "船用仪表电缆工艺"; tempGYFL[76, 2] = "ArrCYYB001GYPZQD"; tempGYFL[76, 3] = "ArrCYYB001CS";
            tempGYFL[76, 4] = "101457081"; tempGYFL[76, 5] = "CYYBDL"; tempGYFL[76, 6] = "XLDCYYB018";
            tempGYFL[77, 0] = "CYBDX001"; tempGYFL[77, 1] = "船用电线工艺"; tempGYFL[77, 2] = ""; tempGYFL[77, 3] = "";
            tempGYFL[77, 4] = "101457082"; tempGYFL[77, 5] = "CYBDX"; tempGYFL[77, 6] = "XLDCYDX018";
            tempGYFL[78, 0] = "JYZY001"; tempGYFL[78, 1] = "舰用中压电力电缆工艺"; tempGYFL[78, 2] = "ArrJYZY001GYPZQD"; tempGYFL[78, 3] = "ArrJYZY001CS";
            tempGYFL[78, 4] = "101457083"; tempGYFL[78, 5] = "JYZYDL"; tempGYFL[78, 6] = "XLDJYZY018";
            tempGYFL[79, 0] = "JYDY001"; tempGYFL[79, 1] = "舰用低压电力电缆工艺"; tempGYFL[79, 2] = "ArrJYDY001GYPZQD"; tempGYFL[79, 3] = "ArrJYDY001CS";
            tempGYFL[79, 4] = "101457084"; tempGYFL[79, 5] = "JYDYDL"; tempGYFL[79, 6] = "XLDJYDY018";
            tempGYFL[80, 0] = "JYTX001"; tempGYFL[80, 1] = "舰用通信电缆工艺"; tempGYFL[80, 2] = "ArrJYTX001GYPZQD"; tempGYFL[80, 3] = "ArrJYTX001CS";
            tempGYFL[80, 4] = "101457085"; tempGYFL[80, 5] = "JYTXDL"; tempGYFL[80, 6] = "XLDJYTX018";
            tempGYFL[81, 0] = "JYKZ001"; tempGYFL[81, 1] = "舰用控制电缆工艺"; tempGYFL[81, 2] = "ArrJYKZ001GYPZQD"; tempGYFL[81, 3] = "ArrJYKZ001CS";
            tempGYFL[81, 4] = "101457086"; tempGYFL[81, 5] = "JYKZDL"; tempGYFL[81, 6] = "XLDJYKZ018";

            tempGYFL[82, 0] = "CYZYBP01"; tempGYFL[82, 1] = "船用中压变频电力电缆工艺"; tempGYFL[82, 2] = "ArrCYZYBP01GYPZQD"; tempGYFL[82, 3] = "ArrCYZYBP01CS";
            tempGYFL[82, 4] = "101457089"; tempGYFL[82, 5] = "CYZYBPDL"; tempGYFL[82, 6] = "XLDCYBP018";
            tempGYFL[83, 0] = "CYZYBP02"; tempGYFL[83, 1] = "船用低压变频电力电缆工艺"; tempGYFL[83, 2] = "ArrCYZYBP02GYPZQD"; tempGYFL[83, 3] = "ArrCYZYBP02CS";
            tempGYFL[83, 4] = "101457090"; tempGYFL[83, 5] = "CYDYBPDL"; tempGYFL[83, 6] = "XLDCYBP028";
            tempGYFL[84, 0] = "HYGC01"; tempGYFL[84, 1] = "海洋工程低压电力电缆工艺"; tempGYFL[84, 2] = "ArrHYGC01GYPZQD"; tempGYFL[84, 3] = "ArrHYGC01CS";
            tempGYFL[84, 4] = "101457091"; tempGYFL[84, 5] = "HYGCDYDL"; tempGYFL[84, 6] = "XLDHYDY018";
            tempGYFL[85, 0] = "HYGC02"; tempGYFL[85, 1] = "海洋工程通信电缆工艺"; tempGYFL[85, 2] = "ArrHYGC02GYPZQD"; tempGYFL[85, 3] = "ArrHYGC02CS";
            tempGYFL[85, 4] = "101457092"; tempGYFL[85, 5] = "HYGCTXDL"; tempGYFL[85, 6] = "XLDHYTX018";
            tempGYFL[86, 0] = "LJX004"; tempGYFL[86, 1] = "铝合金绞线工艺"; tempGYFL[86, 2] = "ArrLJX004GYPZQD"; tempGYFL[86, 3] = "ArrLJX004CS";
            tempGYFL[86, 4] = "101457093"; tempGYFL[86, 5] = "LJX004"; tempGYFL[86, 6] = "XLDLJX048";
            tempGYFL[87, 0] = "LJX005"; tempGYFL[87, 1] = "钢芯铝合金绞线工艺"; tempGYFL[87, 2] = "ArrLJX005GYPZQD"; tempGYFL[87, 3] = "ArrLJX005CS";
            tempGYFL[87, 4] = "101457094"; tempGYFL[87, 5] = "LJX005"; tempGYFL[87, 6] = "XLDLJX058";
            tempGYFL[88, 0] = "LJX006"; tempGYFL[88, 1] = "铝合金芯铝绞线工艺"; tempGYFL[88, 2] = "ArrLJX006GYPZQD"; tempGYFL[88, 3] = "ArrLJX006CS";
            tempGYFL[88, 4] = "101457095"; tempGYFL[88, 5] = "LJX006"; tempGYFL[88, 6] = "XLDLJX068";
            tempGYFL[89, 0] = "LJX007"; tempGYFL[89, 1] = "铝包钢芯铝绞线工艺"; tempGYFL[89, 2] = "ArrLJX007GYPZQD"; tempGYFL[89, 3] = "ArrLJX007CS";
            tempGYFL[89, 4] = "101457096"; tempGYFL[89, 5] = "LJX007"; tempGYFL[89, 6] = "XLDLJX078";
            tempGYFL[90, 0] = "LJX008"; tempGYFL[90, 1] = "铝包钢芯铝合金绞线工艺"; tempGYFL[90, 2] = "ArrLJX008GYPZQD"; tempGYFL[90, 3] = "ArrLJX008CS";
            tempGYFL[90, 4] = "101457097"; tempGYFL[90, 5] = "LJX008"; tempGYFL[90, 6] = "XLDLJX088";
            tempGYFL[91, 0] = "RBQC01"; tempGYFL[91, 1] = "日标单芯汽车线工艺"; tempGYFL[91, 2] = "ArrRBQC01GYPZQD"; tempGYFL[91, 3] = "ArrRBQC01CS";
            tempGYFL[91, 4] = "101457101"; tempGYFL[91, 5] = "RBQC01"; tempGYFL[91, 6] = "XLDRBQC018";
            tempGYFL[92, 0] = "RBQC02"; tempGYFL[92, 1] = "日标多芯汽车线工艺"; tempGYFL[92, 2] = "ArrRBQC02GYPZQD"; tempGYFL[92, 3] = "ArrRBQC02CS";
            tempGYFL[92, 4] = "101457102"; tempGYFL[92, 5] = "RBQC02"; tempGYFL[92, 6] = "XLDRBQC028";
            tempGYFL[93, 0] = "GBQC01"; tempGYFL[93, 1] = "国标单芯汽车线工艺"; tempGYFL[93, 2] = "ArrGBQC01GYPZQD"; tempGYFL[93, 3] = "ArrGBQC01CS";
            tempGYFL[93, 4] = "101457103"; tempGYFL[93, 5] = "GBQC01"; tempGYFL[93, 6] = "XLDGBQC018";
            tempGYFL[94, 0] = "GBQC02"; tempGYFL[94, 1] = "国标多芯汽车线工艺"; tempGYFL[94, 2] = "ArrGBQC02GYPZQD"; tempGYFL[94, 3] = "ArrGBQC02CS";
            tempGYFL[94, 4] = "101457104"; tempGYFL[94, 5] = "GBQC02"; tempGYFL[94, 6] = "XLDGBQC028";
            tempGYFL[95, 0] = "MBQC01"; tempGYFL[95, 1] = "美标单芯汽车线工艺"; tempGYFL[95, 2] = "ArrMBQC01GYPZQD"; tempGYFL[95, 3] = "ArrMBQC01CS";
            tempGYFL[95, 4] = "101457105"; tempGYFL[95, 5] = "MBQC01"; tempGYFL[95, 6] = "XLDMBQC018";
            tempGYFL[96, 0] = "XNYQC01"; tempGYFL[96, 1] = "新能源单芯汽车线工艺"; tempGYFL[96, 2] = "ArrXNYQC01GYPZQD"; tempGYFL[96, 3] = "ArrXNYQC01CS";
            tempGYFL[96, 4] = "101457106"; tempGYFL[96, 5] = "XNYQC01"; tempGYFL[96, 6] = "XLDXNY018";
            tempGYFL[97, 0] = "XNYQC02"; tempGYFL[97, 1] = "新能源多芯汽车线工艺"; tempGYFL[97, 2] = "ArrXNYQC02GYPZQD"; tempGYFL[97, 3] = "ArrXNYQC02CS";
            tempGYFL[97, 4] = "101457107"; tempGYFL[97, 5] = "XNYQC02"; tempGYFL[97, 6] = "XLDXNY028";
            tempGYFL[98, 0] = "LXDL01"; tempGYFL[98, 1] = "螺旋电缆工艺"; tempGYFL[98, 2] = "ArrLXDL01GYPZQD"; tempGYFL[98, 3] = "ArrLXDL01CS";
            tempGYFL[98, 4] = "101457108"; tempGYFL[98, 5] = "LXDL01"; tempGYFL[98, 6] = "XLDLXDL018";
            tempGYFL[99, 0] = "HTQYBDL"; tempGYFL[99, 1] = "恒远潜油泵电缆"; tempGYFL[99, 2] = "ArrHTQYBDLGYPZQD"; tempGYFL[99, 3] = "ArrHTQYBDLCS";
            tempGYFL[99, 4] = "101457109"; tempGYFL[99, 5] = "HTQYBDL"; tempGYFL[99, 6] = "XLDHTQYBDL8";
            tempGYFL[100, 0] = "DBTXSJCSDL"; tempGYFL[100, 1] = "德标通讯及数据传输用电缆工艺"; tempGYFL[100, 2] = "ArrDBTXSJCSDLGYPZQD"; tempGYFL[100, 3] = "ArrDBTXSJCSDLCS";
            tempGYFL[100, 4] = "101457110"; tempGYFL[100, 5] = "DBTXSJCSDL"; tempGYFL[100, 6] = "XLDDBTXSJ018";
            tempGYFL[101, 0] = "EN50525"; tempGYFL[101, 1] = "EN50525系列工艺"; tempGYFL[101, 2] = "ArrEN50525GYPZQD"; tempGYFL[101, 3] = "ArrEN50525CS";
            tempGYFL[101, 4] = "101457111"; tempGYFL[101, 5] = "EN50525"; tempGYFL[101, 6] = "XLDEN50525018";
            tempGYFL[102, 0] = "EN50214"; tempGYFL[102, 1] = "EN50214系列扁线工艺"; tempGYFL[102, 2] = "ArrEN50214GYPZQD"; tempGYFL[102, 3] = "ArrEN50214CS";
            tempGYFL[102, 4] = "101457112"; tempGYFL[102, 5] = "EN50214"; tempGYFL[102, 6] = "XLDEN50214018";
            tempGYFL[103, 0] = "EN50618"; tempGYFL[103, 1] = "EN50618系列光伏电缆工艺"; tempGYFL[103, 2] = "ArrEN50618GYPZQD"; tempGYFL[103, 3] = "ArrEN50618CS";
            tempGYFL[103, 4] = "101457113"; tempGYFL[103, 5] = "EN50618"; tempGYFL[103, 6] = "XLDEN50618018";
            tempGYFL[104, 0] = "EN50620"; tempGYFL[104, 1] = "EN50620电动汽车充电电缆工艺"; tempGYFL[104, 2] = "ArrEN50620GYPZQD"; tempGYFL[104, 3] = "ArrEN50620CS";
            tempGYFL[104, 4] = "101457114"; tempGYFL[104, 5] = "EN50620"; tempGYFL[104, 6] = "XLDEN50620018";
            tempGYFL[105, 0] = "OBDYDL"; tempGYFL[105, 1] = "欧标低压电力电缆工艺"; tempGYFL[105, 2] = "ArrOBDYDLGYPZQD"; tempGYFL[105, 3] = "ArrOBDYDLCS";
            tempGYFL[105, 4] = "101457115"; tempGYFL[105, 5] = "OBDYDL"; tempGYFL[105, 6] = "XLDOBDYDL8";
            tempGYFL[106, 0] = "OBDYAZX"; tempGYFL[106, 1] = "欧标电源安装电线工艺"; tempGYFL[106, 2] = "ArrOBDYAZXGYPZQD"; tempGYFL[106, 3] = "ArrOBDYAZXCS";
            tempGYFL[106, 4] = "101457116"; tempGYFL[106, 5] = "OBDYAZX"; tempGYFL[106, 6] = "XLDOBDYAZX8";
            tempGYFL[107, 0] = "ABDYDL"; tempGYFL[107, 1] = "澳标低压电力电缆工艺"; tempGYFL[107, 2] = "ArrABDYDLGYPZQD"; tempGYFL[107, 3] = "ArrABDYDLCS";
            tempGYFL[107, 4] = "101457117"; tempGYFL[107, 5] = "ABDYDL"; tempGYFL[107, 6] = "XLDABDYDL8";
            tempGYFL[108, 0] = "ABKZDL"; tempGYFL[108, 1] = "澳标控制电缆工艺"; tempGYFL[108, 2] = "ArrABKZDLGYPZQD"; tempGYFL[108, 3] = "ArrABKZDLCS";
            tempGYFL[108, 4] = "101457118"; tempGYFL[108, 5] = "ABKZDL"; tempGYFL[108, 6] = "XLDABKZDL8";
            tempGYFL[109, 0] = "UL758"; tempGYFL[109, 1] = "美标UL758电器布线电线电缆工艺"; tempGYFL[109, 2] = "ArrUL758GYPZQD"; tempGYFL[109, 3] = "ArrUL758CS";
            tempGYFL[109, 4] = "101457119"; tempGYFL[109, 5] = "UL758"; tempGYFL[109, 6] = "XLDUL7588";
            tempGYFL[110, 0] = "UL1277"; tempGYFL[110, 1] = "美标UL1277电源和控制托架电缆工艺"; tempGYFL[110, 2] = "ArrUL1277GYPZQD"; tempGYFL[110, 3] = "ArrUL1277CS";
            tempGYFL[110, 4] = "101457120"; tempGYFL[110, 5] = "UL1277"; tempGYFL[110, 6] = "XLDUL12778";
            tempGYFL[111, 0] = "UL62"; tempGYFL[111, 1] = "美标UL62软线及装置线工艺"; tempGYFL[111, 2] = "ArrUL62GYPZQD"; tempGYFL[111, 3] = "ArrUL62CS";
            tempGYFL[111, 4] = "101457121"; tempGYFL[111, 5] = "UL62"; tempGYFL[111, 6] = "XLDUL628";
            tempGYFL[112, 0] = "UL83"; tempGYFL[112, 1] = "美标UL83热塑性绝缘电线电缆工艺"; tempGYFL[112, 2] = "ArrUL83GYPZQD"; tempGYFL[112, 3] = "ArrUL83CS";
            tempGYFL[112, 4] = "101457122"; tempGYFL[112, 5] = "UL83"; tempGYFL[112, 6] = "XLDUL838";
            tempGYFL[113, 0] = "UL44"; tempGYFL[113, 1] = "美标UL44热固性绝缘电线电缆工艺"; tempGYFL[113, 2] = "ArrUL44GYPZQD"; tempGYFL[113, 3] = "ArrUL44CS";
            tempGYFL[113, 4] = "101457123"; tempGYFL[113, 5] = "UL44"; tempGYFL[113, 6] = "XLDUL448";
            tempGYFL[114, 0] = "ANQBDL"; tempGYFL[114, 1] = "安禾企标电缆工艺"; tempGYFL[114, 2] = "ArrANQBDLGYPZQD"; tempGYFL[114, 3] = "ArrANQBDLCS";
            tempGYFL[114, 4] = "101457124"; tempGYFL[114, 5] = "ANQBDL"; tempGYFL[114, 6] = "XLDANQBDL8";
            tempGYFL[115, 0] = "DXAZ001"; tempGYFL[115, 1] = "安装用电线工艺"; tempGYFL[115, 2] = "ArrDXAZ001GYPZQD"; tempGYFL[115, 3] = "ArrDXAZ001CS";
            tempGYFL[115, 4] = "101457125"; tempGYFL[115, 5] = "DXAZ001"; tempGYFL[115, 6] = "XLDDXAZ018";
            tempGYFL[116, 0] = "YSDGDL"; tempGYFL[116, 1] = "影视灯光电缆"; tempGYFL[116, 2] = "ArrYSDGDLGYPZQD"; tempGYFL[116, 3] = "ArrYSDGDLCS";
            tempGYFL[116, 4] = "101457126"; tempGYFL[116, 5] = "YSDGDL"; tempGYFL[116, 6] = "XLDYSDGDL8";
            tempGYFL[117, 0] = "YXX"; tempGYFL[117, 1] = "音响线"; tempGYFL[117, 2] = ""; tempGYFL[117, 3] = "";
            tempGYFL[117, 4] = "101457127"; tempGYFL[117, 5] = "YXX"; tempGYFL[117, 6] = "XLDYXX018";
            tempGYFL[118, 0] = "SPTZ001"; tempGYFL[118, 1] = "射频电缆工艺"; tempGYFL[118, 2] = ""; tempGYFL[118, 3] = "";
            tempGYFL[118, 4] = "101457128"; tempGYFL[118, 5] = "SPTZ001"; tempGYFL[118, 6] = "XLDSPTZ018";
            tempGYFL[119, 0] = "YDDQYRDL"; tempGYFL[119, 1] = "移动电器用软电缆工艺"; tempGYFL[119, 2] = "ArrYDDQYRDLGYPZQD"; tempGYFL[119, 3] = "ArrYDDQYRDLCS";
            tempGYFL[119, 4] = "101457129"; tempGYFL[119, 5] = "YDDQYRDL"; tempGYFL[119, 6] = "XLDRDL028";
            tempGYFL[120, 0] = "MKBPXTRDL"; tempGYFL[120, 1] = "煤矿用变频橡套软电缆工艺"; tempGYFL[120, 2] = "ArrMKBPXTRDLGYPZQD"; tempGYFL[120, 3] = "ArrMKBPXTRDLCS";
            tempGYFL[120, 4] = "101457131"; tempGYFL[120, 5] = "MKBPXTRDL"; tempGYFL[120, 6] = "XLDMTBP018";
            tempGYFL[121, 0] = "HLDYYBXJRDL"; tempGYFL[121, 1] = "泰丰低压乙丙橡胶软电缆"; tempGYFL[121, 2] = "ArrHLDYYBXJRDLGYPZQD"; tempGYFL[121, 3] = "ArrHLDYYBXJRDLCS";
            tempGYFL[121, 4] = "101457132"; tempGYFL[121, 5] = "HLDYYBXJRDL"; tempGYFL[121, 6] = "XLDYBXJ018";
            tempGYFL[122, 0] = "HLZYYBXJRDL"; tempGYFL[122, 1] = "泰丰中压乙丙橡胶软电缆"; tempGYFL[122, 2] = "ArrHLZYYBXJRDLGYPZQD"; tempGYFL[122, 3] = "ArrHLZYYBXJRDLCS";
            tempGYFL[122, 4] = "101457133"; tempGYFL[122, 5] = "HLZYYBXJRDL"; tempGYFL[122, 6] = "XLDYBXJ028";
            tempGYFL[123, 0] = "SCYXTRDL"; tempGYFL[123, 1] = "梭车用金属屏蔽加强型橡套软电缆"; tempGYFL[123, 2] = "ArrSCYXTRDLGYPZQD"; tempGYFL[123, 3] = "ArrSCYXTRDLCS";
            tempGYFL[123, 4] = "101457134"; tempGYFL[123, 5] = "SCYXTRDL"; tempGYFL[123, 6] = "XLDSCYRDL018";
            tempGYFL[124, 0] = "TLGTDX"; tempGYFL[124, 1] = "铁路贯通地线"; tempGYFL[124, 2] = "ArrTLGTDXGYPZQD"; tempGYFL[124, 3] = "ArrTLGTDXCS";
            tempGYFL[124, 4] = "101457135"; tempGYFL[124, 5] = "TLGTDX"; tempGYFL[124, 6] = "XLDGTDX018";
            tempGYFL[125, 0] = "TLLXTZDL"; tempGYFL[125, 1] = "铁路通信漏泄同轴电缆"; tempGYFL[125, 2] = "ArrTLLXTZDLGYPZQD"; tempGYFL[125, 3] = "ArrTLLXTZDLCS";
            tempGYFL[125, 4] = "101457136"; tempGYFL[125, 5] = "TLLXTZDL"; tempGYFL[125, 6] = "XLDLXTZ018";
            tempGYFL[126, 0] = "HDZYDL"; tempGYFL[126, 1] = "核电中压电缆"; tempGYFL[126, 2] = "ArrHDZYDLGYPZQD"; tempGYFL[126, 3] = "ArrHDZYDLCS";
            tempGYFL[126, 4] = "101457137"; tempGYFL[126, 5] = "HDZYDL"; tempGYFL[126, 6] = "XLDHDZY018";
            tempGYFL[127, 0] = "HDDYDL"; tempGYFL[127, 1] = "核电低压电缆"; tempGYFL[127, 2] = "ArrHDDYDLGYPZQD"; tempGYFL[127, 3] = "ArrHDDYDLCS";
            tempGYFL[127, 4] = "101457138"; tempGYFL[127, 5] = "HDDYDL"; tempGYFL[127, 6] = "XLDHDDY018";
            tempGYFL[128, 0] = "HDKZDL"; tempGYFL[128, 1] = "核电站用1E级控制电缆"; tempGYFL[128, 2] = "ArrHDKZDLGYPZQD"; tempGYFL[128, 3] = "ArrHDKZDLCS";
            tempGYFL[128, 4] = "101457139"; tempGYFL[128, 5] = "HD1EKZDL"; tempGYFL[128, 6] = "XLDHDKZ018";
            tempGYFL[129, 0] = "HDCLDL"; tempGYFL[129, 1] = "核电测量电缆"; tempGYFL[129, 2] = "ArrHDCLDLGYPZQD"; tempGYFL[129, 3] = "ArrHDCLDLCS";
            tempGYFL[129, 4] = "101457140"; tempGYFL[129, 5] = "HDCLDL"; tempGYFL[129, 6] = "XLDHDCL018";
            tempGYFL[130, 0] = "HDBCDL"; tempGYFL[130, 1] = "核级补偿电缆"; tempGYFL[130, 2] = "ArrHDBCDLGYPZQD"; tempGYFL[130, 3] = "ArrHDBCDLCS";
            tempGYFL[130, 4] = "101457141"; tempGYFL[130, 5] = "HDBCDL"; tempGYFL[130, 6] = "XLDHDBC018";
            tempGYFL[131, 0] = "JYHDDYDL"; tempGYFL[131, 1] = "舰用核电低压电力电缆"; tempGYFL[131, 2] = "ArrJYHDDYDLGYPZQD"; tempGYFL[131, 3] = "ArrJYHDDYDLCS";
            tempGYFL[131, 4] = "101457142"; tempGYFL[131, 5] = "JYHDDYDL"; tempGYFL[131, 6] = "XLDJYHDDY018";
            tempGYFL[132, 0] = "JYHDKZDL"; tempGYFL[132, 1] = "舰用核电控制电缆"; tempGYFL[132, 2] = "ArrJYHDKZDLGYPZQD"; tempGYFL[132, 3] = "ArrJYHDKZDLCS";
            tempGYFL[132, 4] = "101457143"; tempGYFL[132, 5] = "JYHDKZDL"; tempGYFL[132, 6] = "XLDJYHDKZ018";
            tempGYFL[133, 0] = "JYHDTXDL"; tempGYFL[133, 1] = "舰用核电通信电缆"; tempGYFL[133, 2] = "ArrJYHDTXDLGYPZQD"; tempGYFL[133, 3] = "ArrJYHDTXDLCS";
            tempGYFL[133, 4] = "101457144"; tempGYFL[133, 5] = "JYHDTXDL"; tempGYFL[133, 6] = "XLDJYHDTX018";
            tempGYFL[134, 0] = "FSLDYWPPDL"; tempGYFL[134, 1] = "氟塑料绝缘电力电缆"; tempGYFL[134, 2] = "ArrFSLDYWPPDLGYPZQD"; tempGYFL[134, 3] = "ArrFSLDYWPPDLCS";
            tempGYFL[134, 4] = "101457146"; tempGYFL[134, 5] = "FSLDYWPPDL"; tempGYFL[134, 6] = "XLDDY038";
            tempGYFL[135, 0] = "FSLDYYPPDL"; tempGYFL[135, 1] = "氟塑料绝缘有屏蔽电力电缆"; tempGYFL[135, 2] = "ArrFSLDYYPPDLGYPZQD"; tempGYFL[135, 3] = "ArrFSLDYYPPDLCS";
            tempGYFL[135, 4] = "101457147"; tempGYFL[135, 5] = "FSLDYYPPDL"; tempGYFL[135, 6] = "XLDDY048";
            tempGYFL[136, 0] = "GXJDYWPPDL"; tempGYFL[136, 1] = "硅橡胶绝缘电力电缆"; tempGYFL[136, 2] = "ArrGXJDYWPPDLGYPZQD"; tempGYFL[136, 3] = "ArrGXJDYWPPDLCS";
            tempGYFL[136, 4] = "101457148"; tempGYFL[136, 5] = "GXJDYWPPDL"; tempGYFL[136, 6] = "XLDDY058";
            tempGYFL[137, 0] = "GXJDYYPPDL"; tempGYFL[137, 1] = "硅橡胶绝缘有屏蔽电力电缆"; tempGYFL[137, 2] = "ArrGXJDYYPPDLGYPZQD"; tempGYFL[137, 3] = "ArrGXJDYYPPDLCS";
            tempGYFL[137, 4] = "101457149"; tempGYFL[137, 5] = "GXJDYYPPDL"; tempGYFL[137, 6] = "XLDDY068";
            tempGYFL[138, 0] = "HDYBDX"; tempGYFL[138, 1] = "核电用布电线"; tempGYFL[138, 2] = "ArrHDYBDXGYPZQD"; tempGYFL[138, 3] = "ArrHDYBDXCS";
            tempGYFL[138, 4] = "101457150"; tempGYFL[138, 5] = "HDYBDX"; tempGYFL[138, 6] = "XLDHDBDX018";
            tempGYFL[139, 0] = "CNDL"; tempGYFL[139, 1] = "储能电缆工艺"; tempGYFL[139, 2] = "ArrCNDLGYPZQD"; tempGYFL[139, 3] = "ArrCNDLCS";
            tempGYFL[139, 4] = "101457152"; tempGYFL[139, 5] = "CNDL"; tempGYFL[139, 6] = "XLDCN018";
            tempGYFL[140, 0] = "LJX009"; tempGYFL[140, 1] = "钢绞线工艺"; tempGYFL[140, 2] = "ArrLJX009GYPZQD"; tempGYFL[140, 3] = "ArrLJX009CS";
            tempGYFL[140, 4] = "101457153"; tempGYFL[140, 5] = "LJX009"; tempGYFL[140, 6] = "XLDLJX098";
            tempGYFL[141, 0] = "LJX010"; tempGYFL[141, 1] = "铝包钢绞线工艺"; tempGYFL[141, 2] = "ArrLJX010GYPZQD"; tempGYFL[141, 3] = "ArrLJX010CS";
            tempGYFL[141, 4] = "101457154"; tempGYFL[141, 5] = "LJX010"; tempGYFL[141, 6] = "XLDLJX108";
            tempGYFL[142, 0] = "BCDL"; tempGYFL[142, 1] = "补偿电缆工艺"; tempGYFL[142, 2] = "ArrBCDLGYPZQD"; tempGYFL[142, 3] = "ArrBCDLCS";
            tempGYFL[142, 4] = "101457155"; tempGYFL[142, 5] = "BCDL"; tempGYFL[142, 6] = "XLDBC018";
            tempGYFL[143, 0] = "LJX011"; tempGYFL[143, 1] = "钢芯耐热铝合金绞线工艺"; tempGYFL[143, 2] = "ArrLJX011GYPZQD"; tempGYFL[143, 3] = "ArrLJX011CS";
            tempGYFL[143, 4] = "101457156"; tempGYFL[143, 5] = "LJX011"; tempGYFL[143, 6] = "XLDLJX118";
            tempGYFL[144, 0] = "LJX012"; tempGYFL[144, 1] = "铝包钢芯耐热铝合金绞线工艺"; tempGYFL[144, 2] = "ArrLJX012GYPZQD"; tempGYFL[144, 3] = "ArrLJX012CS";
            tempGYFL[144, 4] = "101457157"; tempGYFL[144, 5] = "LJX012"; tempGYFL[144, 6] = "XLDLJX128";
            tempGYFL[145, 0] = "LJX013"; tempGYFL[145, 1] = "钢芯高强度耐热铝合金绞线工艺"; tempGYFL[145, 2] = "ArrLJX013GYPZQD"; tempGYFL[145, 3] = "ArrLJX013CS";
            tempGYFL[145, 4] = "101457158"; tempGYFL[145, 5] = "LJX013"; tempGYFL[145, 6] = "XLDLJX138";
            tempGYFL[146, 0] = "LJX014"; tempGYFL[146, 1] = "圆线同心绞铝包殷钢芯铝合金绞线工艺"; tempGYFL[146, 2] = "ArrLJX014GYPZQD"; tempGYFL[146, 3] = "ArrLJX014CS";
            tempGYFL[146, 4] = "101457159"; tempGYFL[146, 5] = "LJX014"; tempGYFL[146, 6] = "XLDLJX148";
            tempGYFL[147, 0] = "LJX015"; tempGYFL[147, 1] = "钢芯耐热铝合金型线绞线工艺"; tempGYFL[147, 2] = "ArrLJX015GYPZQD"; tempGYFL[147, 3] = "ArrLJX015CS";
            tempGYFL[147, 4] = "101457160"; tempGYFL[147, 5] = "LJX015"; tempGYFL[147, 6] = "XLDLJX158";

            tempGYFL[148, 0] = "KBSQBDL"; tempGYFL[148, 1] = "明川企标电缆工艺"; tempGYFL[148, 2] = ""; tempGYFL[148, 3] = "";
            tempGYFL[148, 4] = "101457162"; tempGYFL[148, 5] = "KBSQBDL"; tempGYFL[148, 6] = "XLDKBSQBDL8";
            tempGYFL[149, 0] = "OBZLCDDL"; tempGYFL[149, 1] = "欧标直流充电用电缆工艺"; tempGYFL[149, 2] = ""; tempGYFL[149, 3] = "";
            tempGYFL[149, 4] = "101457163"; tempGYFL[149, 5] = "OBZLCDDL"; tempGYFL[149, 6] = "XLDOBCD018";
            tempGYFL[150, 0] = "OBJLCDDL"; tempGYFL[150, 1] = "欧标交流充电用电缆工艺"; tempGYFL[150, 2] = ""; tempGYFL[150, 3] = "";
            tempGYFL[150, 4] = "101457164"; tempGYFL[150, 5] = "OBJLCDDL"; tempGYFL[150, 6] = "XLDOBCD028";
            tempGYFL[151, 0] = "BYZYDL"; tempGYFL[151, 1] = "瑞和专用电缆工艺"; tempGYFL[151, 2] = "ArrBYZYDLGYPZQD"; tempGYFL[151, 3] = "ArrBYZYDLCS";
            tempGYFL[151, 4] = "101457170"; tempGYFL[151, 5] = "BYZYDL"; tempGYFL[151, 6] = "XLDBYZY018";
            tempGYFL[152, 0] = "HDYBDL"; tempGYFL[152, 1] = "核电仪表电缆工艺"; tempGYFL[152, 2] = "ArrHDYBDLGYPZQD"; tempGYFL[152, 3] = "ArrHDYBDLCS";
            tempGYFL[152, 4] = "101457171"; tempGYFL[152, 5] = "HDYBDL"; tempGYFL[152, 6] = "XLDHDYB018";
            tempGYFL[153, 0] = "HDTXDL"; tempGYFL[153, 1] = "核电通信电缆工艺"; tempGYFL[153, 2] = "ArrHDTXDLGYPZQD"; tempGYFL[153, 3] = "ArrHDTXDLCS";
            tempGYFL[153, 4] = "101457172"; tempGYFL[153, 5] = "HDTXDL"; tempGYFL[153, 6] = "XLDHDTX018";
            tempGYFL[154, 0] = "DQDXDL"; tempGYFL[154, 1] = "电气化铁路27.5kV单相交流交联聚乙烯绝缘电缆工艺"; tempGYFL[154, 2] = "ArrDQDXDLGYPZQD"; tempGYFL[154, 3] = "ArrDQDXDLCS";
            tempGYFL[154, 4] = "101457173"; tempGYFL[154, 5] = "DQDXDL"; tempGYFL[154, 6] = "XLDDQDX018";
            tempGYFL[155, 0] = "DC1500DL"; tempGYFL[155, 1] = "DC1500V直流电缆工艺"; tempGYFL[155, 2] = "ArrDC1500DLGYPZQD"; tempGYFL[155, 3] = "ArrDC1500DLCS";
            tempGYFL[155, 4] = "101457174"; tempGYFL[155, 5] = "DC1500DL"; tempGYFL[155, 6] = "XLDDC1500018";
            tempGYFL[156, 0] = "TXDL"; tempGYFL[156, 1] = "通信电缆工艺"; tempGYFL[156, 2] = "ArrTXDLGYPZQD"; tempGYFL[156, 3] = "ArrTXDLCS";
            tempGYFL[156, 4] = "101457175"; tempGYFL[156, 5] = "TXDL"; tempGYFL[156, 6] = "XLDTX018";
            tempGYFL[157, 0] = "HDTZDL"; tempGYFL[157, 1] = "核电同轴电缆工艺"; tempGYFL[157, 2] = "ArrHDTZDLGYPZQD"; tempGYFL[157, 3] = "ArrHDTZDLCS";
            tempGYFL[157, 4] = "101457176"; tempGYFL[157, 5] = "HDTZDL"; tempGYFL[157, 6] = "XLDHDTZ018";
            tempGYFL[158, 0] = "FSLAZDL"; tempGYFL[158, 1] = "氟塑料安装线"; tempGYFL[158, 2] = "ArrFSLAZDLGYPZQD"; tempGYFL[158, 3] = "ArrFSLAZDLCS";
            tempGYFL[158, 4] = "101457178"; tempGYFL[158, 5] = "FSLAZDL"; tempGYFL[158, 6] = "XLDFSLAZ018";
            tempGYFL[159, 0] = "DFDLZYGY"; tempGYFL[159, 1] = "北辰线业自研工艺"; tempGYFL[159, 2] = ""; tempGYFL[159, 3] = "";
            tempGYFL[159, 4] = "101457177"; tempGYFL[159, 5] = "DFDLZYGY"; tempGYFL[159, 6] = "XLDDFDLZYGY018";

            tempGYFL[160, 0] = "YDYDJJLYXDL"; tempGYFL[160, 1] = "移动用丁腈聚氯乙烯电缆工艺"; tempGYFL[160, 2] = "ArrYDYDJJLYXDLGYPZQD"; tempGYFL[160, 3] = "ArrYDYDJJLYXDLCS";
            tempGYFL[160, 4] = "101457179"; tempGYFL[160, 5] = "YDYDJJLYXDL"; tempGYFL[160, 6] = "XLDYD018";
            tempGYFL[161, 0] = "YDYDJJLYXBDL"; tempGYFL[161, 1] = "移动用丁腈聚氯乙烯扁电缆工艺"; tempGYFL[161, 2] = "ArrYDYDJJLYXBDLGYPZQD"; tempGYFL[161, 3] = "ArrYDYDJJLYXBDLCS";
            tempGYFL[161, 4] = "101457180"; tempGYFL[161, 5] = "YDYDJJLYXBDL"; tempGYFL[161, 6] = "XLDYD028";
            tempGYFL[162, 0] = "YDYTXTRDL"; tempGYFL[162, 1] = "移动用弹性体软电缆工艺"; tempGYFL[162, 2] = "ArrYDYTXTRDLGYPZQD"; tempGYFL[162, 3] = "ArrYDYTXTRDLCS";
            tempGYFL[162, 4] = "101457181"; tempGYFL[162, 5] = "YDYTXTRDL"; tempGYFL[162, 6] = "XLDYD038";

            tempGYFL[163, 0] = "HKHTYHFJHWJYDXDL"; tempGYFL[163, 1] = "航空航天用含氟聚合物绝缘电线电缆工艺";
            tempGYFL[163, 2] = "ArrHKHTYHFJHWJYDXDLGYPZQD"; tempGYFL[163, 3] = "ArrHKHTYHFJHWJYDXDLCS";
            tempGYFL[163, 4] = "101457182"; tempGYFL[163, 5] = "HKHTYHFJHWJYDXDL"; tempGYFL[163, 6] = "XLDHKHT018";

            tempGYFL[164, 0] = "ZYJLHDDL"; tempGYFL[164, 1] = "中压交流海底电缆工艺";
            tempGYFL[164, 2] = "ArrZYJLHDDLGYPZQD"; tempGYFL[164, 3] = "ArrZYJLHDDLCS";
            tempGYFL[164, 4] = "101457183"; tempGYFL[164, 5] = "ZYJLHDDL"; tempGYFL[164, 6] = "XLDHD018";

            tempGYFL[165, 0] = "CGYJLHDDL"; tempGYFL[165, 1] = "超高压交流海底电缆工艺";
            tempGYFL[165, 2] = "ArrCGYJLHDDLGYPZQD"; tempGYFL[165, 3] = "ArrCGYJLHDDLCS";
            tempGYFL[165, 4] = "101457184"; tempGYFL[165, 5] = "CGYJLHDDL"; tempGYFL[165, 6] = "XLDHD028";

            tempGYFL[166, 0] = "ZLHDDL"; tempGYFL[166, 1] = "直流海底电缆工艺";
            tempGYFL[166, 2] = "ArrZLHDDLGYPZQD"; tempGYFL[166, 3] = "ArrZLHDDLCS";
            tempGYFL[166, 4] = "101457185"; tempGYFL[166, 5] = "ZLHDDL"; tempGYFL[166, 6] = "XLDHD038";
            // Assigned last, after every row has been set.
            ArrGYFL = tempGYFL;
        }

    }
}
