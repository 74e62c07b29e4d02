/*
 * Edits one group of rows in XLXSJGBYZZB that share a JGBID and a start/end range of the main core
 * section, with one factor value for each factor ID listed in the TJYZList page parameter.
 * Validation rejects negative or inverted ranges, and any range that overlaps a stored range for
 * the same JGBID and factor; an end of 0 counts as open-ended. On save, the entity's UpdateSql is
 * replaced so it moves every listed factor row from the old range to the new one. The factor rows
 * are then deleted and reinserted from the ten factor boxes. Hidden fields carry the range as last
 * loaded or saved across postbacks, so LoadRecord, the edit overlap check and the update can still
 * find the group after the visible boxes change.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_PUBLIC2;
    using System;
    using System.Data;
    using System.Web.UI.WebControls;

    public class CoreSectionPriceInfoPage : SingleCardBase
    {
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datMaintainTime;
        /// <summary>
        /// Id of the logged-on user, stamped on save, copy and new next to the name shown in
        /// txtWHR.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        /// <summary>
        /// Holds the FirstYZID page parameter, which LoadRecord passes as the XLXSJGBYZZB_YZID key
        /// when it reloads the record on a postback.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// Start of the range as last loaded or saved, kept in a hidden field so postbacks can find
        /// the stored rows after the user edits txtCoreSectionStart; txtOldCoreSectionEnd does the
        /// same for the end.
        /// </summary>
        protected HiddenField txtOLD_ZXJMS;
        protected HiddenField txtOldCoreSectionEnd;
        /// <summary>
        /// Record model given to the base page as CurEntity. Its DeleteSql and UpdateSql are
        /// replaced before each delete and save so that they act on every factor row of the range.
        /// </summary>
        private CoreSectionPriceAdjustmentTable entity = new CoreSectionPriceAdjustmentTable();
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtCoreSectionStart;
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtCoreSectionEnd;
        protected gtLabel lblFactor1;
        protected gtNumTextBox txtFactor1;
        protected gtLabel lblFactor2;
        protected gtNumTextBox txtFactor2;
        protected gtLabel lblFactor3;
        protected gtNumTextBox txtFactor3;
        protected gtLabel lblFactor4;
        protected gtNumTextBox txtFactor4;
        protected gtLabel lblFactor5;
        protected gtNumTextBox txtFactor5;
        protected gtLabel lblFactor6;
        protected gtNumTextBox txtFactor6;
        protected gtLabel lblFactor7;
        protected gtNumTextBox txtFactor7;
        protected gtLabel lblFactor8;
        protected gtNumTextBox txtFactor8;
        protected gtLabel lblFactor9;
        protected gtNumTextBox txtFactor9;
        protected gtLabel lblFactor10;
        protected gtNumTextBox txtFactor10;
        protected gtLabel GtLabel5;

        /// <summary>
        /// Runs the checks in order and stops at the first failure, showing a message. The base
        /// validation runs only after all of them pass.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (this.txtCoreSectionStart.Value < 0.0)
            {
                base.ShowMessage("主芯截面始--不允许为负数！");
                return false;
            }
            if (this.txtCoreSectionEnd.Value < 0.0)
            {
                base.ShowMessage("主芯截面止--不允许为负数！");
                return false;
            }
            // An end of 0 means no upper bound, so this check applies only when an end is given:
            // 30 to 0 passes, 30 to 20 fails.
            if ((this.txtCoreSectionEnd.Value != 0.0) && (this.txtCoreSectionStart.Value > this.txtCoreSectionEnd.Value))
            {
                base.ShowMessage("主芯截面始不允许超过主芯截面止！");
                return false;
            }
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(database);
            // Each comma-separated TJYZList entry has the form 'ID|label'. The text before '|' is
            // the factor ID, and one overlap query runs for each entry.
            string[] strArray = base.PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i++)
            {
                DataSet set;
                string str;
                // A new or copied record has no stored rows of its own, so every stored range for
                // this JGBID and factor counts as a conflict.
                if ((base.ControlState == TControlState.Add) || (base.ControlState == TControlState.Copy))
                {
                    tsql.Clear();
                    // The WHERE clause matches a stored range that starts inside the new one, ends
                    // inside it, or begins at or before the new start and ends at 0 or past the
                    // new end. For a new range of 10 to 20, stored 5 to 15 matches on its end, 12
                    // to 40 on its start and 5 to 0 on the last clause; 25 to 30 matches nothing.
                    tsql.Add("select XLXSJGBYZZB_ZXJMS, XLXSJGBYZZB_ZXJMZ ");
                    tsql.Add("from XLXSJGBYZZB ");
                    tsql.Add("where XLXSJGBYZZB_JGBID=:pJGBID and XLXSJGBYZZB_YZID=:pYZID ");
                    tsql.Add(" and ((XLXSJGBYZZB_ZXJMS>=:pZXJMS ");
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.Add("   and XLXSJGBYZZB_ZXJMS<=:pZXJMZ ");
                    }
                    tsql.Add("        ) ");
                    tsql.Add("     or (");
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.Add("     XLXSJGBYZZB_ZXJMZ>0 and XLXSJGBYZZB_ZXJMZ>=:pZXJMS and XLXSJGBYZZB_ZXJMZ<=:pZXJMZ ");
                    }
                    else
                    {
                        // The new range has no end here, so a stored open-ended range, or one that
                        // ends at or after the new start, is a conflict.
                        tsql.Add("     (XLXSJGBYZZB_ZXJMZ>0 and XLXSJGBYZZB_ZXJMZ>=:pZXJMS) or (XLXSJGBYZZB_ZXJMZ=0) ");
                    }
                    tsql.Add("        ) ");
                    tsql.Add("     or (XLXSJGBYZZB_ZXJMS<=:pZXJMS and (XLXSJGBYZZB_ZXJMZ=0 or XLXSJGBYZZB_ZXJMZ>=:pZXJMZ))");
                    tsql.Add("      ) ");
                    tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    // Only the ID before '|' is bound, so 'JZ03|X' gives 'JZ03'.
                    tsql.ParamByName("pYZID").Value = strArray[i].Split(new char[] { '|' })[0];
                    tsql.ParamByName("pZXJMS").Value = this.txtCoreSectionStart.Value;
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.ParamByName("pZXJMZ").Value = this.txtCoreSectionEnd.Value;
                    }
                    // Any returned row is a conflict, and the method returns at the first factor
                    // that has one.
                    set = database.OpenDataSet(tsql);
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        str = "";
                        // Only the first matching row is reported. Its stored end decides the
                        // display: 5 and 15 show as 5～15, and 5 and 0 show as 5～-- to mark the
                        // range as open-ended.
                        if (CMISproConvert.StrToFloat(set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMZ"].ToString()) != 0.0)
                        {
                            str = set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMS"].ToString().Trim() + "～" + set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMZ"].ToString().Trim();
                        }
                        else
                        {
                            str = set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMS"].ToString().Trim() + "～--";
                        }
                        // {1} is the whole list entry, label included; {0} is the conflicting
                        // range built above.
                        base.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】的记录有交集，不允许保存！", str, strArray[i]));
                        return false;
                    }
                }
                else
                {
                    // Editing leaves out only the rows whose start and end both equal the hidden
                    // old values, so the record being edited does not conflict with itself.
                    tsql.Clear();
                    tsql.Add("select XLXSJGBYZZB_ZXJMS, XLXSJGBYZZB_ZXJMZ ");
                    tsql.Add("from XLXSJGBYZZB ");
                    tsql.Add("where XLXSJGBYZZB_JGBID=:pJGBID and XLXSJGBYZZB_YZID=:pYZID ");
                    tsql.Add(" and (XLXSJGBYZZB_ZXJMS<>:pOLDZXJMS or XLXSJGBYZZB_ZXJMZ<>:pOLDZXJMZ )");
                    tsql.Add(" and ((XLXSJGBYZZB_ZXJMS>=:pZXJMS ");
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.Add("   and XLXSJGBYZZB_ZXJMS<=:pZXJMZ ");
                    }
                    tsql.Add("        ) ");
                    tsql.Add("     or (");
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.Add("     XLXSJGBYZZB_ZXJMZ>0 and XLXSJGBYZZB_ZXJMZ>=:pZXJMS and XLXSJGBYZZB_ZXJMZ<=:pZXJMZ ");
                    }
                    else
                    {
                        tsql.Add("     (XLXSJGBYZZB_ZXJMZ>0 and XLXSJGBYZZB_ZXJMZ>=:pZXJMS) or (XLXSJGBYZZB_ZXJMZ=0) ");
                    }
                    tsql.Add("        ) ");
                    tsql.Add("     or (XLXSJGBYZZB_ZXJMS<=:pZXJMS and (XLXSJGBYZZB_ZXJMZ=0 or XLXSJGBYZZB_ZXJMZ>=:pZXJMZ))");
                    tsql.Add("      ) ");
                    tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    tsql.ParamByName("pYZID").Value = strArray[i].Split(new char[] { '|' })[0];
                    tsql.ParamByName("pOLDZXJMS").Value = this.txtOLD_ZXJMS.Value.Trim();
                    tsql.ParamByName("pOLDZXJMZ").Value = this.txtOldCoreSectionEnd.Value.Trim();
                    tsql.ParamByName("pZXJMS").Value = this.txtCoreSectionStart.Value;
                    if (this.txtCoreSectionEnd.Value != 0.0)
                    {
                        tsql.ParamByName("pZXJMZ").Value = this.txtCoreSectionEnd.Value;
                    }
                    set = database.OpenDataSet(tsql);
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        str = "";
                        if (CMISproConvert.StrToFloat(set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMZ"].ToString()) != 0.0)
                        {
                            str = set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMS"].ToString().Trim() + "～" + set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMZ"].ToString().Trim();
                        }
                        else
                        {
                            str = set.Tables[0].Rows[0]["XLXSJGBYZZB_ZXJMS"].ToString().Trim() + "～--";
                        }
                        base.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】的记录有交集，不允许保存！", str, strArray[i]));
                        return false;
                    }
                }
            }
            return base.DataLogicValid();
        }

        /// <summary>
        /// Picks the decimal places for a factor box. The default is 2. It is 5 when the factor's
        /// XLXSTZYZ row with MXBH 'JZJ' and TJYS 'B' has JJFS 'JJ'. A factor with no such row keeps
        /// 2.
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            int num = 2;
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(database);
            tsql.Clear();
            tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tsql.Add("  from XLXSTZYZ");
            tsql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='B' ");
            tsql.Add(" and XLXSTZYZ_YZID = :pYZID ");
            tsql.ParamByName("pYZID").Value = sYZID;
            DataSet set = database.OpenDataSet(tsql);
            if (set.Tables[0].Rows.Count > 0)
            {
                if (set.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    num = 5;
                }
            }
            return num;
        }

        /// <summary>
        /// Called only on the first load; after that the value travels in the hidden field.
        /// </summary>
        private void InitControls()
        {
            this.txtYZID.Value = base.PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Runs after the base save. It first records the saved range as the new old values, so the
        /// next postback finds the group. It then clears the range's rows for the listed factor IDs
        /// and inserts one row per list entry.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            this.txtOLD_ZXJMS.Value = this.txtCoreSectionStart.Value.ToString().Trim();
            this.txtOldCoreSectionEnd.Value = this.txtCoreSectionEnd.Value.ToString().Trim();
            this.txtYZID.Value = base.PageParam.GetRTrimString("FirstYZID");
            string sJGBID = this.txtJGBID.Value.Trim();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ssql = new SqlBuilder(db);
            ssql.Clear();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(base.PageParam.GetRTrimString("TJYZList"));
            // The delete uses the range as it is now entered, so rows that UpdateSql moved to this
            // range are cleared before the inserts. Rows whose factor ID is not in the list are
            // left as they are.
            ssql.Add("delete from XLXSJGBYZZB where XLXSJGBYZZB_JGBID=:pJGBID and XLXSJGBYZZB_ZXJMS=:pZXJMS and XLXSJGBYZZB_ZXJMZ=:pZXJMZ  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZB_YZID", sYZIDList));
            ssql.ParamByName("pJGBID").Value = sJGBID;
            ssql.ParamByName("pZXJMS").Value = this.txtCoreSectionStart.Value;
            ssql.ParamByName("pZXJMZ").Value = this.txtCoreSectionEnd.Value;
            db.ExecSQL(ssql);
            string[] strArray = base.PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            // The time is taken once, so every inserted row carries the same maintenance time.
            DateTime now = DateTime.Now;
            for (int i = 0; i < strArray.Length; i++)
            {
                ssql.Clear();
                ssql.Add("insert into XLXSJGBYZZB(XLXSJGBYZZB_JGBID,XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ,XLXSJGBYZZB_YZID,XLXSJGBYZZB_YZZ,XLXSJGBYZZB_WHR,XLXSJGBYZZB_WHRID,XLXSJGBYZZB_WHSJ)");
                ssql.Add(" values(:pJGBID,:pZXJMS,:pZXJMZ,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                ssql.ParamByName("pJGBID").Value = sJGBID;
                // The insert binds start and end as text from the boxes, while the delete above
                // binds their numeric values.
                ssql.ParamByName("pZXJMS").Value = this.txtCoreSectionStart.Value.ToString().Trim();
                ssql.ParamByName("pZXJMZ").Value = this.txtCoreSectionEnd.Value.ToString().Trim();
                ssql.ParamByName("pWHR").Value = this.tSession.UserName;
                ssql.ParamByName("pWHRID").Value = this.tSession.UserId;
                ssql.ParamByName("pWHSJ").Value = now;
                // Each ID writes the box with its own number, so JZ04 writes txtFactor4. An entry
                // with an ID outside JZ01 to JZ10 matches no branch and inserts nothing, and the
                // next Clear discards the parameters bound for it.
                if (strArray[i].StartsWith("JZ01|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ01";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor1.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ02|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ02";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor2.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ03|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ03";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor3.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ04|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ04";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor4.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ05|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ05";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor5.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ06|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ06";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor6.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ07|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ07";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor7.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ08|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ08";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor8.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ09|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ09";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor9.Value;
                    db.ExecSQL(ssql);
                }
                else if (strArray[i].StartsWith("JZ10|"))
                {
                    ssql.ParamByName("pYZID").Value = "JZ10";
                    ssql.ParamByName("pYZZ").Value = this.txtFactor10.Value;
                    db.ExecSQL(ssql);
                }
            }
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string sYZIDList = TZYZBJAInfo.GetYZIDList(base.PageParam.GetRTrimString("TJYZList"));
            // Widens the delete to every row with the same JGBID and range whose factor ID is in
            // the list, so one delete removes the whole group rather than a single factor row.
            this.entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZB where XLXSJGBYZZB_JGBID=:XLXSJGBYZZB_JGBID and XLXSJGBYZZB_ZXJMS =:XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ =:XLXSJGBYZZB_ZXJMZ and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZB_YZID", sYZIDList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            return base.Master_BeforeEditAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The base checks run first. If they return false, the save stops before the update
            // SQL or the maintainer fields are changed.
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }
            string sYZIDList = TZYZBJAInfo.GetYZIDList(base.PageParam.GetRTrimString("TJYZList"));
            // Moves every listed factor row from the old range, given by the OLD_ parameters, to
            // the new one. isnull stores a missing start or end as 0, and the overlap check reads
            // an end of 0 as open-ended.
            this.entity.EntityTable.UpdateSql = " update XLXSJGBYZZB  set XLXSJGBYZZB_ZXJMS= isnull(:XLXSJGBYZZB_ZXJMS,0), XLXSJGBYZZB_ZXJMZ = isnull(:XLXSJGBYZZB_ZXJMZ,0)   where XLXSJGBYZZB_JGBID=:XLXSJGBYZZB_JGBID and XLXSJGBYZZB_ZXJMS =:OLD_XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ =:OLD_XLXSJGBYZZB_ZXJMZ  and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZB_YZID", sYZIDList);
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datMaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        /// <summary>
        /// After the base copy, the JGBID is reset from the page parameters, and the maintainer
        /// name, id and time are set to the current user and the current time.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtJGBID.Value = base.PageParam.GetRTrimString("XLXSJGBYZZB_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datMaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtJGBID.Value = base.PageParam.GetRTrimString("XLXSJGBYZZB_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datMaintainTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // A non-empty start parameter causes both start and end to be prefilled. The end is
            // parsed even when its own parameter is empty.
            if (!base.PageParam.GetRTrimString("XLXSJGBYZZB_ZXJMS").Equals(""))
            {
                this.txtCoreSectionStart.Value = CMISproConvert.StrToFloat(base.PageParam.GetRTrimString("XLXSJGBYZZB_ZXJMS"));
                this.txtCoreSectionEnd.Value = CMISproConvert.StrToFloat(base.PageParam.GetRTrimString("XLXSJGBYZZB_ZXJMZ"));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860165;
            this.UMName = "按主芯截面范围调表价";
            base.CurMaster = this.Master;
            base.CurEntity = this.entity;
            base.PageHeight = 400;
            base.PageWidth = 500;
            // Labels are set on every request from TJYZList, and before InitPage runs.
            this.SetTJYZLable();
            base.InitPage();
            if (!base.IsPostBack)
            {
                this.InitControls();
            }
        }

        /// <summary>
        /// Adds one numeric report field per 'JZJ'/'B' factor in XLXSTZYZ, named TZYZ_ plus the
        /// factor ID and titled with the factor name. ReportRecordSetAdd reads the same rows in the
        /// same order, so its column names match these fields.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase c = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlSelect = new SqlBuilder(c);
            sqlSelect.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='B' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet set = c.OpenDataSet(sqlSelect);
            for (int i = 0; i < set.Tables[0].Rows.Count; i++)
            {
                string strFieldName = "TZYZ_" + set.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string strFieldTitle = set.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                base.AddUserReportField("XLXSJGBYZZB", strFieldName, strFieldTitle, "N");
            }
            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlSelect = new SqlBuilder(database);
            SqlBuilder tsql2 = new SqlBuilder(database);
            tsql2.Clear();
            tsql2.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tsql2.Add("  from XLXSTZYZ");
            tsql2.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='B' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet set = database.OpenDataSet(tsql2);
            for (int i = 0; i < set.Tables[0].Rows.Count; i++)
            {
                // Each factor becomes one pivoted column: decode keeps YZZ only on that factor's
                // rows, and sum folds the group into a single row. For JZ01 the fragment is
                // ',sum(decode(XLXSJGBYZZB_YZID, 'JZ01', XLXSJGBYZZB_YZZ, 0)) as TZYZ_JZ01'.
                sqlSelect.Add(string.Format(",sum(decode(XLXSJGBYZZB_YZID, '{0}', XLXSJGBYZZB_YZZ, 0)) as TZYZ_{0}", set.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The leading 'select 1' lets every fragment start with a comma. The fragments are
            // then closed with the FROM clause and a filter on the current JGBID and range, with
            // any quotes in the JGBID doubled.
            sqlSelect.Text = "select 1" + sqlSelect.Text + " from XLXSJGBYZZB where XLXSJGBYZZB_JGBID='" + this.txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSJGBYZZB_ZXJMS=" + this.txtCoreSectionStart.Value + " and XLXSJGBYZZB_ZXJMZ=" + this.txtCoreSectionEnd.Value + " ";
            base.AddUserReportSQL("XLXSJGBYZZB", sqlSelect);
            base.ReportRecordSetAdd();
        }

        protected override bool SearchSQLSetting(object sender, EventArgs e)
        {
            return base.SearchSQLSetting(sender, e);
        }

        /// <summary>
        /// Turns each 'JZnn|label' entry into the caption of the matching label, so 'JZ03|X' puts
        /// 'X：' on lblFactor3. Labels with no entry are not changed.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] strArray = base.PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].StartsWith("JZ01|"))
                {
                    this.lblFactor1.Text = strArray[i].Replace("JZ01|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ02|"))
                {
                    this.lblFactor2.Text = strArray[i].Replace("JZ02|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ03|"))
                {
                    this.lblFactor3.Text = strArray[i].Replace("JZ03|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ04|"))
                {
                    this.lblFactor4.Text = strArray[i].Replace("JZ04|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ05|"))
                {
                    this.lblFactor5.Text = strArray[i].Replace("JZ05|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ06|"))
                {
                    this.lblFactor6.Text = strArray[i].Replace("JZ06|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ07|"))
                {
                    this.lblFactor7.Text = strArray[i].Replace("JZ07|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ08|"))
                {
                    this.lblFactor8.Text = strArray[i].Replace("JZ08|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ09|"))
                {
                    this.lblFactor9.Text = strArray[i].Replace("JZ09|", "") + "：";
                }
                else if (strArray[i].StartsWith("JZ10|"))
                {
                    this.lblFactor10.Text = strArray[i].Replace("JZ10|", "") + "：";
                }
            }
        }

        /// <summary>
        /// The maintainer name and time boxes are always read-only. In add, copy and edit, all ten
        /// factor boxes are disabled first, and then only those with a TJYZList entry are
        /// re-enabled with their decimal places.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.datMaintainTime.Enabled = false;
            if (((base.ControlState == TControlState.Add) || (base.ControlState == TControlState.Copy)) || (base.ControlState == TControlState.Edit))
            {
                // Depends on the boxes being named txtFactor1 to txtFactor10 inside the master's
                // content form.
                for (int i = 1; i <= 10; i++)
                {
                    ((gtNumTextBox)this.Master.ContentFormControl.FindControl("txtFactor" + i)).Enabled = false;
                }
                string[] strArray = base.PageParam.GetRTrimString("TJYZList").Split(new char[] { ',' });
                for (int j = 0; j < strArray.Length; j++)
                {
                    if (strArray[j].StartsWith("JZ01|"))
                    {
                        this.txtFactor1.DecimalPlaces = this.GetXSWS("JZ01");
                        this.txtFactor1.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ02|"))
                    {
                        this.txtFactor2.DecimalPlaces = this.GetXSWS("JZ02");
                        this.txtFactor2.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ03|"))
                    {
                        this.txtFactor3.DecimalPlaces = this.GetXSWS("JZ03");
                        this.txtFactor3.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ04|"))
                    {
                        this.txtFactor4.DecimalPlaces = this.GetXSWS("JZ04");
                        this.txtFactor4.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ05|"))
                    {
                        this.txtFactor5.DecimalPlaces = this.GetXSWS("JZ05");
                        this.txtFactor5.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ06|"))
                    {
                        this.txtFactor6.DecimalPlaces = this.GetXSWS("JZ06");
                        this.txtFactor6.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ07|"))
                    {
                        this.txtFactor7.DecimalPlaces = this.GetXSWS("JZ07");
                        this.txtFactor7.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ08|"))
                    {
                        this.txtFactor8.DecimalPlaces = this.GetXSWS("JZ08");
                        this.txtFactor8.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ09|"))
                    {
                        this.txtFactor9.DecimalPlaces = this.GetXSWS("JZ09");
                        this.txtFactor9.Enabled = true;
                    }
                    else if (strArray[j].StartsWith("JZ10|"))
                    {
                        this.txtFactor10.DecimalPlaces = this.GetXSWS("JZ10");
                        this.txtFactor10.Enabled = true;
                    }
                }
            }
        }

        protected override void LoadRecord()
        {
            // On the first load, the key comes from the page parameters. On a postback it comes
            // from the hidden fields, which hold the range as loaded rather than the values the
            // user may have changed in the visible boxes.
            if (!base.IsPostBack)
            {
                this.entity.Param.Add("XLXSJGBYZZB_JGBID", base.PageParam.GetRTrimString("XLXSJGBYZZB_JGBID"));
                this.entity.Param.Add("XLXSJGBYZZB_ZXJMS", base.PageParam.GetRTrimString("XLXSJGBYZZB_ZXJMS"));
                this.entity.Param.Add("XLXSJGBYZZB_ZXJMZ", base.PageParam.GetRTrimString("XLXSJGBYZZB_ZXJMZ"));
                this.entity.Param.Add("XLXSJGBYZZB_YZID", base.PageParam.GetRTrimString("XLXSJGBYZZB_YZID"));
            }
            else
            {
                this.entity.Param.Add("XLXSJGBYZZB_JGBID", this.txtJGBID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZB_ZXJMS", this.txtOLD_ZXJMS.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZB_ZXJMZ", this.txtOldCoreSectionEnd.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZB_YZID", this.txtYZID.Value.Trim());
            }
            base.LoadRecord();
            // Sets the old values from what base.LoadRecord placed in the visible boxes, so they
            // match the stored rows.
            this.txtOLD_ZXJMS.Value = this.txtCoreSectionStart.Value.ToString().Trim();
            this.txtOldCoreSectionEnd.Value = this.txtCoreSectionEnd.Value.ToString().Trim();
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(database);
            // Reads every factor row of the loaded range and fills the box of each ID listed in
            // TJYZList. Rows for other IDs are skipped.
            tsql.Add("select XLXSJGBYZZB_YZID, XLXSJGBYZZB_YZZ, XLXSJGBYZZB_WHR, XLXSJGBYZZB_WHRID, XLXSJGBYZZB_WHSJ from XLXSJGBYZZB ");
            tsql.Add("where XLXSJGBYZZB_JGBID=:pJGBID and XLXSJGBYZZB_ZXJMS=:pZXJMS and XLXSJGBYZZB_ZXJMZ=:pZXJMZ  order by XLXSJGBYZZB_YZID");
            tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            tsql.ParamByName("pZXJMS").Value = this.txtCoreSectionStart.Value;
            tsql.ParamByName("pZXJMZ").Value = this.txtCoreSectionEnd.Value;
            DataSet set = database.OpenDataSet(tsql);
            for (int i = 0; i < set.Tables[0].Rows.Count; i++)
            {
                string str = set.Tables[0].Rows[i]["XLXSJGBYZZB_YZID"].ToString().Trim();
                double num2 = CMISproConvert.StrToFloat(set.Tables[0].Rows[i]["XLXSJGBYZZB_YZZ"].ToString().Trim());
                // The '|' suffix makes the test match a whole ID, so a JZ01 row is not accepted
                // just because JZ010 is listed.
                if (base.PageParam.GetRTrimString("TJYZList").Contains(str + "|"))
                {
                    if (str.Equals("JZ01"))
                    {
                        this.txtFactor1.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor1.Value = num2;
                    }
                    else if (str.Equals("JZ02"))
                    {
                        this.txtFactor2.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor2.Value = num2;
                    }
                    else if (str.Equals("JZ03"))
                    {
                        this.txtFactor3.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor3.Value = num2;
                    }
                    else if (str.Equals("JZ04"))
                    {
                        this.txtFactor4.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor4.Value = num2;
                    }
                    else if (str.Equals("JZ05"))
                    {
                        this.txtFactor5.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor5.Value = num2;
                    }
                    else if (str.Equals("JZ06"))
                    {
                        this.txtFactor6.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor6.Value = num2;
                    }
                    else if (str.Equals("JZ07"))
                    {
                        this.txtFactor7.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor7.Value = num2;
                    }
                    else if (str.Equals("JZ08"))
                    {
                        this.txtFactor8.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor8.Value = num2;
                    }
                    else if (str.Equals("JZ09"))
                    {
                        this.txtFactor9.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor9.Value = num2;
                    }
                    else if (str.Equals("JZ10"))
                    {
                        this.txtFactor10.DecimalPlaces = this.GetXSWS(str);
                        this.txtFactor10.Value = num2;
                    }
                }
            }
        }

        /// <summary>
        /// Typed access to the master page. Page_Load hands it to the base page, and
        /// SetControlState uses it to find the factor boxes.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
    }
}
