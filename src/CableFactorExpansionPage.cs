/*
 * Maintains one row of table TJYZJDKCB through a single-record card page built on SingleCardBase,
 * keyed by KCQXLXHID, KCHXLXHID, DYDJID, KCHDYDJID, XXJGID, the ZXJMXX–ZXJMSX range and YZID.
 * Hidden txtOLD_* fields carry the key of the row as last loaded or saved across postbacks.
 * LoadRecord uses them to reload that row, and DataLogicValid uses them to leave it out of its
 * conflict queries. DataLogicValid rejects a save whose range overlaps a rule with the same key
 * fields. When other rules share the KCHXLXHID and YZID, it asks for confirmation and stores a
 * delete in pendingDeleteCmd. AfterSave runs that delete on the save's database, and
 * Master_AfterSaveAction then refreshes the old-key fields from the saved values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_PUBLIC.Database;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System.Data.SqlClient;


namespace BraraRia.CableSalesQuote
{
    public class CableFactorExpansionPage : SingleCardBase
    {
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load; LoadRecord puts the key values into
        /// its Param collection before the base load runs.
        /// </summary>
        CableVoltageUpgrade entity = new CableVoltageUpgrade();
        // Confirmed delete of extension rules; run in AfterSave once the new row is saved.
        private SqlBuilder pendingDeleteCmd;

        protected gtLabel GtLabel45;
        protected gtTextBox txtKCQXLXHID;
        protected gtLabel GtLabel46;
        protected gtLabel GtLabel44;
        protected gtTextBox txtKCHXLXHID;
        protected gtLabel GtLabel47;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxKCQXLXHID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxKCHXLXHID;
        protected gtLabel GtLabel43;
        protected gtTextBox txtXXJGID;
        protected gtLabel GtLabel13;
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel14;
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel GtLabel15;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel26;
        protected gtComboBox cbxKCHDYDJID;
        protected gtLabel lblYZZJD;
        protected gtNumTextBox txtJDZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds the current user's id, set together with txtWHR and datWHSJ on new, copy and every
        /// save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Factor id of the rule: taken from PageParam "YZID" on new, from the loaded row
        /// otherwise; DataLogicValid refuses to save while it is blank.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The txtOLD_* fields hold the key of the row as it was last loaded or saved, so a changed
        /// key can still be matched to the stored row; blank values with "0" ranges mean no stored
        /// row yet.
        /// </summary>
        protected HiddenField txtOLDKCQXLXHID;
        protected HiddenField txtOLDKCHXLXHID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_KCHDYDJID;
        protected HiddenField txtOLD_XXJGID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;

        /// <summary>
        /// Typed access to the page's master, so the card-specific members such as EnableAttachBtn
        /// are reachable.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Sets the page identity, master, entity and size first, then calls InitPage, so InitPage
        /// sees these values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
          
            UMID = 100860130;
            UMName = "调价因子加点扩充表";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 700;
            Master.EnableAttachBtn = false;
            InitPage();
        }
        /// <summary>
        /// Builds the key that the base load uses: on the first request from the page parameters,
        /// on postbacks from the hidden old-key fields. After loading, it copies the shown values
        /// back into those fields.
        /// </summary>
        protected override void LoadRecord()
        {
            string KCDYDJ = "";
            string KCHDYDJ = "";
            string XXJG = "";

            if (!Page.IsPostBack)
            {
                CurEntity.Param.Add("TJYZJDKCB_KCQXLXHID", this.PageParam.GetRTrimString("TJYZJDKCB_KCQXLXHID").Trim());
                CurEntity.Param.Add("TJYZJDKCB_KCHXLXHID", this.PageParam.GetRTrimString("TJYZJDKCB_KCHXLXHID").Trim());
                KCDYDJ = this.PageParam.GetRTrimString("TJYZJDKCB_DYDJID");
                KCHDYDJ = this.PageParam.GetRTrimString("TJYZJDKCB_KCHDYDJID");
                XXJG = this.PageParam.GetRTrimString("TJYZJDKCB_XXJGID");

                // An empty DYDJID, KCHDYDJID or XXJGID becomes a single space here, the same way
                // every key reader in this page writes them, so the lookup matches rows whose
                // blank columns hold ' ' (the conflict query also filters on TJYZJDKCB_DYDJID='
                // ').
                if (KCDYDJ.Trim().Equals(""))
                {
                    KCDYDJ = " ";
                }
                if (KCHDYDJ.Trim().Equals(""))
                {
                    KCHDYDJ = " ";
                }
                if (XXJG.Trim().Equals(""))
                {
                    XXJG = " ";
                }
                CurEntity.Param.Add("TJYZJDKCB_DYDJID", KCDYDJ);
                CurEntity.Param.Add("TJYZJDKCB_KCHDYDJID", KCHDYDJ);
                CurEntity.Param.Add("TJYZJDKCB_XXJGID", XXJG);
                CurEntity.Param.Add("TJYZJDKCB_ZXJMXX", this.PageParam.GetRTrimString("TJYZJDKCB_ZXJMXX").Trim());
                CurEntity.Param.Add("TJYZJDKCB_ZXJMSX", this.PageParam.GetRTrimString("TJYZJDKCB_ZXJMSX").Trim());
                CurEntity.Param.Add("TJYZJDKCB_YZID", this.PageParam.GetRTrimString("TJYZJDKCB_YZID").Trim());
            }
            else
            {
                // On postback the page parameters may no longer describe the row on screen; the
                // hidden fields, refreshed after each load and save, do.
                CurEntity.Param.Add("TJYZJDKCB_KCQXLXHID", txtOLDKCQXLXHID.Value.Trim());
                CurEntity.Param.Add("TJYZJDKCB_KCHXLXHID", txtOLDKCHXLXHID.Value.Trim());
                KCDYDJ = txtOLD_DYDJID.Value.Trim();
                KCHDYDJ = txtOLD_KCHDYDJID.Value.Trim();
                XXJG = txtOLD_XXJGID.Value.Trim();
                if (KCDYDJ.Trim().Equals(""))
                {
                    KCDYDJ = " ";
                }
                if (KCHDYDJ.Trim().Equals(""))
                {
                    KCHDYDJ = " ";
                }
                if (XXJG.Trim().Equals(""))
                {
                    XXJG = " ";
                }
                CurEntity.Param.Add("TJYZJDKCB_DYDJID", KCDYDJ);
                CurEntity.Param.Add("TJYZJDKCB_KCHDYDJID", KCHDYDJ);
                CurEntity.Param.Add("TJYZJDKCB_XXJGID", XXJG);
                CurEntity.Param.Add("TJYZJDKCB_ZXJMXX", txtOLD_ZXJMXX.Value.Trim());
                CurEntity.Param.Add("TJYZJDKCB_ZXJMSX", txtOLD_ZXJMSX.Value.Trim());
                CurEntity.Param.Add("TJYZJDKCB_YZID", txtYZID.Value.Trim());
            }

            // The values read from the controls below are written back into the old-key fields, so
            // the next postback reloads, and DataLogicValid later excludes, this same row.
            base.LoadRecord();

            txtOLDKCQXLXHID.Value = cbxKCQXLXHID.SelectedValue.Trim();
            txtOLDKCHXLXHID.Value = cbxKCHXLXHID.SelectedValue.Trim();
            KCDYDJ = cbxDYDJID.SelectedValue.Trim();
            KCHDYDJ = cbxKCHDYDJID.SelectedValue.Trim();
            XXJG = txtXXJGID.Text.Trim();

            if (KCDYDJ.Trim().Equals(""))
            {
                KCDYDJ = " ";
            }
            if (KCHDYDJ.Trim().Equals(""))
            {
                KCHDYDJ = " ";
            }
            if (XXJG.Trim().Equals(""))
            {
                XXJG = " ";
            }
            txtOLD_DYDJID.Value = KCDYDJ;
            txtOLD_KCHDYDJID.Value = KCHDYDJ;
            txtOLD_XXJGID.Value = XXJG;
            // The numeric range values are kept as strings, so an empty upper bound is stored as
            // "0", matching ClearOldKeys.
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();

        }

        /// <summary>
        /// Starts a blank rule: stamps the current user and time, takes the factor id from the page
        /// parameters when one is given, defaults the add value to 1 and clears the old key so the
        /// save is treated as having no stored row.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("YZID")))
            {
                txtYZID.Value = this.PageParam.GetRTrimString("YZID");

            }
            // New rules start with an add value of 1; the user can change it before saving.
            txtJDZ.Value = 1;
            ClearOldKeys();
        }

        /// <summary>
        /// A new or copied rule has no stored key yet: the old-key fields, which the save's update,
        /// its checks and its delete of listed rules read, are cleared.
        /// </summary>
        private void ClearOldKeys()
        {
            txtOLDKCQXLXHID.Value = "";
            txtOLDKCHXLXHID.Value = "";
            txtOLD_DYDJID.Value = "";
            txtOLD_KCHDYDJID.Value = "";
            txtOLD_XXJGID.Value = "";
            // The ranges reset to "0", not "", because the validation queries compare them against
            // the numeric range columns.
            txtOLD_ZXJMSX.Value = "0";
            txtOLD_ZXJMXX.Value = "0";
        }

        /// <summary>
        /// A copy keeps the shown field values but gets a fresh maintainer stamp, an empty
        /// KCHDYDJID and a cleared old key, so it is validated and saved as a new row.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.cbxKCHDYDJID.SelectedValue = "";
            ClearOldKeys();
        }

        /// <summary>
        /// Runs the checks in this order: the models must differ unless the voltages differ, the
        /// range must be valid, the factor must be set, the range must not overlap the same key,
        /// and other rules on the same KCHXLXHID need confirmation. Any failure shows a message and
        /// returns false before the base validation runs.
        /// </summary>
        protected override bool DataLogicValid()
        {
           
            string KCDYDJ = "";
            string KCHDYDJ = "";
            string XXJG = "";

            string KCQXLXHID = cbxKCQXLXHID.SelectedValue.Trim();
            string KCHXLXHID = cbxKCHXLXHID.SelectedValue.Trim();
            KCDYDJ = cbxDYDJID.SelectedValue.Trim();
            KCHDYDJ = cbxKCHDYDJID.SelectedValue.Trim();
            XXJG = txtXXJGID.Text.Trim();

            // Blanks become a single space so the parameters match how blank key columns are
            // stored.
            if (KCDYDJ.Trim().Equals(""))
            {
                KCDYDJ = " ";
            }
            if (KCHDYDJ.Trim().Equals(""))
            {
                KCHDYDJ = " ";
            }
            if (XXJG.Trim().Equals(""))
            {
                XXJG = " ";
            }
            // String forms of the range, used as parameters by the add/copy query; the edit and
            // later queries pass the numeric values instead.
            string ZXJMSX = txtZXJMSX.Value.ToString().Trim();
            string ZXJMXX = txtZXJMXX.Value.ToString().Trim();

            string OLDKCDYDJ = "";
            string OLDKCHDYDJ = "";
            string OLDXXJG = "";

            string OLDKCQXLXHID = txtOLDKCQXLXHID.Value.Trim();
            string OLDKCHXLXHID = txtOLDKCHXLXHID.Value.Trim();
            OLDKCDYDJ = txtOLD_DYDJID.Value.Trim();
            OLDKCHDYDJ = txtOLD_KCHDYDJID.Value.Trim();
            OLDXXJG = txtOLD_XXJGID.Value.Trim();
            // The old key gets the same blank-to-space treatment, so a stored row with blank
            // columns is recognised as the current row.
            if (OLDKCDYDJ.Trim().Equals(""))
            {
                OLDKCDYDJ = " ";
            }
            if (OLDKCHDYDJ.Trim().Equals(""))
            {
                OLDKCHDYDJ = " ";
            }
            if (OLDXXJG.Trim().Equals(""))
            {
                OLDXXJG = " ";
            }
            string OLDZXJMSX = txtOLD_ZXJMSX.Value.Trim();
            string OLDZXJMXX = txtOLD_ZXJMXX.Value.Trim();

            // KCHDYDJ is " " when blank, and its trimmed value is "". So when no after-voltage is
            // chosen, or it equals DYDJID, the two models must differ. For example DYDJID "A",
            // KCHDYDJID "A", both models "M1" is rejected; with KCHDYDJID "B" it passes.
            if (KCHDYDJ.Trim().Equals("") || KCHDYDJ.Trim().Equals(KCDYDJ))
            {
                if (KCQXLXHID.Equals(KCHXLXHID))
                {
                    ShowMessage("扩充前线缆型号与扩充后线缆型号不允许一致！");
                    return false;
                }
            }
            // Both bounds must be non-negative. An upper bound of 0 means the range has no upper
            // limit, so lower 50 with upper 0 passes, while lower 50 with upper 30 is rejected.
            if (txtZXJMXX.Value < 0)
            {
                ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            else if (txtZXJMSX.Value < 0)
            {
                ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            else if (txtZXJMSX.Value != 0)
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }
            if (txtYZID.Value.Trim().Equals(""))
            {
                ShowMessage("因子不允许为空！");
                return false;
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);


                // A new or copied rule has no stored row, so every row with the same key fields
                // and factor counts as a conflict.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    //判断是否已存在相交的主芯截面 新增判断
                    sql.Clear();
                    sql.Add("select TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_DYDJID, TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID,TJYZJDKCB_ZXJMXX, TJYZJDKCB_ZXJMSX ");
                    sql.Add("from TJYZJDKCB ");
                    sql.Add("where TJYZJDKCB_KCQXLXHID=:pKCQXLXHID and TJYZJDKCB_KCHXLXHID=:pKCHXLXHID   ");
                    //判断调价因子类型里的字段是否有重叠，而不仅判断主芯截面大小：先判断是否已经存在对应的子类型字段，然后判断主芯截面大小是否有交集，有则提示已经存在。
                    sql.Add(" and TJYZJDKCB_DYDJID=:pDYDJID and TJYZJDKCB_KCHDYDJID=:pKCHDYDJID and TJYZJDKCB_XXJGID=:pXXJGID and TJYZJDKCB_YZID=:pYZID ");
                    // Two ranges overlap when the stored lower bound lies inside the new range, or
                    // the stored upper bound does, or the stored range covers the new lower bound.
                    // An upper bound of 0 counts as open-ended. Shared endpoints count as overlap.
                    // For a new range of 10–50: stored 40–0 matches the first test, stored 50–80
                    // matches since 50<=50, and stored 60–100 matches nothing.
                    sql.Add(" and ((TJYZJDKCB_ZXJMXX>=:pZXJMXX ");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("   and TJYZJDKCB_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("     TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX and TJYZJDKCB_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With an open new range, any stored row with an open range, or with an
                        // upper bound at or above the new lower bound, overlaps.
                        sql.Add("     (TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX) or (TJYZJDKCB_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and (TJYZJDKCB_ZXJMSX=0 or TJYZJDKCB_ZXJMSX>=:pZXJMSX))");
                    else
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and TJYZJDKCB_ZXJMSX=0)");
                    sql.Add("      ) ");
                    sql.ParamByName("pYZID").Value = txtYZID.Value;
                    sql.ParamByName("pKCQXLXHID").Value = KCQXLXHID;
                    sql.ParamByName("pKCHXLXHID").Value = KCHXLXHID;
                    sql.ParamByName("pDYDJID").Value = KCDYDJ;
                    sql.ParamByName("pKCHDYDJID").Value = KCHDYDJ;
                    sql.ParamByName("pXXJGID").Value = XXJG;
                    sql.ParamByName("pZXJMXX").Value = ZXJMXX;
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.ParamByName("pZXJMSX").Value = ZXJMSX;
                    // Only the first conflicting row is reported, showing its range and key
                    // fields.
                    DataSet queryTempDS = db.OpenDataSet(sql);
                    if (queryTempDS.Tables[0].Rows.Count > 0)
                    {
                        string s = "";
                        string s2 = "（扩充前线缆型号：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim() +
                            "，扩充后线缆型号：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim() +
                            "），电压等级：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_DYDJID"].ToString().Trim() +
                            "，扩充后电压等级：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCHDYDJID"].ToString().Trim() +
                            "，芯线结构：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_XXJGID"].ToString().Trim() + "）";
                        // A stored upper bound of 0 is displayed as "--", the open end.
                        if (!CMISproConvert.StrToFloat(queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString()).Equals(0))
                        {
                            s = queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" +
                                queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                        }
                        else
                        {
                            s = queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" + "--";
                        }
                        ShowMessage(string.Format("与已有主芯截面区间【{0}】{1}的记录有交集，不允许保存！", s, s2));
                        return false;
                    }
                }
                else
                {
                    //判断是否已存在相交的主芯截面 编辑判断
                    sql.Clear();
                    // An edited rule uses the same overlap test but excludes the stored row
                    // itself. Changing its key fields must not make it conflict with its own old
                    // version.
                    sql.Add("select TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID, TJYZJDKCB_ZXJMXX, TJYZJDKCB_ZXJMSX ");
                    sql.Add("from TJYZJDKCB ");
                    sql.Add("where TJYZJDKCB_KCQXLXHID=:pKCQXLXHID and TJYZJDKCB_KCHXLXHID=:pKCHXLXHID   ");
                    sql.Add(" and TJYZJDKCB_DYDJID=:pDYDJID and TJYZJDKCB_KCHDYDJID=:pKCHDYDJID and TJYZJDKCB_XXJGID=:pXXJGID  and TJYZJDKCB_YZID=:pYZID");
                    //与新增判断不一致是因为如果主键有编辑优先判断主键里的信息。
                    sql.Add(" and (TJYZJDKCB_KCQXLXHID<>:pOLDKCQXLXHID or TJYZJDKCB_KCHXLXHID<>:pOLDKCHXLXHID   ");
                    // A row is skipped only when it equals the old key in all seven columns. Any
                    // row that differs in at least one column is still checked.
                    sql.Add("or TJYZJDKCB_DYDJID<>:pOLDDYDJID or TJYZJDKCB_KCHDYDJID<>:pOLDKCHDYDJID or TJYZJDKCB_XXJGID <>:pOLDXXJGID ");
                    sql.Add("or TJYZJDKCB_ZXJMSX <> :pOLDZXJMSX or TJYZJDKCB_ZXJMXX <> :pOLDZXJMXX ) ");
                    sql.Add(" and ((TJYZJDKCB_ZXJMXX>=:pZXJMXX ");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("   and TJYZJDKCB_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("     TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX and TJYZJDKCB_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        sql.Add("     (TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX) or (TJYZJDKCB_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and (TJYZJDKCB_ZXJMSX=0 or TJYZJDKCB_ZXJMSX>=:pZXJMSX))");
                    else
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and TJYZJDKCB_ZXJMSX=0)");
                    sql.Add("      ) ");

                    sql.Add("      and ( TJYZJDKCB_KCQXLXHID=:pKCQXLXHID and TJYZJDKCB_KCHXLXHID=:pKCHXLXHID");
                    sql.Add(" and TJYZJDKCB_DYDJID=:pDYDJID )");

                    sql.ParamByName("pYZID").Value = txtYZID.Value;
                    sql.ParamByName("pKCQXLXHID").Value = KCQXLXHID;
                    sql.ParamByName("pKCHXLXHID").Value = KCHXLXHID;
                    sql.ParamByName("pDYDJID").Value = KCDYDJ;
                    sql.ParamByName("pKCHDYDJID").Value = KCHDYDJ;
                    sql.ParamByName("pXXJGID").Value = XXJG;
                    // Here the range parameters are the numeric control values rather than the
                    // trimmed strings used by the add/copy query.
                    sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    sql.ParamByName("pOLDKCQXLXHID").Value = OLDKCQXLXHID;
                    sql.ParamByName("pOLDKCHXLXHID").Value = OLDKCHXLXHID;
                    sql.ParamByName("pOLDDYDJID").Value = OLDKCDYDJ;
                    sql.ParamByName("pOLDKCHDYDJID").Value = OLDKCHDYDJ;
                    sql.ParamByName("pOLDXXJGID").Value = OLDXXJG;
                    sql.ParamByName("pOLDZXJMSX").Value = OLDZXJMSX;
                    sql.ParamByName("pOLDZXJMXX").Value = OLDZXJMXX;
                    DataSet queryTempDS = db.OpenDataSet(sql);
                    if (queryTempDS.Tables[0].Rows.Count > 0)
                    {
                        string s = "";
                        string s2 = "（扩充前线缆型号：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim() +
                            "，扩充后线缆型号：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim() +
                            "），电压等级：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_DYDJID"].ToString().Trim() +
                            "，扩充后电压等级：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_KCHDYDJID"].ToString().Trim() +
                            "，芯线结构：" + queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_XXJGID"].ToString().Trim() + "）";
                        if (!CMISproConvert.StrToFloat(queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString()).Equals(0))
                        {
                            s = queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" +
                                   queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                        }
                        else
                        {
                            s = queryTempDS.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" + "--";
                        }
                        ShowMessage(string.Format("与已有主芯截面区间【{0}】{1}的记录有交集，不允许保存！", s, s2));
                        return false;
                    }
                }
                // Looks for other rules that expand into the same KCHXLXHID for the same factor
                // but start from a different KCQXLXHID; saving this rule replaces them after the
                // user confirms.
                sql.Clear();
                sql.Add(" select TJYZJDKCB_KCQXLXHID,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID, TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_JDZ ");
                sql.Add(" from TJYZJDKCB where TJYZJDKCB_KCQXLXHID<>:pKCQXLXHID and TJYZJDKCB_KCHXLXHID=:pKCHXLXHID and TJYZJDKCB_YZID=:pYZID");
                // Leaves out the row being edited, identified by its old key. For a new row the
                // old key is blank with "0" ranges, so nothing is left out unless a stored row
                // happens to match those values.
                sql.Add(" and (TJYZJDKCB_KCQXLXHID<>:pOLDKCQXLXHID or TJYZJDKCB_KCHXLXHID<>:pOLDKCHXLXHID   ");
                sql.Add("or TJYZJDKCB_DYDJID<>:pOLDDYDJID  or TJYZJDKCB_KCHDYDJID<>:pOLDKCHDYDJID or TJYZJDKCB_XXJGID <>:pOLDXXJGID ");
                sql.Add("or TJYZJDKCB_ZXJMSX <> :pOLDZXJMSX or TJYZJDKCB_ZXJMXX <> :pOLDZXJMXX ) ");
                // When a voltage is chosen, only rules with a blank (' ') voltage or the same
                // voltage are listed; with no voltage chosen every voltage is listed.
                if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
                {
                    sql.Add(" and (TJYZJDKCB_DYDJID=' ' or TJYZJDKCB_DYDJID=:pDYDJID)");
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                }
                // The range filter applies only when a bound is set. A rule with both bounds 0
                // covers every range, so all such rules are listed regardless of their ranges.
                if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
                {
                    //判断是否已存在相交的主芯截面
                    sql.Add(" and ((TJYZJDKCB_ZXJMXX>=:pZXJMXX ");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("   and TJYZJDKCB_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (!txtZXJMSX.Value.Equals(0))
                    {
                        sql.Add("     TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX and TJYZJDKCB_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        sql.Add("     (TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX) or (TJYZJDKCB_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and (TJYZJDKCB_ZXJMSX=0 or TJYZJDKCB_ZXJMSX>=:pZXJMSX))");
                    else
                        sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and TJYZJDKCB_ZXJMSX=0)");
                    sql.Add("      ) ");
                    sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (!txtZXJMSX.Value.Equals(0))
                        sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                }

                sql.ParamByName("pYZID").Value = this.txtYZID.Value;
                sql.ParamByName("pKCQXLXHID").Value = cbxKCQXLXHID.SelectedValue.Trim();
                sql.ParamByName("pKCHXLXHID").Value = cbxKCHXLXHID.SelectedValue.Trim();
                sql.ParamByName("pOLDKCQXLXHID").Value = OLDKCQXLXHID;
                sql.ParamByName("pOLDKCHXLXHID").Value = OLDKCHXLXHID;
                sql.ParamByName("pOLDDYDJID").Value = OLDKCDYDJ;
                sql.ParamByName("pOLDKCHDYDJID").Value = OLDKCHDYDJ;
                sql.ParamByName("pOLDXXJGID").Value = OLDXXJG;
                sql.ParamByName("pOLDZXJMSX").Value = OLDZXJMSX;
                sql.ParamByName("pOLDZXJMXX").Value = OLDZXJMXX;
                DataSet queryDS = db.OpenDataSet(sql);
                // Builds one line per listed rule: KCQXLXHID, voltages, XXJGID, the range when
                // range filtering applied, and the add value, separated by <br> for the
                // confirmation text.
                if (queryDS.Tables[0].Rows.Count > 0)
                {
                    String dydj = "";
                    for (int i = 0; i < queryDS.Tables[0].Rows.Count; i++)
                    {
                        string s1 = "";
                        // s1 stays empty when both new bounds are 0, so in that case no range
                        // appears in the listed lines.
                        if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
                        {
                            if (!CMISproConvert.StrToFloat(queryDS.Tables[0].Rows[i]["TJYZJDKCB_ZXJMSX"].ToString()).Equals(0))
                            {
                                s1 = queryDS.Tables[0].Rows[i]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" + queryDS.Tables[0].Rows[i]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                            }
                            else
                            {
                                s1 = queryDS.Tables[0].Rows[i]["TJYZJDKCB_ZXJMXX"].ToString().Trim() + "～" + "--";
                            }
                        }

                        if (!s1.Equals(""))
                            s1 = "【" + s1 + "】";

                        // The add value is padded by strPadRight, e.g. "1.5" becomes "1.500000"
                        // and "2" becomes "2.000000".
                        dydj += queryDS.Tables[0].Rows[i]["TJYZJDKCB_KCQXLXHID"].ToString().Trim()
                         + " " + queryDS.Tables[0].Rows[i]["TJYZJDKCB_DYDJID"].ToString().Trim() + " " + queryDS.Tables[0].Rows[i]["TJYZJDKCB_KCHDYDJID"].ToString().Trim()
                         + " " + queryDS.Tables[0].Rows[i]["TJYZJDKCB_XXJGID"].ToString().Trim() + s1
                         + "（加点值："
                        + strPadRight(queryDS.Tables[0].Rows[i]["TJYZJDKCB_JDZ"].ToString().Trim(), 6) + "）<br>";
                    }
                    if (!dydj.Equals(""))
                    {
                        // The confirmation "IsQD" is registered on every pass with the current
                        // list, so the text always reflects the latest query.
                        Confirm.Register("IsQD", cbxKCHXLXHID.SelectedValue.Trim() + "已经维护如下扩展规则，继续保存将删除原扩展规则，改由" + cbxKCQXLXHID.SelectedValue.Trim() + " "
                            + cbxDYDJID.SelectedValue.Trim() + " " + cbxKCHDYDJID.SelectedValue.Trim() + " " + txtXXJGID.Text.Trim() + "进行扩展是否继续？" + "<br>" + dydj);
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        // Three states: no answer yet shows the question and cancels this save,
                        // with the answer expected back through GetValue when the save runs again.
                        // "N" cancels. "Y" clears the answer and goes on to build the delete.
                        if (Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            Confirm.Ask("IsQD");
                            return false;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            // Clearing the answer makes the next save ask again instead of reusing
                            // this refusal.
                            Confirm.Clear();
                            return false;
                        }
                        else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            // Cleared so that a later save asks again; the yes only applies to
                            // this save attempt.
                            Confirm.Clear();
                            //删除同主芯截面不同扩充前线缆型号
                            sql.Clear();
                            // Builds the delete of the listed extension rules. It runs in AfterSave,
                            // only after the record itself is saved. The
                            // filters below mirror the conflict query, and also treat
                            // after-expansion voltage and core structure as wildcard-aware filters
                            // when they are filled in.
                            sql.Add(" delete from TJYZJDKCB where TJYZJDKCB_KCQXLXHID <> :pKCQXLXHID and TJYZJDKCB_KCHXLXHID = :pKCHXLXHID and TJYZJDKCB_YZID=:pYZID ");
                            sql.Add(" and (TJYZJDKCB_KCQXLXHID<>:pOLDKCQXLXHID or TJYZJDKCB_KCHXLXHID<>:pOLDKCHXLXHID   ");
                            sql.Add("or TJYZJDKCB_DYDJID<>:pOLDDYDJID or TJYZJDKCB_KCHDYDJID<>:pOLDKCHDYDJID or TJYZJDKCB_XXJGID <>:pOLDXXJGID ");
                            sql.Add("or TJYZJDKCB_ZXJMSX <> :pOLDZXJMSX or TJYZJDKCB_ZXJMXX <> :pOLDZXJMXX ) ");
                            if (!cbxDYDJID.SelectedValue.Trim().Equals(""))
                            {
                                sql.Add(" and (TJYZJDKCB_DYDJID=' ' or TJYZJDKCB_DYDJID=:pDYDJID)");
                                sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                            }
                            if (!cbxKCHDYDJID.SelectedValue.Trim().Equals(""))
                            {
                                sql.Add(" and (TJYZJDKCB_KCHDYDJID=' ' or TJYZJDKCB_KCHDYDJID=:pKCHDYDJID)");
                                sql.ParamByName("pKCHDYDJID").Value = cbxKCHDYDJID.SelectedValue.Trim();
                            }
                            if (!txtXXJGID.Text.Trim().Equals(""))
                            {
                                sql.Add(" and (TJYZJDKCB_XXJGID=' ' or TJYZJDKCB_XXJGID=:pXXJGID)");
                                sql.ParamByName("pXXJGID").Value = txtXXJGID.Text.Trim();
                            }
                            if (txtZXJMXX.Value != 0 || txtZXJMSX.Value != 0)
                            {
                                //判断是否已存在相交的主芯截面
                                sql.Add(" and ((TJYZJDKCB_ZXJMXX>=:pZXJMXX ");
                                if (!txtZXJMSX.Value.Equals(0))
                                {
                                    sql.Add("   and TJYZJDKCB_ZXJMXX<=:pZXJMSX ");
                                }
                                sql.Add("        ) ");
                                sql.Add("     or (");
                                if (!txtZXJMSX.Value.Equals(0))
                                {
                                    sql.Add("     TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX and TJYZJDKCB_ZXJMSX<=:pZXJMSX ");
                                }
                                else
                                {
                                    sql.Add("     (TJYZJDKCB_ZXJMSX>0 and TJYZJDKCB_ZXJMSX>=:pZXJMXX) or (TJYZJDKCB_ZXJMSX=0) ");
                                }
                                sql.Add("        ) ");
                                if (!txtZXJMSX.Value.Equals(0))
                                    sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and (TJYZJDKCB_ZXJMSX=0 or TJYZJDKCB_ZXJMSX>=:pZXJMSX))");
                                else
                                    sql.Add("     or (TJYZJDKCB_ZXJMXX<=:pZXJMXX and TJYZJDKCB_ZXJMSX=0)");
                                sql.Add("      ) ");
                                sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                                if (!txtZXJMSX.Value.Equals(0))
                                    sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                            }
                            sql.ParamByName("pYZID").Value = this.txtYZID.Value;
                            sql.ParamByName("pKCQXLXHID").Value = cbxKCQXLXHID.SelectedValue.Trim();
                            sql.ParamByName("pKCHXLXHID").Value = cbxKCHXLXHID.SelectedValue.Trim();
                            sql.ParamByName("pOLDKCQXLXHID").Value = OLDKCQXLXHID;
                            sql.ParamByName("pOLDKCHXLXHID").Value = OLDKCHXLXHID;
                            sql.ParamByName("pOLDDYDJID").Value = OLDKCDYDJ;
                            sql.ParamByName("pOLDKCHDYDJID").Value = OLDKCHDYDJ;
                            sql.ParamByName("pOLDXXJGID").Value = OLDXXJG;
                            sql.ParamByName("pOLDZXJMSX").Value = OLDZXJMSX;
                            sql.ParamByName("pOLDZXJMXX").Value = OLDZXJMXX;
                            // The delete is not run here. It is kept for AfterSave, so the listed
                            // rules are only removed once the record itself has been saved, and
                            // validation continues on to the base checks.
                            pendingDeleteCmd = sql;
                        }

                    }
                }
            }


            // The base validation runs only after all the page-specific checks have passed.
            return base.DataLogicValid();
        }




        #region 处理记录
        /// <summary>
        /// Passes straight to the base; no extra conditions apply before a delete.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Restamps the maintainer name, id and time just before every save, so each saved row
        /// records who last changed it and when.
        /// </summary>
        protected override void BeforeSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            base.BeforeSave(db, ref ActionIsDone);
        }

        #endregion


        /// <summary>
        /// The maintainer name and time are always read-only. KCHDYDJID is only editable once a
        /// voltage is chosen, matching cbxDYDJID_OnSelectedIndexChanged.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            if (cbxDYDJID.SelectedValue.Trim().Equals(""))
                cbxKCHDYDJID.Enabled = false;
        }
        /// <summary>
        /// Runs the confirmed delete on the same database object as the save, then clears the field
        /// so a later save on this page object cannot repeat it.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            if (pendingDeleteCmd != null)
            {
                db.ExecSQL(pendingDeleteCmd);
                pendingDeleteCmd = null;
            }
            base.AfterSave(db, ref ActionIsDone);
        }

        /// <summary>
        /// After a successful save the on-screen values become the stored key, so the next edit
        /// excludes this row from its conflict checks and LoadRecord reloads it.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLDKCQXLXHID.Value = cbxKCQXLXHID.SelectedValue.Trim();
            txtOLDKCHXLXHID.Value = cbxKCHXLXHID.SelectedValue.Trim();
            string KCDYDJ = cbxDYDJID.SelectedValue.Trim();
            string KCHDYDJ = cbxKCHDYDJID.SelectedValue.Trim();
            string XXJG = txtXXJGID.Text.Trim();
            if (KCDYDJ.Trim().Equals(""))
            {
                KCDYDJ = " ";
            }
            if (KCHDYDJ.Trim().Equals(""))
            {
                KCHDYDJ = " ";
            }
            txtOLD_DYDJID.Value = KCDYDJ;
            txtOLD_KCHDYDJID.Value = KCHDYDJ;
            // A blank XXJGID is stored here as "", not " "; LoadRecord and DataLogicValid turn an
            // empty old value into a space when they read it.
            txtOLD_XXJGID.Value = XXJG;
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            return base.Master_AfterSaveAction(sender, e);

        }
        /// <summary>
        /// Passes straight to the base; deleting a rule does not touch other rules.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// Both model lists and both voltage lists leave out rows whose TYBZ is 'Y', with a null
        /// TYBZ treated as 'N'. The voltage lists are ordered by XLDYDJB_XH and the model lists by
        /// id.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", this.cbxKCQXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", this.cbxKCHXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            TComboBox.SetComboBox("DBERP", this.cbxKCHDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            base.SetComboxItems();
        }

        /// <summary>
        /// Gives a numeric string x decimal places for display. "12.5" with 6 gives "12.500000" and
        /// "3" with 6 gives "3.000000". PadRight never shortens, so "1.23456789" stays as it is.
        /// </summary>
        public static string strPadRight(string s, int x)
        {
            string newstr = s;
            //检测是否为小数，若是小数，则PadRight
            if (s.Split('.').Length == 2)
            {
                newstr = s.Split('.')[0] + "." + s.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                // With no dot, "." and x zeros are appended; when x is 0 or less the string is
                // returned unchanged.
                string str1 = "0";
                if (x > 0)
                {
                    str1 = str1.PadRight(x, '0');
                    newstr = newstr + "." + str1;
                }
            }
            return newstr;
        }


        /// <summary>
        /// Clearing the voltage also clears and locks KCHDYDJID, so an after-voltage is only ever
        /// chosen together with a voltage.
        /// </summary>
        protected void cbxDYDJID_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                cbxKCHDYDJID.SelectedValue = "";
                cbxKCHDYDJID.Enabled = false;
            }
            else
            {
                cbxKCHDYDJID.Enabled = true;
            }
        }
        /// <summary>
        /// Refills the before-model list with models whose id contains the typed text, doubling
        /// single quotes before the text goes into the query and still leaving out models whose
        /// TYBZ is 'Y'.
        /// </summary>
        protected void txtKCQXLXHID_OnTextChanged(object sender, EventArgs e)
        {
            string stringBuilder1 = "";
            stringBuilder1 = stringBuilder1 + "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where 1=1 ";
            stringBuilder1 = stringBuilder1 + " and XLXHB_XLXHID like '%" + txtKCQXLXHID.Text.Trim().Replace("'", "''") + "%'";
            stringBuilder1 = stringBuilder1 + " and isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ";
            TComboBox.SetComboBox("DBERP", this.cbxKCQXLXHID, stringBuilder1, false);
        }
        /// <summary>
        /// Same filtering as txtKCQXLXHID_OnTextChanged, applied to the after-model list.
        /// </summary>
        protected void txtKCHXLXHID_OnTextChanged(object sender, EventArgs e)
        {
            string stringBuilder1 = "";
            stringBuilder1 = stringBuilder1 + "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where 1=1 ";
            stringBuilder1 = stringBuilder1 + " and XLXHB_XLXHID like '%" + txtKCHXLXHID.Text.Trim().Replace("'", "''") + "%'";
            stringBuilder1 = stringBuilder1 + " and isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ";
            TComboBox.SetComboBox("DBERP", this.cbxKCHXLXHID, stringBuilder1, false);
        }

    }
}
