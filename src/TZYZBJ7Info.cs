/*
 * Provides a single-record card for entering price factor values per key of JGBID, cable model,
 * voltage grade, core structure and a main-core cross-section range, stored one row per factor in
 * XLXSBJDYZZ7. The page parameter TJYZList picks which of the 20 ConditionValue slots are shown,
 * labelled and editable: each comma-separated entry starts with "BJnn|", where nn names the slot.
 * Hidden fields keep the key as it was loaded, so edits can find the original rows. On save, the
 * code rejects ranges that overlap existing ones, then deletes and re-inserts one row per listed
 * factor. The report hooks pivot the same rows into one column per factor.
 */
using System;
using System.Linq;
using System.Data;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Web.Security;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.W01;
using BraraRia.N_MISPROAS.W08;
using BraraRia.N_MISPROAS.W12;
using BraraRia.N_WORKFLOW.W01.P0103;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The key of a record is JGBID + XLXHID + DYDJID + XXJGID + ZXJMSX (upper bound) + ZXJMXX
    /// (lower bound). An empty voltage grade or core structure is stored as a single space " ",
    /// never as an empty string. An upper bound of 0 means the range has no upper limit.
    /// </summary>
    public class TZYZBJ7Info : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox ModelComboBox;
        protected gtLabel GtLabel9;
        protected gtComboBox VoltageComboBox;
        protected gtLabel GtLabel2;
        protected gtTextBox CoreStructureTextBox;
        protected gtLabel GtLabel1;
        /// <summary>
        /// Lower bound of the main-core cross-section range. It is saved as XLXSBJDYZZ7_ZXJMXX and
        /// must be non-negative.
        /// </summary>
        protected gtNumTextBox MainCoreMinBox;
        protected gtLabel GtLabel10;
        /// <summary>
        /// Upper bound of the range, saved as XLXSBJDYZZ7_ZXJMSX. The value 0 is treated throughout
        /// as "no upper limit", not as a range ending at zero.
        /// </summary>
        protected gtNumTextBox MainCoreMaxBox;
        protected gtLabel ConditionLabel1;
        /// <summary>
        /// ConditionValueN and ConditionLabelN for N = 1..20 are looked up by name with
        /// FindControl. Their IDs must therefore keep the exact "ConditionValue"/"ConditionLabel" +
        /// number pattern, with no padding.
        /// </summary>
        protected gtNumTextBox ConditionValue1;
        protected gtLabel ConditionLabel11;
        protected gtNumTextBox ConditionValue11;
        protected gtLabel ConditionLabel2;
        protected gtNumTextBox ConditionValue2;
        protected gtLabel ConditionLabel12;
        protected gtNumTextBox ConditionValue12;
        protected gtLabel ConditionLabel3;
        protected gtNumTextBox ConditionValue3;
        protected gtLabel ConditionLabel13;
        protected gtNumTextBox ConditionValue13;
        protected gtLabel ConditionLabel4;
        protected gtNumTextBox ConditionValue4;
        protected gtLabel ConditionLabel14;
        protected gtNumTextBox ConditionValue14;
        protected gtLabel ConditionLabel5;
        protected gtNumTextBox ConditionValue5;
        protected gtLabel ConditionLabel15;
        protected gtNumTextBox ConditionValue15;
        protected gtLabel ConditionLabel6;
        protected gtNumTextBox ConditionValue6;
        protected gtLabel ConditionLabel16;
        protected gtNumTextBox ConditionValue16;
        protected gtLabel ConditionLabel7;
        protected gtNumTextBox ConditionValue7;
        protected gtLabel ConditionLabel17;
        protected gtNumTextBox ConditionValue17;
        protected gtLabel ConditionLabel8;
        protected gtNumTextBox ConditionValue8;
        protected gtLabel ConditionLabel18;
        protected gtNumTextBox ConditionValue18;
        protected gtLabel ConditionLabel9;
        protected gtNumTextBox ConditionValue9;
        protected gtLabel ConditionLabel19;
        protected gtNumTextBox ConditionValue19;
        protected gtLabel ConditionLabel10;
        protected gtNumTextBox ConditionValue10;
        protected gtLabel ConditionLabel20;
        protected gtNumTextBox ConditionValue20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime WriteTimeBox;
        /// <summary>
        /// Holds the current user's id, filled from the session when a record is created, copied or
        /// saved.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID of the record. It comes from the XLXSBJDYZZ7_JGBID page parameter on new/copy and
        /// is part of every query key.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id taken from the FirstYZID page parameter. It is passed to the entity as
        /// XLXSBJDYZZ7_YZID when the record is reloaded on postback.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// Holds XLXHID, DYDJID and XXJGID as they were when the record was last loaded or saved.
        /// They let a postback reload and update the original rows after the user has changed the
        /// visible key fields.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_XXJGID;
        /// <summary>
        /// Hold the range bounds as last loaded or saved. They are used with the other old-key
        /// fields to reload the record and to exclude it from its own overlap check.
        /// </summary>
        protected HiddenField OldMainCoreMaxField;
        protected HiddenField OldMainCoreMinField;

        /// <summary>
        /// Runs on every request. The labels and decimal places are set from TJYZList before
        /// base.InitPage, and on the first request txtYZID is also seeded from the URL.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The module id and name identify this page to the base card. Both are assigned before
            // InitPage uses them.
            UMID = 100860031;
            UMName = "按型号电压芯线结构主芯截面范围调报价";

            CurMaster = this.Master;
            CurEntity = (BraraRia.N_MODEL.Page.EntityManager)this.entity;
            this.PageHeight = 450;
            this.PageWidth = 500;
            // Called on postbacks too, so the slot labels and number formats are applied on every
            // request.
            SetTJYZLable();
            if (!IsPostBack)
            {
                InitControls();
            }

            base.InitPage();
        }

        //在报表的数据集加入自己的字段名和字段描述
        protected override void ReportDataSetAdd()
        {
            //查条件因子表
            BraraRia.N_MISPRO.Data.TDatabase tDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            // Adds one numeric report field per factor defined for the 'BJD' model with TJYS '7'.
            // Each field is named "TZYZ_" plus the factor id, so its name matches the column alias
            // produced in ReportRecordSetAdd.
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);

            // The same factor list and order as in ReportRecordSetAdd. The two queries must stay
            // in step, or the report fields and the record-set columns will not match.
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='7' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            System.Data.DataSet ds = tDatabase.OpenDataSet(tSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string fieldname = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(); //从数据仓库直接取值
                string fieldText = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                base.AddUserReportField("XLXSBJDYZZ7", fieldname, fieldText, "N");
            }

            base.ReportDataSetAdd();
        }

        //在报表的记录集加入自己的的SQL
        protected override void ReportRecordSetAdd()
        {
            // Builds a single-row record set for the current key, with one summed column per
            // factor, pivoted from the one-row-per-factor table.
            BraraRia.N_MISPRO.Data.TDatabase tDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL1 = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);
            tSQL1.Clear();
            tSQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tSQL1.Add("  from XLXSTZYZ");
            tSQL1.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='7' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            System.Data.DataSet ds1 = tDatabase.OpenDataSet(tSQL1);

            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                // Each fragment starts with a comma and pivots one factor. For a factor id A it
                // yields ",sum(decode(XLXSBJDYZZ7_YZID, 'A', XLXSBJDYZZ7_YZZ, 0)) as TZYZ_A". Rows
                // of other factors add 0, so the sum is that factor's value for the key.
                tSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ7_YZID, '{0}', XLXSBJDYZZ7_YZZ, 0)) as TZYZ_{0}", ds1.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // "select 1" gives the comma-led fragments a first select item. Text values are
            // embedded with apostrophes doubled, and empty voltage or core structure becomes " "
            // to match how those columns are stored. The range bounds are appended as plain
            // numbers.
            tSQL.Text = "select 1" + tSQL.Text + " from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ7_XLXHID = '" + this.ModelComboBox.SelectedValue.Trim().Replace("'", "''") + "'" +
                        " and XLXSBJDYZZ7_DYDJID = '" + (this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim().Replace("'", "''")) + "'" +
                        " and XLXSBJDYZZ7_XXJGID= '" + (this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim().Replace("'", "''")) + "'" +
                        " and XLXSBJDYZZ7_ZXJMSX= " + this.MainCoreMaxBox.Value + " and XLXSBJDYZZ7_ZXJMXX= " + this.MainCoreMinBox.Value + "";
            base.AddUserReportSQL("XLXSBJDYZZ7", tSQL);
            base.ReportRecordSetAdd();
        }

        //设置控件的状态
        protected override void SetControlState()
        {
            // All 20 slots start disabled in editable states. Only the slots named in TJYZList are
            // then re-enabled, so unlisted slots can never be typed into.
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.WriteTimeBox.Enabled = false;
            // In other states (browse, for example) the slots keep whatever state the base class
            // set.
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit || this.ControlState == TControlState.Add)
            {
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox text = (gtNumTextBox)this.Master.ContentFormControl.FindControl("ConditionValue" + i);
                    text.Enabled = false;
                }

                string TJYZList = this.PageParam.GetRTrimString("TJYZList");
                string[] TJYZArray = TJYZList.Split(new char[] { ',' });

                for (int j = 0; j < TJYZArray.Length; j++)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        // The two-digit padding and the trailing "|" keep slot numbers from
                        // matching each other by prefix. For example, slot 1 tests "BJ01|" and so
                        // does not match an entry "BJ10|…".
                        string TJYZl = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox text = (gtNumTextBox)this.Master.ContentFormControl.FindControl("ConditionValue" + i.ToString().Trim());
                        if (TJYZArray[j].StartsWith(TJYZl))
                        {
                            text.Enabled = true;
                        }
                    }
                }
            }

        }

        //载入记录值
        protected override void LoadRecord()
        {
            // On the first request the key comes from the URL parameters. On postbacks it comes
            // from the hidden old-key fields, so the record is reloaded under the key it was saved
            // with, even if the user has since edited the key controls.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ7_JGBID", this.PageParam.GetRTrimString("XLXSBJDYZZ7_JGBID"));
                entity.Param.Add("XLXSBJDYZZ7_XLXHID", this.PageParam.GetRTrimString("XLXSBJDYZZ7_XLXHID"));
                // Empty voltage grade or core structure is turned into " ", which matches how
                // those columns are stored.
                entity.Param.Add("XLXSBJDYZZ7_DYDJID", this.PageParam.GetRTrimString("XLXSBJDYZZ7_DYDJID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSBJDYZZ7_DYDJID"));
                entity.Param.Add("XLXSBJDYZZ7_XXJGID", this.PageParam.GetRTrimString("XLXSBJDYZZ7_XXJGID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSBJDYZZ7_XXJGID"));
                entity.Param.Add("XLXSBJDYZZ7_ZXJMSX", this.PageParam.GetRTrimString("XLXSBJDYZZ7_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZ7_ZXJMXX", this.PageParam.GetRTrimString("XLXSBJDYZZ7_ZXJMXX"));
                entity.Param.Add("XLXSBJDYZZ7_YZID", this.PageParam.GetRTrimString("XLXSBJDYZZ7_YZID"));
            }
            else
            {

                entity.Param.Add("XLXSBJDYZZ7_JGBID", this.txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ7_XLXHID", this.txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ7_DYDJID", this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ7_XXJGID", this.txtOLD_XXJGID.Value.Trim().Equals("") ? " " : this.txtOLD_XXJGID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ7_ZXJMSX", this.OldMainCoreMaxField.Value); //计算更新需要用到上ZXJMSX  85187
                entity.Param.Add("XLXSBJDYZZ7_ZXJMXX", this.OldMainCoreMinField.Value); //计算更新需要用到上ZXJMXX  85187
                entity.Param.Add("XLXSBJDYZZ7_YZID", this.txtYZID.Value.Trim());
            }
            // The base load fills the key controls from the entity. After that the hidden old-key
            // fields are refreshed from those controls, and the factor values are read separately
            // into the slot boxes.
            base.LoadRecord();

            //更新附加字段
            this.txtOLD_XLXHID.Value = this.ModelComboBox.SelectedValue.Trim();
            // The old-key fields now match the freshly loaded record. Later postbacks and the
            // edit-mode overlap check rely on this.
            this.txtOLD_DYDJID.Value = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim(); ;
            this.txtOLD_XXJGID.Value = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim();
            this.OldMainCoreMaxField.Value = this.MainCoreMaxBox.Value.ToString().Trim();
            this.OldMainCoreMinField.Value = this.MainCoreMinBox.Value.ToString().Trim();


            //SQL
            BraraRia.N_MISPRO.Data.TDatabase tDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);
            tSQL.Clear();
            // Reads every factor value stored under the loaded key. The table suffix 7 is written
            // in via string.Format, while the key values are bound as parameters.
            tSQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 7));
            tSQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID  ", 7));
            tSQL.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_XXJGID=:pXXJGID  ", 7));
            tSQL.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", 7));
            tSQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", 7));

            tSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            tSQL.ParamByName("pXLXHID").Value = this.ModelComboBox.SelectedValue.Trim();
            tSQL.ParamByName("pDYDJID").Value = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim();
            tSQL.ParamByName("pXXJGID").Value = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim();
            tSQL.ParamByName("pZXJMSX").Value = this.MainCoreMaxBox.Value;
            tSQL.ParamByName("pZXJMXX").Value = this.MainCoreMinBox.Value;
            System.Data.DataSet ds = tDatabase.OpenDataSet(tSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string yzid = ds.Tables[0].Rows[i][0].ToString().Trim();
                // The stored value is parsed from its string form with CMISproConvert.StrToFloat
                // before it is put into the box.
                double yzz = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                // Only factors listed in TJYZList are shown. For example, a row with yzid "BJ05"
                // and value 1.2 sets ConditionValue5 to 1.2 when TJYZList contains "BJ05|".
                if (this.PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string TJYZl = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox text = (gtNumTextBox)this.Master.ContentFormControl.FindControl("ConditionValue" + j.ToString().Trim());
                        if (yzid.Equals(TJYZl)) text.Value = yzz;
                    }
                }
            }


        }

        //新建时取URL的参数值赋到表控件中
        protected override void OnNewRecorder()
        {
            // A new record takes its JGBID from the URL, and its maintainer and maintenance time
            // from the session and the current clock.
            base.OnNewRecorder();
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZ7_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.WriteTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            // When YCLQDCXWSZ is "Y", model and voltage are preset from the URL key parameters. A
            // non-empty XLXHID parameter, checked next, overrides the model either way.
            if (this.PageParam.GetRTrimString("YCLQDCXWSZ").Equals("Y"))
            {
                this.ModelComboBox.SelectedValue = this.PageParam.GetRTrimString("XLXSBJDYZZ7_XLXHID");
                this.VoltageComboBox.SelectedValue = this.PageParam.GetRTrimString("XLXSBJDYZZ7_DYDJID");
            }
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }

        }

        //复制加时取URL的参数值赋到表控件中
        protected override void OnCopyRecorder()
        {
            // Copying keeps the copied key and values but resets JGBID, maintainer and time, just
            // as a new record does.
            base.OnCopyRecorder();
            this.txtJGBID.Value = this.PageParam.GetRTrimString("XLXSBJDYZZ7_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.WriteTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        //保存时进行相关的数据逻辑验证
        protected override bool DataLogicValid()
        {
            // Checks run in order, and the first failure shows a message and stops the save: base
            // checks, non-negative bounds, lower ≤ upper, then an overlap check for each factor.
            if (!base.DataLogicValid())
                return false;
            //数值类型的n项系数，可为空，不允许是负数
            if (this.MainCoreMinBox.Value < 0)
            {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            if (this.MainCoreMaxBox.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            // The order check is skipped when the upper bound is 0 (open range). For example, min
            // 50 and max 0 is accepted as "50 and above", but min 50 and max 30 is rejected.
            if (this.MainCoreMaxBox.Value != 0)
            {
                if (this.MainCoreMinBox.Value > this.MainCoreMaxBox.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }


            BraraRia.N_MISPRO.Data.TDatabase tDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);

            string TJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] TJYZArray = TJYZList.Split(new char[] { ',' });
            // Each factor in TJYZList is checked on its own against rows with the same JGBID,
            // factor id, model, voltage grade and core structure. The first clash found stops the
            // save.
            for (int i = 0; i < TJYZArray.Length; i++)
            {
                // Add and Copy create a new key, so every existing row counts. In other states
                // (edit) the record's own old key is excluded in the other branch.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    tSQL.Clear();
                    tSQL.Add("select XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                    tSQL.Add("from XLXSBJDYZZ7 ");
                    tSQL.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                    tSQL.Add(" and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                    tSQL.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID  ");
                    // The overlap test between an existing range [exMin, exMax] and the new [min,
                    // max] has three clauses. The first is true when exMin falls inside the new
                    // range, or exMin ≥ min if the new range is open.
                    tSQL.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX ");
                    }
                    tSQL.Add("        ) ");
                    tSQL.Add("     or (");

                    // The second clause is true when an existing bounded exMax falls inside the
                    // new range. When the new range is open, exMax ≥ min counts, and an existing
                    // open range always counts.
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        tSQL.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                    }


                    tSQL.Add("        ) ");
                    // The third clause is true when the existing range contains the new one. For
                    // example, existing 10～25 and new 16～35 clash through the second clause (25
                    // lies in 16..35). New 30～50 passes all three: 10 ≥ 30 fails, 25 ≥ 30 fails,
                    // and 25 ≥ 50 fails.
                    tSQL.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                    tSQL.Add("      ) ");

                    tSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    // The factor id is the part of the TJYZList entry before "|", so "BJ03|name"
                    // gives "BJ03".
                    tSQL.ParamByName("pYZID").Value = TJYZArray[i].Split(new char[] { '|' })[0];
                    tSQL.ParamByName("pXLXHID").Value = this.ModelComboBox.SelectedValue.Trim();
                    tSQL.ParamByName("pDYDJID").Value = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim();
                    tSQL.ParamByName("pXXJGID").Value = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim();
                    tSQL.ParamByName("pZXJMXX").Value = this.MainCoreMinBox.Value;
                    // pZXJMSX gets a value only when an upper bound is given. The upper-bound
                    // comparisons in the two clauses above are also added only in that case.
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.ParamByName("pZXJMSX").Value = this.MainCoreMaxBox.Value;
                    }
                    System.Data.DataSet ds = tDatabase.OpenDataSet(tSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string zxjmfw = "";
                        string xhmess = "（型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim() + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";
                        // The message shows the clashing range as "min～max", or "min～--" when the
                        // stored upper bound is 0. It also shows the conflicting model, voltage
                        // and core structure.
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                            zxjmfw = ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                        else
                            zxjmfw = ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";

                        // The factor is named by its whole TJYZList entry with "(X)" removed.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", zxjmfw, TJYZArray[i].Replace("(X)", ""), xhmess));
                        return false;
                    }
                }
                else
                {
                    tSQL.Clear();
                    tSQL.Add("select XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                    tSQL.Add("from XLXSBJDYZZ7 ");
                    tSQL.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                    // Excludes the record being edited. A row is its own if every key column
                    // equals the old key held in the hidden fields, so a row differing in any one
                    // of them is still checked.
                    tSQL.Add(" and (XLXSBJDYZZ7_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZ7_ZXJMSX<>:pOLDZXJMSX ");
                    tSQL.Add(" or XLXSBJDYZZ7_XLXHID<>:pOLDXLXHID or XLXSBJDYZZ7_DYDJID<>:pOLDDYDJID ");
                    tSQL.Add(" or XLXSBJDYZZ7_XXJGID<>:pOLDXXJGID )");
                    tSQL.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX ");
                    }
                    tSQL.Add("        ) ");
                    tSQL.Add("     or (");

                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        tSQL.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                    }

                    tSQL.Add("        ) ");
                    tSQL.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                    tSQL.Add("      ) ");

                    // Apart from the self-exclusion, this branch tests for the same overlap within
                    // the same new model, voltage and core structure as the Add/Copy branch.
                    tSQL.Add("      and ( XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID");
                    tSQL.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID )");

                    tSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    tSQL.ParamByName("pYZID").Value = TJYZArray[i].Split(new char[] { '|' })[0];
                    tSQL.ParamByName("pOLDXLXHID").Value = this.txtOLD_XLXHID.Value.Trim();
                    tSQL.ParamByName("pOLDDYDJID").Value = this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim();
                    tSQL.ParamByName("pOLDXXJGID").Value = this.txtOLD_XXJGID.Value.Trim().Equals("") ? " " : this.txtOLD_XXJGID.Value.Trim();
                    tSQL.ParamByName("pOLDZXJMXX").Value = this.OldMainCoreMinField.Value;
                    tSQL.ParamByName("pOLDZXJMSX").Value = this.OldMainCoreMaxField.Value;
                    tSQL.ParamByName("pZXJMXX").Value = this.MainCoreMinBox.Value;
                    tSQL.ParamByName("pXLXHID").Value = this.ModelComboBox.SelectedValue.Trim();
                    tSQL.ParamByName("pDYDJID").Value = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim();
                    tSQL.ParamByName("pXXJGID").Value = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim();
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        tSQL.ParamByName("pZXJMSX").Value = this.MainCoreMaxBox.Value;
                    }
                    System.Data.DataSet ds = tDatabase.OpenDataSet(tSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string zxjmfw = "";
                        string xhmess = "（型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim() + "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                            zxjmfw = ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                        else
                            zxjmfw = ds.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", zxjmfw, TJYZArray[i].Replace("(X)", ""), xhmess));
                        return false;
                    }
                }
            }

            return true;
        }

        //删除前逻辑验证
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete statement matches the whole record key plus the set of factor ids from
            // TJYZList. All factor rows of the record are therefore removed together, not just the
            // one row the entity points at.
            string yzIn = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            this.entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID " +
                                                  " and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID" +
                                                  " and XLXSBJDYZZ7_DYDJID=isnull(:XLXSBJDYZZ7_DYDJID,' ')" +
                                                  " and XLXSBJDYZZ7_XXJGID=isnull(:XLXSBJDYZZ7_XXJGID,' ')" +
                                                  " and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX" +
                                                  " and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX" +
                                                  " and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", yzIn);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Base checks run first. The custom update statement is installed only if they pass.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string yzIn = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // The SET part writes the new key, but the WHERE part finds rows by the OLD_ key
            // parameters. This is how a change to model, voltage, core structure or range moves
            // the existing rows to the new key. Null inputs are stored as " " or 0.
            this.entity.EntityTable.UpdateSql = "  update XLXSBJDYZZ7  set XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID" +
                                                 ",  XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID" +
                                                 ", XLXSBJDYZZ7_DYDJID=isnull(:XLXSBJDYZZ7_DYDJID,' ')" +
                                                 ",   XLXSBJDYZZ7_XXJGID =isnull(:XLXSBJDYZZ7_XXJGID,' ')" +
                                                 ", XLXSBJDYZZ7_ZXJMSX=isnull(:XLXSBJDYZZ7_ZXJMSX,0)" +
                                                 ", XLXSBJDYZZ7_ZXJMXX=isnull(:XLXSBJDYZZ7_ZXJMXX,0)" +
                                                 ",XLXSBJDYZZ7_YZZ=isnull(:XLXSBJDYZZ7_YZZ,0)" +
                                                 ",  XLXSBJDYZZ7_WHR=:XLXSBJDYZZ7_WHR" +
                                                 ", XLXSBJDYZZ7_WHRID=:XLXSBJDYZZ7_WHRID" +
                                                 ", XLXSBJDYZZ7_WHSJ=:XLXSBJDYZZ7_WHSJ" +
                                                 "  where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID" +
                                                 "  and XLXSBJDYZZ7_XLXHID =:OLD_XLXSBJDYZZ7_XLXHID" +
                                                 " and XLXSBJDYZZ7_DYDJID=:OLD_XLXSBJDYZZ7_DYDJID" +
                                                 "  and XLXSBJDYZZ7_XXJGID =:OLD_XLXSBJDYZZ7_XXJGID" +
                                                 " and XLXSBJDYZZ7_ZXJMSX=:OLD_XLXSBJDYZZ7_ZXJMSX" +
                                                 " and XLXSBJDYZZ7_ZXJMXX=:OLD_XLXSBJDYZZ7_ZXJMXX" +
                                                 " and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZ7_YZID", yzIn);
            // The maintainer and time controls are refreshed just before saving, so the saved
            // record shows who saved it and when.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.WriteTimeBox.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
            return true;
        }

        //保存后的事件
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //更新附加字段
            this.txtOLD_XLXHID.Value = this.ModelComboBox.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim(); ;
            this.txtOLD_XXJGID.Value = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim();
            this.OldMainCoreMaxField.Value = this.MainCoreMaxBox.Value.ToString().Trim();
            this.OldMainCoreMinField.Value = this.MainCoreMinBox.Value.ToString().Trim();
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string JGBID = this.txtJGBID.Value.Trim();
            string XLXHID = this.ModelComboBox.SelectedValue.Trim();
            string DYDJID = this.VoltageComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageComboBox.SelectedValue.Trim(); ;
            string XXJGID = this.CoreStructureTextBox.Text.Trim().Equals("") ? " " : this.CoreStructureTextBox.Text.Trim(); ;
            //更新因子值表 
            BraraRia.N_MISPRO.Data.TDatabase tDatabase = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder tSQL = new BraraRia.N_MISPRO.Data.SqlBuilder(tDatabase);
            tSQL.Clear();
            string yzIN = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // Deletes every row for the saved key and the listed factors. The loop below then
            // inserts them again, leaving exactly one row per listed factor that carries the
            // current slot values.
            tSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and XLXSBJDYZZ{0}_DYDJID=:pDYDJID  and XLXSBJDYZZ{0}_XXJGID=:pXXJGID and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", yzIN), 7));
            tSQL.ParamByName("pJGBID").Value = JGBID;
            tSQL.ParamByName("pXLXHID").Value = XLXHID;
            tSQL.ParamByName("pDYDJID").Value = DYDJID;
            tSQL.ParamByName("pXXJGID").Value = XXJGID;
            tSQL.ParamByName("pZXJMSX").Value = MainCoreMaxBox.Value;
            tSQL.ParamByName("pZXJMXX").Value = MainCoreMinBox.Value;
            tDatabase.ExecSQL(tSQL);

            string[] TJYZArray = this.PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            // One timestamp is taken for the whole save, so every row inserted in this save gets
            // the same maintenance time.
            DateTime _now = System.DateTime.Now;
            for (int j = 0; j < TJYZArray.Length; j++)
            {
                tSQL.Clear();
                tSQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLXHID, XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_XXJGID,XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX, ", 7));
                tSQL.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 7));
                tSQL.Add(string.Format(" values(:pJGBID,:pXLXHID, :pDYDJID, :pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                tSQL.ParamByName("pJGBID").Value = JGBID;
                tSQL.ParamByName("pXLXHID").Value = XLXHID;
                tSQL.ParamByName("pDYDJID").Value = DYDJID;
                tSQL.ParamByName("pXXJGID").Value = XXJGID;
                tSQL.ParamByName("pZXJMSX").Value = MainCoreMaxBox.Value.ToString().Trim();
                tSQL.ParamByName("pZXJMXX").Value = MainCoreMinBox.Value.ToString().Trim();
                tSQL.ParamByName("pWHR").Value = this.tSession.UserName;
                tSQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = _now;
                // Each TJYZList entry is matched to its slot by its "BJnn|" prefix. The id written
                // is the prefix without "|" (for example "BJ07"), and the value is taken from
                // ConditionValue7. Entries that match no slot 01..20 insert nothing.
                for (int i = 1; i <= 20; i++)
                {
                    string TJYZ = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox text = (gtNumTextBox)this.Master.ContentFormControl.FindControl("ConditionValue" + i.ToString().Trim());
                    if (TJYZArray[j].StartsWith(TJYZ))
                    {
                        tSQL.ParamByName("pYZID").Value = TJYZ.TrimEnd(new char[] { '|' });
                        tSQL.ParamByName("pYZZ").Value = text.Value;
                        tDatabase.ExecSQL(tSQL);
                    }
                }
            }

            return base.Master_AfterSaveAction(sender, e);
        }

        //设置下拉框
        protected override void SetComboxItems()
        {
            // The model list skips rows whose TYBZ is 'Y', and a null TYBZ counts as 'N'. The
            // voltage list uses the same filter but is ordered by XLDYDJB_XH instead of by id.
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", ModelComboBox, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", VoltageComboBox, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            base.SetComboxItems();
        }


        //初始化页面前的控件赋值
        private void InitControls()
        {
            // Runs only on the first request. After that txtYZID keeps its value across postbacks
            // in its hidden field, until a save sets it again.
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

        }

        //从客户端传入的参数值获取Lable值
        private void SetTJYZLable()
        {
            // Labels and number formats come only from TJYZList. Slots not named in it keep their
            // markup defaults.
            string TJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] TJYZSAarray = TJYZList.Split(new char[] { ',' });

            for (int j = 0; j < TJYZSAarray.Length; j++)
            {
                for (int i = 1; i <= 20; i++)
                {
                    string TJYZl = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    BraraRia.N_CONTROL.gtNumTextBox ctl = (BraraRia.N_CONTROL.gtNumTextBox)this.Master.ContentFormControl.FindControl("ConditionValue" + i.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lbl = (BraraRia.N_CONTROL.gtLabel)this.Master.ContentFormControl.FindControl("ConditionLabel" + i.ToString().Trim());
                    if (TJYZSAarray[j].StartsWith(TJYZl))
                    {
                        // The label is the entry with its "BJnn|" prefix and any "(X)" removed,
                        // plus a full-width colon. For example, "BJ03|name(X)" becomes "name："
                        // with 4 decimal places, while "BJ04|name(%)" keeps "(%)" in its label and
                        // gets 2 decimal places.
                        string yzmc = TJYZSAarray[j].Replace(TJYZl, "").Replace("(X)", "") + "：";
                        lbl.Text = yzmc;
                        if (TJYZSAarray[j].EndsWith("(%)") || TJYZSAarray[j].EndsWith("(元)"))
                        {
                            ctl.DecimalPlaces = 2;
                        }
                        else if (TJYZSAarray[j].EndsWith("(X)"))
                        {
                            ctl.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed view of the page's master page. FindControl on its ContentFormControl is how the
        /// numbered slot controls are reached.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Entity for this card. Page_Load exposes it to the base class as CurEntity, and
        /// LoadRecord fills its Param collection with the record key.
        /// </summary>
        private PriceFactorByCoreStructureEntity entity = new PriceFactorByCoreStructureEntity();

    }
}
