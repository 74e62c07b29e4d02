/*
 * Edits one set of voltage-level price adjustment factors, keyed by price table ID, conductor type
 * and voltage level, on a single-card page driven by the SingleCardBase framework. The TJYZList
 * page parameter decides which of twenty numbered input slots are used: SetTJYZLable labels them
 * and sets their decimal places on every request, and SetControlState sets which can be edited.
 * LoadRecord loads the header row through the shared entity and then fills the slots from
 * XLXSBJDYZZK. On save, the header update is keyed by the previous conductor type and voltage
 * level kept in hidden fields. Master_AfterSaveAction then deletes the factor values and inserts
 * them again from the slots. The report overrides pivot the same factor values into one column per
 * factor.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJKInfo : SingleCardBase
    {
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtComboBox ConductorTypeBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected BraraRia.N_CONTROL.gtComboBox VoltageLevelBox;
        /// <summary>
        /// The twenty AdjustLabelN/AdjustValueN pairs are slots numbered 1 to 20. Each one is found
        /// by name through FindControl and tied to factor code BJnn, so slot 7 goes with BJ07 and
        /// slot 12 with BJ12.
        /// </summary>
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel1;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue1;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel11;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue11;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel2;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue2;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel12;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue12;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel3;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue3;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel13;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue13;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel4;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue4;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel14;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue14;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel5;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue5;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel15;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue15;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel6;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue6;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel16;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue16;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel7;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue7;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel17;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue17;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel8;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue8;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel18;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue18;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel9;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue9;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel19;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue19;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel10;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue10;
        protected BraraRia.N_CONTROL.gtLabel AdjustLabel20;
        protected BraraRia.N_CONTROL.gtNumTextBox AdjustValue20;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime UpdateTime;
        /// <summary>
        /// Hidden fields keep keys and maintainer data across postbacks. txtJGBID holds the price
        /// table ID, and txtYZID holds a factor ID that starts as FirstYZID.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        /// <summary>
        /// These keep the conductor type and voltage level as they were last loaded or saved. A
        /// postback reload uses them as keys, so a record is still found after the user has changed
        /// the combo boxes.
        /// </summary>
        protected HiddenField txtOLD_DTLX;
        protected HiddenField txtOLD_DYDJID;

        /// <summary>
        /// Shared with the base class as CurEntity. LoadRecord puts the four key values into its
        /// Param before calling base.LoadRecord, and the save and delete hooks replace its SQL.
        /// </summary>
        private VoltageAdjustmentFactor entity = new VoltageAdjustmentFactor();

        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 100860152;
            this.UMName = "按导体类型电压等级/材料重量调报价";
            base.CurMaster = Master;
            base.CurEntity = entity;
            this.PageHeight = 450;
            this.PageWidth = 500;
            // Runs on every request, postbacks included, and before base.InitPage, so slot
            // captions and decimal places are set whatever the record state.
            SetTJYZLable();
            if (!this.IsPostBack)
            {
                // FirstYZID is only put in here on first load. Later postbacks keep the hidden
                // value until Master_AfterSaveAction resets it.
                InitControls();
            }

            base.InitPage();
        }

        protected override void ReportDataSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            // One numeric report field TZYZ_<YZID> is registered per matching factor. These names
            // must match the column aliases built in ReportRecordSetAdd, which runs the same query
            // with the same filter and order.
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='K' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = DB.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String FieldName = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                String FieldCaption = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                this.AddUserReportField("XLXSBJDYZZK", FieldName, FieldCaption, "N");
            }
            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql_0 = new SqlBuilder(DB);
            SqlBuilder sql = new SqlBuilder(DB);
            sql_0.Clear();
            sql_0.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql_0.Add("  from XLXSTZYZ");
            sql_0.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='K' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet ds_0 = DB.OpenDataSet(sql_0);
            for (int i = 0; i < ds_0.Tables[0].Rows.Count; i++)
            {
                // Builds one pivot column per factor. For factors BJ01 and BJ02 the text becomes
                // ",sum(decode(XLXSBJDYZZK_YZID, 'BJ01', XLXSBJDYZZK_YZZ, 0)) as
                // TZYZ_BJ01,sum(...'BJ02'...) as TZYZ_BJ02".
                sql.Add(string.Format(",sum(decode(XLXSBJDYZZK_YZID, '{0}', XLXSBJDYZZK_YZZ, 0)) as TZYZ_{0}", ds_0.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // "select 1" comes first so that the comma-led sum columns follow a valid first
            // column. The current keys are put in as literals with single quotes doubled, so the
            // query returns one aggregate row for this record.
            sql.Text = "select 1" + sql.Text + " from XLXSBJDYZZK where XLXSBJDYZZK_JGBID='"
                + this.txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZK_DTLX = '"
                + this.ConductorTypeBox.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJDYZZK_DYDJID = '"
                + this.VoltageLevelBox.SelectedValue.Trim().Replace("'", "''") + "' ";
            this.AddUserReportSQL("XLXSBJDYZZK", sql);
            base.ReportRecordSetAdd();
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.UpdateTime.Enabled = false;
            // In Browse or Approve state all twenty slots are disabled first, and then slots named
            // in TJYZList are enabled again.
            if (ControlState == TControlState.Browse || ControlState == TControlState.Approve)
            {
                for (int i = 1; i <= 20; i++)
                {
                    BraraRia.N_CONTROL.gtNumTextBox txt = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("AdjustValue" + i);
                    txt.Enabled = false;
                }
                string YZIDList = PageParam.GetRTrimString("TJYZList");
                String[] arrYZIDList = YZIDList.Split(',');
                for (int i = 0; i < arrYZIDList.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // A slot matches when an entry starts with its code plus "|". For example,
                        // "BJ03|..." matches j=3 only, because the two-digit padding keeps BJ01
                        // from matching BJ10 to BJ19.
                        string ajm = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        BraraRia.N_CONTROL.gtNumTextBox txt = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("AdjustValue" + j.ToString().Trim());
                        if (arrYZIDList[i].StartsWith(ajm)) txt.Enabled = true;
                    }
                }
            }
        }

        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                // On first load the keys come from page parameters. On postback they come from the
                // hidden fields, because the combo boxes may already show new values that the
                // stored row does not have yet.
                entity.Param.Add("XLXSBJDYZZK_JGBID", PageParam.GetRTrimString("XLXSBJDYZZK_JGBID"));
                entity.Param.Add("XLXSBJDYZZK_DTLX", PageParam.GetRTrimString("XLXSBJDYZZK_DTLX"));
                entity.Param.Add("XLXSBJDYZZK_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZK_DYDJID"));
                entity.Param.Add("XLXSBJDYZZK_YZID", PageParam.GetRTrimString("XLXSBJDYZZK_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZK_JGBID", this.txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZK_DTLX", this.txtOLD_DTLX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZK_DYDJID", this.txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZK_YZID", this.txtYZID.Value.Trim());
            }
            base.LoadRecord();

            // Once the header is loaded, the keys now shown are taken as the "old" keys. The
            // update SQL in Master_BeforeSaveAction filters by these.
            this.txtOLD_DTLX.Value = this.ConductorTypeBox.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.VoltageLevelBox.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            // The table name and column prefix are made by putting "K" into the format, which
            // gives XLXSBJDYZZK. Unlike the report SQL, the keys here are bound as parameters.
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "K"));
            sql.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_DTLX=:pDTLX  ", "K"));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID   ", "K"));
            sql.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "K"));
            sql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sql.ParamByName("pDTLX").Value = this.ConductorTypeBox.SelectedValue.Trim();
            // A blank voltage level is stored as a single space, the same change
            // Master_AfterSaveAction makes when inserting. Without it, rows saved with no voltage
            // level could not be found again.
            sql.ParamByName("pDYDJID").Value = this.VoltageLevelBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageLevelBox.SelectedValue.Trim();
            DataSet ds = DB.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string ldm = ds.Tables[0].Rows[i][0].ToString().Trim();
                double ldz = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                // A value is only shown if its factor code followed by "|" appears in TJYZList.
                // For example, a row ("BJ05", 1.25) with "BJ05|..." in the list puts 1.25 into
                // AdjustValue5, and rows for unlisted codes are skipped.
                if (PageParam.GetRTrimString("TJYZList").Contains(ldm + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string jm = "BJ" + j.ToString().PadLeft(2, '0');
                        BraraRia.N_CONTROL.gtNumTextBox txt = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("AdjustValue" + j.ToString().Trim());
                        if (ldm.Equals(jm)) txt.Value = ldz;
                    }
                }
            }
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // New and copied records take the price table ID from the page parameter and are
            // stamped with the current user and time. Both fields are read-only, as
            // SetControlState disables them.
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZK_JGBID");
            this.txtWHR.Text = tSession.UserName; this.txtWHRID.Value = tSession.UserId;
            this.UpdateTime.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZK_JGBID");
            this.txtWHR.Text = tSession.UserName; this.txtWHRID.Value = tSession.UserId;
            this.UpdateTime.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
                return false;
            // Only the conductor type is required. An empty voltage level is allowed and is stored
            // as a single space.
            if (this.ConductorTypeBox.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("导体类型不允许为空！");
                return false;
            }
            return true;
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete is keyed by the three header columns and limited by an equality condition
            // on YZID. That condition is built from the ID list made from TJYZList, so only the
            // factors this page manages are removed.
            string yzIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            this.entity.EntityTable.DeleteSql
                = " delete from XLXSBJDYZZK "
            + " where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID  "
            + "  and XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID  "
            + "  and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZK_YZID", yzIDList);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            string yzIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The WHERE clause uses the OLD_-prefixed conductor type and voltage level parameters
            // instead of the new values. That way it finds the row under the keys it had before
            // the edit, while SET writes the new keys.
            entity.EntityTable.UpdateSql
            = " update XLXSBJDYZZK"
            + " set XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID   "
            + "   , XLXSBJDYZZK_DTLX =:XLXSBJDYZZK_DTLX, XLXSBJDYZZK_DYDJID =:XLXSBJDYZZK_DYDJID"
            + "   , XLXSBJDYZZK_WHR=:XLXSBJDYZZK_WHR,XLXSBJDYZZK_WHRID=:XLXSBJDYZZK_WHRID,XLXSBJDYZZK_WHSJ=:XLXSBJDYZZK_WHSJ  "
            + " where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID "
            + " and XLXSBJDYZZK_DTLX =:OLD_XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID =:OLD_XLXSBJDYZZK_DYDJID "
            + " and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZK_YZID", yzIDList);

            // The maintainer name, ID and time are refreshed after the base check passes, so the
            // saved header shows who changed it last.
            this.txtWHR.Text = tSession.UserName; this.txtWHRID.Value = tSession.UserId;
            this.UpdateTime.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            return true;
        }


        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {

            // After a successful save the new keys become the "old" keys and txtYZID goes back to
            // FirstYZID. Later postback reloads and saves then find the record under its current
            // keys.
            this.txtOLD_DTLX.Value = this.ConductorTypeBox.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.VoltageLevelBox.SelectedValue.Trim();
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string jgbid = txtJGBID.Value.Trim();
            string dtlx = ConductorTypeBox.SelectedValue.Trim();
            string dydjid = VoltageLevelBox.SelectedValue.Trim().Equals("") ? " " : VoltageLevelBox.SelectedValue.Trim();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            string yzIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The factor values for these keys and the listed factor IDs are deleted before being
            // inserted again. The keys are put in as literals with quotes doubled, and a blank
            // voltage level becomes a single space to match what is inserted.
            DB.ExecSQL(string.Format(" delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID='{1}' and XLXSBJDYZZ{0}_DTLX='{2}'   and XLXSBJDYZZ{0}_DYDJID='{3}' and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", yzIDList), "K", jgbid.Replace("'", "''"), dtlx.Replace("'", "''"), dydjid.Replace("'", "''")));
            String[] arrYZIDList = PageParam.GetRTrimString("TJYZList").Split(',');
            // All rows from one save share a single timestamp.
            System.DateTime Saveid = System.DateTime.Now;
            for (int i = 0; i < arrYZIDList.Length; i++)
            {
                sql.Clear();
                sql.Add(string.Format(" insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_DTLX,XLXSBJDYZZ{0}_DYDJID,", "K"));
                sql.Add(string.Format(" XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "K"));
                sql.Add(string.Format(" values(:pJGBID,:pDTLX,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                sql.ParamByName("pJGBID").Value = jgbid;
                sql.ParamByName("pDTLX").Value = dtlx;
                sql.ParamByName("pDYDJID").Value = dydjid;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = Saveid;
                for (int j = 1; j <= 20; j++)
                {
                    string ajm = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    BraraRia.N_CONTROL.gtNumTextBox txt = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("AdjustValue" + j.ToString().Trim());
                    // At most one slot matches an entry. For example, "BJ05|Copper(%)" inserts
                    // YZID "BJ05" with AdjustValue5's value, and an entry with no BJnn| prefix
                    // inserts nothing.
                    if (arrYZIDList[i].StartsWith(ajm))
                    {
                        sql.ParamByName("pYZID").Value = ajm.TrimEnd('|');
                        sql.ParamByName("pYZZ").Value = txt.Value;
                        DB.ExecSQL(sql);
                    }
                }

            }
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // Conductor types come from rows with a blank material ID. Voltage levels are listed
            // once each, using the ID as both value and text.
            TComboBox.SetComboBox("DBERP", this.ConductorTypeBox, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);
            TComboBox.SetComboBox("DBERP", this.VoltageLevelBox, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
            base.SetComboxItems();
        }

        private void InitControls()
        {
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Sets each used slot's caption and decimal places from its TJYZList entry, and leaves
        /// unlisted slots as they are.
        /// </summary>
        private void SetTJYZLable()
        {
            string YZIDList = PageParam.GetRTrimString("TJYZList");
            String[] arrYZIDList = YZIDList.Split(',');
            for (int i = 0; i < arrYZIDList.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string ajm = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    BraraRia.N_CONTROL.gtNumTextBox txt = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("AdjustValue" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lbl = (BraraRia.N_CONTROL.gtLabel)Master.ContentFormControl.FindControl("AdjustLabel" + j.ToString().Trim());
                    if (arrYZIDList[i].StartsWith(ajm))
                    {
                        // The caption drops the "BJnn|" prefix and any "(X)", then adds a
                        // full-width colon. For example, "BJ07|Factor(X)" becomes "Factor：" with 4
                        // decimals, and "BJ02|Rate(%)" becomes "Rate(%)：" with 2 decimals.
                        string lblTxt = arrYZIDList[i].Replace(ajm, "").Replace("(X)", "") + "：";
                        lbl.Text = lblTxt;
                        if (arrYZIDList[i].EndsWith("(%)") || arrYZIDList[i].EndsWith("(元)"))
                        { txt.DecimalPlaces = 2; }
                        else if (arrYZIDList[i].EndsWith("(X)")) { txt.DecimalPlaces = 4; }
                    }
                }

            }
        }
        /// <summary>
        /// 获取母版
        /// </summary>
        public MasterSingleCard Master
        {
            // All slot lookups go through this master's ContentFormControl, so the slot controls
            // must sit inside that container for FindControl to find them.
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }



    }
}
