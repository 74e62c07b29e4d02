/*
 * Edits one keyed record of per-factor values and shows it in up to 20 numbered slots, each with
 * four numbers: CPML, RDT, PB and NH. The key is JGBID, BJDID, a product catalog entry and a range
 * whose lower bound is ZXJMXX and upper bound is ZXJMSX; an upper bound of 0 means the range has
 * no top. The TJYZList page parameter is a comma-separated list of entries that begin with BJnn|,
 * and it decides which slots are titled, formatted, shown, validated and written. LoadRecord fills
 * the slots from XLXSBJDYZZC, DataLogicValid rejects overlapping ranges and can ask whether to
 * spread the values, and Master_AfterSaveAction rewrites the key's factor rows. Hidden fields
 * carry the saved key and the pending answer across postbacks.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// A single-card edit form that overrides SingleCardBase hooks for loading, control state,
    /// validation, the before-save and after-save steps, combo filling and report setup; the class
    /// itself only reads, checks and writes XLXSBJDYZZC.
    /// </summary>
    public class TZYZBJCInfo : SingleCardBase
    {
        /// <summary>
        /// Visible controls: the catalog combo, the two range bounds, then 20 numbered slot groups,
        /// each a title label plus a label and numeric box for CPML, RDT, PB and NH.
        /// SetControlState, LoadRecord, Master_AfterSaveAction and SetTJYZLable find slot controls
        /// by building the id from the slot number, then cast and use the result, so the markup
        /// must contain all 20 groups with exactly these ids.
        /// </summary>
        protected BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected BraraRia.N_CONTROL.gtComboBox cbxCPML;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMXX;
        protected BraraRia.N_CONTROL.gtLabel GtLabel10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJMSX;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ1;
        protected BraraRia.N_CONTROL.gtLabel lblCPML1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML1;
        protected BraraRia.N_CONTROL.gtLabel lblRDT1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT1;
        protected BraraRia.N_CONTROL.gtLabel lblPB1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB1;
        protected BraraRia.N_CONTROL.gtLabel lblNH1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH1;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ2;
        protected BraraRia.N_CONTROL.gtLabel lblCPML2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML2;
        protected BraraRia.N_CONTROL.gtLabel lblRDT2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT2;
        protected BraraRia.N_CONTROL.gtLabel lblPB2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB2;
        protected BraraRia.N_CONTROL.gtLabel lblNH2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH2;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ3;
        protected BraraRia.N_CONTROL.gtLabel lblCPML3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML3;
        protected BraraRia.N_CONTROL.gtLabel lblRDT3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT3;
        protected BraraRia.N_CONTROL.gtLabel lblPB3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB3;
        protected BraraRia.N_CONTROL.gtLabel lblNH3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH3;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ4;
        protected BraraRia.N_CONTROL.gtLabel lblCPML4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML4;
        protected BraraRia.N_CONTROL.gtLabel lblRDT4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT4;
        protected BraraRia.N_CONTROL.gtLabel lblPB4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB4;
        protected BraraRia.N_CONTROL.gtLabel lblNH4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH4;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ5;
        protected BraraRia.N_CONTROL.gtLabel lblCPML5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML5;
        protected BraraRia.N_CONTROL.gtLabel lblRDT5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT5;
        protected BraraRia.N_CONTROL.gtLabel lblPB5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB5;
        protected BraraRia.N_CONTROL.gtLabel lblNH5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH5;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ6;
        protected BraraRia.N_CONTROL.gtLabel lblCPML6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML6;
        protected BraraRia.N_CONTROL.gtLabel lblRDT6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT6;
        protected BraraRia.N_CONTROL.gtLabel lblPB6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB6;
        protected BraraRia.N_CONTROL.gtLabel lblNH6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH6;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ7;
        protected BraraRia.N_CONTROL.gtLabel lblCPML7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML7;
        protected BraraRia.N_CONTROL.gtLabel lblRDT7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT7;
        protected BraraRia.N_CONTROL.gtLabel lblPB7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB7;
        protected BraraRia.N_CONTROL.gtLabel lblNH7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH7;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ8;
        protected BraraRia.N_CONTROL.gtLabel lblCPML8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML8;
        protected BraraRia.N_CONTROL.gtLabel lblRDT8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT8;
        protected BraraRia.N_CONTROL.gtLabel lblPB8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB8;
        protected BraraRia.N_CONTROL.gtLabel lblNH8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH8;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ9;
        protected BraraRia.N_CONTROL.gtLabel lblCPML9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML9;
        protected BraraRia.N_CONTROL.gtLabel lblRDT9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT9;
        protected BraraRia.N_CONTROL.gtLabel lblPB9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB9;
        protected BraraRia.N_CONTROL.gtLabel lblNH9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH9;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ10;
        protected BraraRia.N_CONTROL.gtLabel lblCPML10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML10;
        protected BraraRia.N_CONTROL.gtLabel lblRDT10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT10;
        protected BraraRia.N_CONTROL.gtLabel lblPB10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB10;
        protected BraraRia.N_CONTROL.gtLabel lblNH10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH10;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ11;
        protected BraraRia.N_CONTROL.gtLabel lblCPML11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML11;
        protected BraraRia.N_CONTROL.gtLabel lblRDT11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT11;
        protected BraraRia.N_CONTROL.gtLabel lblPB11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB11;
        protected BraraRia.N_CONTROL.gtLabel lblNH11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH11;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ12;
        protected BraraRia.N_CONTROL.gtLabel lblCPML12;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML12;
        protected BraraRia.N_CONTROL.gtLabel lblRDT12;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT12;
        protected BraraRia.N_CONTROL.gtLabel lblPB12;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB12;
        protected BraraRia.N_CONTROL.gtLabel lblNH12;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH12;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ13;
        protected BraraRia.N_CONTROL.gtLabel lblCPML13;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML13;
        protected BraraRia.N_CONTROL.gtLabel lblRDT13;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT13;
        protected BraraRia.N_CONTROL.gtLabel lblPB13;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB13;
        protected BraraRia.N_CONTROL.gtLabel lblNH13;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH13;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ14;
        protected BraraRia.N_CONTROL.gtLabel lblCPML14;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML14;
        protected BraraRia.N_CONTROL.gtLabel lblRDT14;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT14;
        protected BraraRia.N_CONTROL.gtLabel lblPB14;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB14;
        protected BraraRia.N_CONTROL.gtLabel lblNH14;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH14;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ15;
        protected BraraRia.N_CONTROL.gtLabel lblCPML15;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML15;
        protected BraraRia.N_CONTROL.gtLabel lblRDT15;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT15;
        protected BraraRia.N_CONTROL.gtLabel lblPB15;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB15;
        protected BraraRia.N_CONTROL.gtLabel lblNH15;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH15;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ16;
        protected BraraRia.N_CONTROL.gtLabel lblCPML16;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML16;
        protected BraraRia.N_CONTROL.gtLabel lblRDT16;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT16;
        protected BraraRia.N_CONTROL.gtLabel lblPB16;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB16;
        protected BraraRia.N_CONTROL.gtLabel lblNH16;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH16;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ17;
        protected BraraRia.N_CONTROL.gtLabel lblCPML17;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML17;
        protected BraraRia.N_CONTROL.gtLabel lblRDT17;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT17;
        protected BraraRia.N_CONTROL.gtLabel lblPB17;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB17;
        protected BraraRia.N_CONTROL.gtLabel lblNH17;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH17;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ18;
        protected BraraRia.N_CONTROL.gtLabel lblCPML18;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML18;
        protected BraraRia.N_CONTROL.gtLabel lblRDT18;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT18;
        protected BraraRia.N_CONTROL.gtLabel lblPB18;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB18;
        protected BraraRia.N_CONTROL.gtLabel lblNH18;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH18;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ19;
        protected BraraRia.N_CONTROL.gtLabel lblCPML19;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML19;
        protected BraraRia.N_CONTROL.gtLabel lblRDT19;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT19;
        protected BraraRia.N_CONTROL.gtLabel lblPB19;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB19;
        protected BraraRia.N_CONTROL.gtLabel lblNH19;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH19;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ20;
        protected BraraRia.N_CONTROL.gtLabel lblCPML20;
        protected BraraRia.N_CONTROL.gtNumTextBox txtCPML20;
        protected BraraRia.N_CONTROL.gtLabel lblRDT20;
        protected BraraRia.N_CONTROL.gtNumTextBox txtRDT20;
        protected BraraRia.N_CONTROL.gtLabel lblPB20;
        protected BraraRia.N_CONTROL.gtNumTextBox txtPB20;
        protected BraraRia.N_CONTROL.gtLabel lblNH20;
        protected BraraRia.N_CONTROL.gtNumTextBox txtNH20;
        /// <summary>
        /// Remarks and maintainer fields: txtBZ is saved as the BZ column, while txtWHR and datWHSJ
        /// are filled by code from the session and the clock and disabled for typing in
        /// SetControlState.
        /// </summary>
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtTextBox txtBZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        /// <summary>
        /// User id of the maintainer, kept next to the visible name in txtWHR; both are set from
        /// the session on new, copy and before every save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID and BJDID of the record, set from page parameters on new or copy and bound in
        /// every query here. A non-empty BJDID locks the key controls and makes DataLogicValid ask
        /// the update-all question.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id passed as the YZID entity parameter on postback; set from the FirstYZID page
        /// parameter on first load and again after each save.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtBJDID;
        /// <summary>
        /// The key the record was loaded or last saved with. LoadRecord uses these on postback so
        /// the record is found by its stored key even after the visible key controls change, and
        /// edit-mode validation uses them to leave the record itself out of the overlap check.
        /// </summary>
        protected HiddenField txtOldCPMLID;
        protected HiddenField txtOldZXJMSX;
        protected HiddenField txtOldZXJMXX;
        /// <summary>
        /// Answer to the update-all question: empty until asked, then Y or N.
        /// Master_AfterSaveAction reads it and clears it at its end; new and copy clear it too.
        /// </summary>
        protected HiddenField txtUpdateAll;

        /// <summary>
        /// Hides the inherited Master property with a typed one; the cast throws
        /// InvalidCastException if the page runs under a different master type. Its
        /// ContentFormControl is the container searched for every numbered slot control.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Base-class settings are assigned first on every request so the base has page id,
            // title, master, entity and size before InitPage. CurEntity receives the live entity
            // because field initializers run in the constructor, before Page_Load.
            UMID = 100860072;
            UMName = "按产品目录&主芯截面范围&产品特性调报价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 450;
            PageWidth = 500;
            // Runs on every request, first load and postback alike, and before InitPage, so slot
            // titles and decimal places are set from TJYZList each time.
            SetTJYZLable();
            if (!IsPostBack)
            {
                // Only on first load is txtYZID seeded from FirstYZID; on postback the hidden
                // field keeps the value posted back.
                InitControls();
            }

            InitPage();
        }
        /// <summary>
        /// Query entity whose Param entries LoadRecord fills with the record key; the same instance
        /// is handed to the base through CurEntity in Page_Load.
        /// </summary>
        private QuoteFactorEntity entity = new QuoteFactorEntity();

        /// <summary>
        /// Registers four numeric report fields per factor of this kind, named CPMLTZYZ_, RDTTZYZ_,
        /// PBTZYZ_ and NHTZYZ_ plus the factor id. They are listed in display order, then by id.
        /// These names have to match the columns that ReportRecordSetAdd builds.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder QuerySQL = new SqlBuilder(DB);

            // Uses the same filter and ordering as the factor query in ReportRecordSetAdd; if one
            // changes without the other, the registered fields and the generated columns no longer
            // match.
            QuerySQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = DB.OpenDataSet(QuerySQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // An id of BJ01 gives TZYZ_BJ01, so the four fields are CPMLTZYZ_BJ01,
                // RDTTZYZ_BJ01, PBTZYZ_BJ01 and NHTZYZ_BJ01, each captioned with the trimmed
                // factor name and a bracketed suffix; all are registered as numeric (N) under the
                // XLXSBJDYZZC dataset.
                string UserFieldName = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string UserFieldCaption = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZC", "CPML" + UserFieldName, UserFieldCaption + "(CPML)", "N");
                AddUserReportField("XLXSBJDYZZC", "RDT" + UserFieldName, UserFieldCaption + "(RDT)", "N");
                AddUserReportField("XLXSBJDYZZC", "PB" + UserFieldName, UserFieldCaption + "(PB)", "N");
                AddUserReportField("XLXSBJDYZZC", "NH" + UserFieldName, UserFieldCaption + "(NH)", "N");
            }

            // Base registration runs after the dynamic fields are added.
            base.ReportDataSetAdd();
        }
        /// <summary>
        /// Builds a one-row pivot of the current record for the report: each factor adds four
        /// summed decode columns, so rows of other factors contribute 0 and each sum picks up only
        /// this factor's stored value.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder QuerySQL = new SqlBuilder(DB);
            SqlBuilder SQL = new SqlBuilder(DB);

            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsT = DB.OpenDataSet(SQL);

            for (int i = 0; i < dsT.Tables[0].Rows.Count; i++)
            {
                // For id BJ01 the first fragment is ,sum(decode(XLXSBJDYZZC_YZID, 'BJ01',
                // XLXSBJDYZZC_CPMLYZZ, 0)) as CPMLTZYZ_BJ01. Every fragment starts with a comma so
                // it can follow the leading select 1 added below.
                QuerySQL.Add(string.Format(",sum(decode(XLXSBJDYZZC_YZID, '{0}', XLXSBJDYZZC_CPMLYZZ, 0)) as CPMLTZYZ_{0}", dsT.Tables[0].Rows[i][0].ToString().Trim()));
                QuerySQL.Add(string.Format(",sum(decode(XLXSBJDYZZC_YZID, '{0}', XLXSBJDYZZC_RDTYZZ, 0)) as RDTTZYZ_{0}", dsT.Tables[0].Rows[i][0].ToString().Trim()));
                QuerySQL.Add(string.Format(",sum(decode(XLXSBJDYZZC_YZID, '{0}', XLXSBJDYZZC_PBYZZ, 0)) as PBTZYZ_{0}", dsT.Tables[0].Rows[i][0].ToString().Trim()));
                QuerySQL.Add(string.Format(",sum(decode(XLXSBJDYZZC_YZID, '{0}', XLXSBJDYZZC_NHYZZ, 0)) as NHTZYZ_{0}", dsT.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // Wraps the collected columns as select 1,... from the rows of the current key. With
            // no factor rows the query is just select 1 from .... Before the string keys are
            // placed inline, any single quotes in them are doubled. The bounds come from the
            // controls, and an empty text becomes 0.
            QuerySQL.Text = "select 1" + QuerySQL.Text + " from XLXSBJDYZZC where XLXSBJDYZZC_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZC_BJDID = '" + XLBJDUtils.FetEmptyStr(txtBJDID.Value.Trim()).Replace("'", "''") + "' and XLXSBJDYZZC_CPMLID = '" + XLBJDUtils.FetEmptyStr(cbxCPML.SelectedValue.Trim()).Replace("'", "''") + "' and XLXSBJDYZZC_ZXJMSX= " + (txtZXJMSX.Value.ToString().Trim().Equals("") ? "0" : txtZXJMSX.Value.ToString().Trim()) + " and XLXSBJDYZZC_ZXJMXX= " + (txtZXJMXX.Value.ToString().Trim().Equals("") ? "0" : txtZXJMXX.Value.ToString().Trim()) + "";

            // Registered under the same XLXSBJDYZZC name as the fields from ReportDataSetAdd, so
            // the column aliases fill those fields.
            AddUserReportSQL("XLXSBJDYZZC", QuerySQL);

            base.ReportRecordSetAdd();
        }
        protected override void SetControlState()
        {
            // The base state is applied first so that the assignments below take effect last and
            // override it.
            base.SetControlState();

            // Maintainer name and time are display-only; OnNewRecorder, OnCopyRecorder and
            // Master_BeforeSaveAction fill them.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            // A record tied to a BJDID cannot be inserted, copied or deleted here, and its key
            // (catalog and both bounds) cannot be changed, so the Old* key fields stay valid for
            // it.
            if (!txtBJDID.Value.Trim().Equals(""))
            {
                Master.EnableInsertBtn = false;
                Master.EnableCopyBtn = false;
                Master.EnableDeleteBtn = false;
                cbxCPML.Enabled = false;
                txtZXJMSX.Enabled = false;
                txtZXJMXX.Enabled = false;
            }
            // Every slot group is hidden first, then only the listed ones are revealed below, so
            // slots not named in TJYZList stay hidden. With display none the controls still
            // render, so their inputs are still posted with the form.
            for (int i = 1; i <= 20; i++)
            {
                // The control id is built from the slot number, for example lblTJYZ7 when i is 7,
                // and the result is cast to the slot's control type.
                BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblCPML = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblCPML" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblRDT = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblRDT" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblPB = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblPB" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtLabel lblNH = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblNH" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + i.ToString().Trim());
                BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + i.ToString().Trim());

                lblTJYZ.Style["display"] = "none";
                lblCPML.Style["display"] = "none";
                lblRDT.Style["display"] = "none";
                lblPB.Style["display"] = "none";
                lblNH.Style["display"] = "none";
                txtCPML.Style["display"] = "none";
                txtRDT.Style["display"] = "none";
                txtPB.Style["display"] = "none";
                txtNH.Style["display"] = "none";

            }
            // Each entry is tested against the prefixes BJ01| through BJ20|. Padding to two digits
            // makes slot 7 BJ07|, and the trailing bar requires the slot number to end there. An
            // empty TJYZList splits into a single empty entry that matches no slot, so every slot
            // stays hidden.
            string sT = PageParam.GetRTrimString("TJYZList");
            string[] sTArr = sT.Split(',');
            for (int i = 0; i < sTArr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string pinYingZiDuan = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblCPML = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblRDT = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblPB = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblNH = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblNH" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                    if (sTArr[i].StartsWith(pinYingZiDuan))
                    {
                        // An entry such as BJ07|... reveals slot 7: its title, all four labels and
                        // all four boxes.
                        lblTJYZ.Style["display"] = "block";
                        lblCPML.Style["display"] = "block";
                        lblRDT.Style["display"] = "block";
                        lblPB.Style["display"] = "block";
                        lblNH.Style["display"] = "block";
                        txtCPML.Style["display"] = "block";
                        txtRDT.Style["display"] = "block";
                        txtPB.Style["display"] = "block";
                        txtNH.Style["display"] = "block";
                    }
                }
            }
        }
        protected override void LoadRecord()
        {
            // On first load the key comes from page parameters. On postback it comes from the
            // hidden Old* fields and txtYZID, which hold the key last loaded or saved rather than
            // the editable controls. In both cases an empty bound becomes 0.
            if (!this.IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZC_JGBID", PageParam.GetRTrimString("XLXSBJDYZZC_JGBID"));
                entity.Param.Add("XLXSBJDYZZC_BJDID", XLBJDUtils.FetEmptyStr(PageParam.GetRTrimString("XLXSBJDYZZC_BJDID")));
                entity.Param.Add("XLXSBJDYZZC_CPMLID", PageParam.GetRTrimString("XLXSBJDYZZC_CPMLID"));
                entity.Param.Add("XLXSBJDYZZC_ZXJMSX", (PageParam.GetRTrimString("XLXSBJDYZZC_ZXJMSX").Equals("") ? "0" : PageParam.GetRTrimString("XLXSBJDYZZC_ZXJMSX")));
                entity.Param.Add("XLXSBJDYZZC_ZXJMXX", (PageParam.GetRTrimString("XLXSBJDYZZC_ZXJMXX").Equals("") ? "0" : PageParam.GetRTrimString("XLXSBJDYZZC_ZXJMXX")));
                entity.Param.Add("XLXSBJDYZZC_YZID", PageParam.GetRTrimString("XLXSBJDYZZC_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZC_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZC_BJDID", XLBJDUtils.FetEmptyStr(txtBJDID.Value.Trim()));
                entity.Param.Add("XLXSBJDYZZC_CPMLID", txtOldCPMLID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZC_ZXJMSX", (txtOldZXJMSX.Value.Trim().Equals("") ? "0" : txtOldZXJMSX.Value.Trim()));
                entity.Param.Add("XLXSBJDYZZC_ZXJMXX", (txtOldZXJMXX.Value.Trim().Equals("") ? "0" : txtOldZXJMXX.Value.Trim()));
                entity.Param.Add("XLXSBJDYZZC_YZID", txtYZID.Value.Trim());
            }
            // Base loading runs with the parameters above. The slot values are then read in a
            // separate query, using the key as it stands in the controls after the base load.
            base.LoadRecord();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            // The format argument is always C, so the table is XLXSBJDYZZC; the query returns one
            // row per stored factor of this key, ordered by YZID.
            SQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID,XLXSBJDYZZ{0}_CPMLYZZ,XLXSBJDYZZ{0}_RDTYZZ,XLXSBJDYZZ{0}_PBYZZ, XLXSBJDYZZ{0}_NHYZZ from XLXSBJDYZZ{0} ", "C"));
            SQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJDID=:pBJDID  ", "C"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_CPMLID=:pCPMLID  ", "C"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "C"));
            SQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "C"));
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL.ParamByName("pBJDID").Value = XLBJDUtils.FetEmptyStr(txtBJDID.Value.Trim());
            SQL.ParamByName("pCPMLID").Value = cbxCPML.SelectedValue.Trim();
            // The numeric bound values are bound as they are, without the empty-to-0 handling used
            // for the entity parameters.
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            DataSet ds = DB.OpenDataSet(SQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Column 0 is YZID. A row is used only if TJYZList contains the id followed by a
                // bar, and it goes to the slot whose BJnn equals the id. For example, YZID BJ04
                // with BJ04|... listed fills txtCPML4, txtRDT4, txtPB4 and txtNH4. Rows for
                // unlisted factors are skipped and their slots keep their current values.
                string pinYingZiDuan = ds.Tables[0].Rows[i][0].ToString().Trim();
                // Each stored value is converted from its text with StrToFloat before it is
                // assigned to a numeric box.
                double cpml = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                double rdt = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][2].ToString().Trim());
                double pb = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][3].ToString().Trim());
                double nh = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][4].ToString().Trim());
                if (PageParam.GetRTrimString("TJYZList").Contains(pinYingZiDuan + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string sBJ = "BJ" + j.ToString().PadLeft(2, '0');
                        BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());
                        if (pinYingZiDuan.Equals(sBJ))
                        {
                            txtCPML.Value = cpml;
                            txtRDT.Value = rdt;
                            txtPB.Value = pb;
                            txtNH.Value = nh;
                        }
                    }
                }
            }

        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes JGBID and BJDID from the page parameters, not from the record
            // shown before it.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZC_JGBID");
            txtBJDID.Value = PageParam.GetRTrimString("XLXSBJDYZZC_BJDID");

            // The current session user and time are stamped as maintainer; Master_BeforeSaveAction
            // stamps them again at save time.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // Any pending update-all answer is cleared so it cannot carry over to the new record.
            txtUpdateAll.Value = "";

        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // The same key reset and stamping as OnNewRecorder, applied after the base copy step.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZC_JGBID");
            txtBJDID.Value = PageParam.GetRTrimString("XLXSBJDYZZC_BJDID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            txtUpdateAll.Value = "";
        }
        protected override bool DataLogicValid()
        {
            // Base validation must pass first; the checks below are added on top of it.
            if (!base.DataLogicValid())
            {
                return false;
            }
            // Both bounds must be non-negative; the first failing check shows its message and
            // stops validation.
            if (txtZXJMXX.Value < 0)
            {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            if (txtZXJMSX.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            // An upper bound of 0 means the range is open, so lower is compared with upper only
            // when an upper bound is set. For example, 10 to 5 is rejected and 10 to 0 passes.
            if (txtZXJMSX.Value != 0)
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }
            // The overlap check runs once per TJYZList entry, with the text before the first bar
            // as YZID. The first factor that finds a conflict shows the message and stops
            // validation.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            string sT = PageParam.GetRTrimString("TJYZList");
            string[] sTArr = sT.Split(',');
            for (int i = 0; i < sTArr.Length; i++)
            {

                // Add and Copy compare against every row with the same JGBID, BJDID, catalog and
                // factor, since no record of their own exists yet.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    SQL.Clear();
                    SQL.Add("select XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID, XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_ZXJMSX, ");
                    // The CPML column joins id and name as id|name for the message, or gives a
                    // single space when no catalog row matches the left join.
                    SQL.Add("case when ISNULL(XLXSCPML_CPMLID,' ') = ' ' then  ' ' else RTRIM(XLXSCPML_CPMLID)|| '|' || RTRIM(XLXSCPML_CPMLMC) end as CPML ");
                    SQL.Add("from XLXSBJDYZZC ");
                    SQL.Add(" left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJDYZZC_CPMLID ");
                    SQL.Add("where XLXSBJDYZZC_JGBID=:pJGBID and XLXSBJDYZZC_YZID=:pYZID ");
                    SQL.Add(" and XLXSBJDYZZC_BJDID=:pBJDID and XLXSBJDYZZC_CPMLID=:pCPML ");
                    // A row conflicts if its lower bound lies in the new range, if its positive
                    // upper bound lies in it, or if it starts at or below the new lower bound and
                    // reaches the new upper bound or is open. For example, an existing 10 to 50
                    // and a new 40 to 60 conflict because 50 lies in 40 to 60.
                    SQL.Add(" and ((XLXSBJDYZZC_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("   and XLXSBJDYZZC_ZXJMXX<=:pZXJMSX ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("     XLXSBJDYZZC_ZXJMSX>0 and XLXSBJDYZZC_ZXJMSX>=:pZXJMXX and XLXSBJDYZZC_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With an open new range, a row conflicts if its lower bound is at or
                        // above the new lower bound, if its upper bound is at or above it, or if
                        // its own range is also open.
                        SQL.Add("     (XLXSBJDYZZC_ZXJMSX>0 and XLXSBJDYZZC_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZC_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (XLXSBJDYZZC_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZC_ZXJMSX=0 or XLXSBJDYZZC_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // YZID is the text before the first bar, for example BJ02 from an entry
                    // BJ02|....
                    SQL.ParamByName("pYZID").Value = sTArr[i].Split('|')[0];
                    SQL.ParamByName("pBJDID").Value = XLBJDUtils.FetEmptyStr(txtBJDID.Value.Trim());
                    SQL.ParamByName("pCPML").Value = cbxCPML.SelectedValue.Trim();
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet ds = DB.OpenDataSet(SQL);
                    // Only the first conflicting row is reported.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string msgT = "";
                        string msgT2 = "";
                        string msgT3 = "（产品目录：" + ds.Tables[0].Rows[0]["CPML"].ToString().Trim() + "）";
                        // An existing open range is written as its lower bound followed by ～--,
                        // for example 10～--; otherwise both bounds are shown, as in 10～50. The
                        // factor shown is the whole list entry with (X) removed.
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMSX"].ToString()) != 0)
                            msgT = ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim()
                                                + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMSX"].ToString().Trim();
                        else
                            msgT = ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim()
                                                + "～--";

                        if (txtZXJMSX.Value != 0)
                            msgT2 = txtZXJMXX.Value.ToString().Trim() + "～" + txtZXJMSX.Value.ToString().Trim();
                        else
                            msgT2 = txtZXJMXX.Value.ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", msgT, sTArr[i].Replace("(X)", ""), msgT3));
                        return false;
                    }
                }
                else
                {
                    // Edit mode uses the same overlap test, but rows whose lower bound, upper
                    // bound and catalog all equal the old key are left out, so the record being
                    // edited is not reported against itself. A conflicting row must still have the
                    // catalog selected now.
                    SQL.Clear();
                    SQL.Add("select XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID, XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_ZXJMSX,  ");
                    SQL.Add("case when ISNULL(XLXSCPML_CPMLID,' ') = ' ' then  ' ' else RTRIM(XLXSCPML_CPMLID)|| '|' || RTRIM(XLXSCPML_CPMLMC) end as CPML ");
                    SQL.Add("from XLXSBJDYZZC ");
                    SQL.Add(" left join XLXSCPML on XLXSCPML_CPMLID = XLXSBJDYZZC_CPMLID ");
                    SQL.Add("where XLXSBJDYZZC_JGBID=:pJGBID and XLXSBJDYZZC_BJDID=:pBJDID and XLXSBJDYZZC_YZID=:pYZID ");
                    SQL.Add(" and (XLXSBJDYZZC_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZC_ZXJMSX<>:pOLDZXJMSX ");
                    SQL.Add(" or XLXSBJDYZZC_CPMLID<>:pOLDCPML )");
                    SQL.Add(" and ((XLXSBJDYZZC_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("   and XLXSBJDYZZC_ZXJMXX<=:pZXJMSX ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("     XLXSBJDYZZC_ZXJMSX>0 and XLXSBJDYZZC_ZXJMSX>=:pZXJMXX and XLXSBJDYZZC_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        SQL.Add("     (XLXSBJDYZZC_ZXJMSX>0 and XLXSBJDYZZC_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZC_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (XLXSBJDYZZC_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZC_ZXJMSX=0 or XLXSBJDYZZC_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");
                    SQL.Add("      and ( XLXSBJDYZZC_CPMLID=:pCPML )");

                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQL.ParamByName("pYZID").Value = sTArr[i].Split('|')[0];
                    SQL.ParamByName("pBJDID").Value = XLBJDUtils.FetEmptyStr(txtBJDID.Value.Trim());
                    SQL.ParamByName("pCPML").Value = cbxCPML.SelectedValue.Trim();
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    // The old key values come from the hidden fields that LoadRecord and
                    // Master_AfterSaveAction keep current.
                    SQL.ParamByName("pOLDCPML").Value = txtOldCPMLID.Value.Trim();
                    SQL.ParamByName("pOLDZXJMXX").Value = txtOldZXJMXX.Value;
                    SQL.ParamByName("pOLDZXJMSX").Value = txtOldZXJMSX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet ds = DB.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string msgT = "";
                        string msgT3 = "（产品目录：" + ds.Tables[0].Rows[0]["CPML"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMSX"].ToString()) != 0)
                            msgT = ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim()
                                                + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMSX"].ToString().Trim();
                        else
                            msgT = ds.Tables[0].Rows[0]["XLXSBJDYZZC_ZXJMXX"].ToString().Trim()
                                                + "～--";

                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", msgT, sTArr[i].Replace("(X)", ""), msgT3));
                        return false;
                    }
                }
            }
            // A record tied to a BJDID needs a yes or no answer before saving. On the first pass
            // the question is registered and asked, and false is returned, so this save stops.
            // When validation runs again with an answer, Y or N is stored in txtUpdateAll and the
            // confirm state is cleared, so the next save asks again.
            if (!txtBJDID.Value.Trim().Equals(""))
            {
                // Cleared before reading so that a value from an earlier round cannot be mistaken
                // for the current answer.
                txtUpdateAll.Value = "";
                Confirm.Register("IsQD", "是否要按当前记录的特性加点更新报价单下其他产品目录的记录？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    this.Confirm.Ask("IsQD");
                    return false;
                }
                else
                {
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        txtUpdateAll.Value = "N";
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                        txtUpdateAll.Value = "Y";
                    }
                }
            }
            // All checks passed and any needed answer has been recorded.
            return true;
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            // Runs only after the base check passes, so the saved maintainer name, id and time
            // belong to the user saving now.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Stores the key just saved in the Old* hidden fields so later postbacks reload and
            // validate against it, and puts txtYZID back to FirstYZID.
            txtOldCPMLID.Value = this.cbxCPML.SelectedValue.Trim();
            txtOldZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOldZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            // These local strings hide the control fields of the same names. They carry the
            // trimmed key text, with BJDID passed through FetEmptyStr, into every statement below.
            string txtJGBID = this.txtJGBID.Value.Trim();
            string txtBJDID = XLBJDUtils.FetEmptyStr(this.txtBJDID.Value.Trim());
            string cbxCPML = this.cbxCPML.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Clear();
            string sT = PageParam.GetRTrimString("TJYZList");
            string[] sTArr = sT.Split(',');
            // One timestamp is shared by every row inserted or updated in this save.
            DateTime dsDate = DateTime.Now;
            // Deletes every factor row of this exact key, whatever its YZID, before re-inserting.
            // A factor missing from TJYZList therefore ends up with no row for this key.
            SQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJDID=:pBJDID and XLXSBJDYZZ{0}_CPMLID=:pCPMLID   and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX  ", "C"));
            SQL.ParamByName("pJGBID").Value = txtJGBID;
            SQL.ParamByName("pBJDID").Value = txtBJDID;
            SQL.ParamByName("pCPMLID").Value = cbxCPML;
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            DB.ExecSQL(SQL);

            for (int i = 0; i < sTArr.Length; i++)
            {
                SQL.Clear();
                // The statement is built once per TJYZList entry but runs only when the entry
                // names a slot BJ01 to BJ20, with that slot's four boxes supplying the values. An
                // entry naming no slot inserts nothing, and empty bound text is written as 0.
                SQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_BJDID, XLXSBJDYZZ{0}_CPMLID,XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX,XLXSBJDYZZ{0}_YZID,  ", "C"));
                SQL.Add(string.Format("        XLXSBJDYZZ{0}_CPMLYZZ, XLXSBJDYZZ{0}_RDTYZZ,XLXSBJDYZZ{0}_PBYZZ,XLXSBJDYZZ{0}_NHYZZ,XLXSBJDYZZ{0}_BZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "C"));
                SQL.Add(string.Format(" values(:pJGBID,:pBJDID, :pCPMLID,:pZXJMSX,:pZXJMXX,:pYZID,:pCPMLYZZ,:pRDTYZZ,:pPBYZZ,:pNHYZZ,:pBZ,:pWHR,:pWHRID,:pWHSJ)"));
                SQL.ParamByName("pJGBID").Value = txtJGBID;
                SQL.ParamByName("pBJDID").Value = txtBJDID;
                SQL.ParamByName("pCPMLID").Value = cbxCPML;
                SQL.ParamByName("pBZ").Value = txtBZ.Text.Trim();
                SQL.ParamByName("pZXJMSX").Value = (txtZXJMSX.Value.ToString().Trim().Equals("") ? "0" : txtZXJMSX.Value.ToString().Trim());
                SQL.ParamByName("pZXJMXX").Value = (txtZXJMXX.Value.ToString().Trim().Equals("") ? "0" : txtZXJMXX.Value.ToString().Trim());
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = dsDate;
                for (int j = 1; j <= 20; j++)
                {
                    string pinYingZiDuan = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                    if (sTArr[i].StartsWith(pinYingZiDuan))
                    {
                        // YZID is the slot prefix without its bar, for example BJ03.
                        SQL.ParamByName("pYZID").Value = pinYingZiDuan.TrimEnd('|');
                        SQL.ParamByName("pCPMLYZZ").Value = txtCPML.Value;
                        SQL.ParamByName("pRDTYZZ").Value = txtRDT.Value;
                        SQL.ParamByName("pPBYZZ").Value = txtPB.Value;
                        SQL.ParamByName("pNHYZZ").Value = txtNH.Value;
                        DB.ExecSQL(SQL);
                    }
                }
            }
            // With a Y answer, RDT, PB and NH are copied, but not CPML. BZ and the maintainer
            // fields are written too. The target is every row with the same JGBID, BJDID and
            // factor, whatever its catalog or range. For example, an RDT of 1.5 in slot 2 sets RDT
            // to 1.5 on the BJ02 rows of every catalog under this BJDID.
            if (txtUpdateAll.Value.Equals("Y"))
            {
                for (int i = 0; i < sTArr.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add(string.Format(" update XLXSBJDYZZ{0} set ", "C"));
                    SQL.Add(string.Format("        XLXSBJDYZZ{0}_RDTYZZ =:pRDTYZZ,", "C"));
                    SQL.Add(string.Format("        XLXSBJDYZZ{0}_PBYZZ = :pPBYZZ ,XLXSBJDYZZ{0}_NHYZZ = :pNHYZZ,", "C"));
                    SQL.Add(string.Format("        XLXSBJDYZZ{0}_BZ=:pBZ, XLXSBJDYZZ{0}_WHR=:pWHR, XLXSBJDYZZ{0}_WHRID=:pWHRID, XLXSBJDYZZ{0}_WHSJ =:pWHSJ ", "C"));
                    SQL.Add(string.Format(" where 1=1  ", "C"));
                    SQL.Add(string.Format(" and XLXSBJDYZZ{0}_JGBID = :pJGBID and XLXSBJDYZZ{0}_BJDID = :pBJDID and XLXSBJDYZZ{0}_YZID = :pYZID  ", "C"));
                    SQL.ParamByName("pJGBID").Value = txtJGBID;
                    SQL.ParamByName("pBJDID").Value = txtBJDID;
                    SQL.ParamByName("pBZ").Value = txtBZ.Text.Trim();
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = dsDate;
                    for (int j = 1; j <= 20; j++)
                    {
                        string pinYingZiDuan = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                        BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());

                        if (sTArr[i].StartsWith(pinYingZiDuan))
                        {
                            SQL.ParamByName("pYZID").Value = pinYingZiDuan.TrimEnd('|');
                            SQL.ParamByName("pRDTYZZ").Value = txtRDT.Value;
                            SQL.ParamByName("pPBYZZ").Value = txtPB.Value;
                            SQL.ParamByName("pNHYZZ").Value = txtNH.Value;
                            DB.ExecSQL(SQL);
                        }
                    }
                }
            }
            // The answer is cleared so the next save starts without one, and the base after-save
            // step runs last, after this method's own writes.
            txtUpdateAll.Value = "";
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Fills the catalog combo with ids and names ordered by id, leaving out entries whose TYBZ
        /// is Y; a null TYBZ counts as N, so that entry stays listed.
        /// </summary>
        protected override void SetComboxItems()
        {
            //成品目录
            TComboBox.SetComboBox("DBERP", cbxCPML, "select XLXSCPML_CPMLID,XLXSCPML_CPMLMC  from XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLID ", false);
            base.SetComboxItems();
        }
        /// <summary>
        /// Seeds the factor id from the FirstYZID page parameter; Page_Load calls it only on first
        /// load.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }
        /// <summary>
        /// Titles and formats the slot named by each TJYZList entry; slots that no entry names keep
        /// their markup defaults.
        /// </summary>
        private void SetTJYZLable()
        {
            string sT = PageParam.GetRTrimString("TJYZList");
            string[] sTArr = sT.Split(',');
            for (int i = 0; i < sTArr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string pinYingZiDuan = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    BraraRia.N_CONTROL.gtNumTextBox txtCPML = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtCPML" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtRDT = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtRDT" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtPB = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtPB" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtNumTextBox txtNH = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("txtNH" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblTJYZ = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                    if (sTArr[i].StartsWith(pinYingZiDuan))
                    {
                        // The title is the entry without its BJnn| prefix and any (X), followed by
                        // a full-width colon. For example, BJ02|Rate(%) gives Rate(%)： with 2
                        // decimals, and BJ05|Rate(X) gives Rate： with 4 decimals; any other ending
                        // leaves DecimalPlaces unchanged.
                        string mc = sTArr[i].Replace(pinYingZiDuan, "").Replace("(X)", "") + "：";
                        lblTJYZ.Text = mc;
                        if (sTArr[i].EndsWith("(%)") ||sTArr[i].EndsWith("(元)"))
                        {
                            txtCPML.DecimalPlaces = 2;
                            txtRDT.DecimalPlaces = 2;
                            txtPB.DecimalPlaces = 2;
                            txtNH.DecimalPlaces = 2;

                        }
                        else if (sTArr[i].EndsWith("(X)"))
                        {
                            txtCPML.DecimalPlaces =4;
                            txtRDT.DecimalPlaces = 4;
                            txtPB.DecimalPlaces = 4;
                            txtNH.DecimalPlaces = 4;

                        }
                        
                    }
                }
            }
        }
    }
}
