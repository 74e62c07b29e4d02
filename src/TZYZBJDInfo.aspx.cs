/*
 * Edits the XLXSBJDYZZD factor values stored for one JGBID, one color from XLYSB and one main-core
 * cross-section range, where an upper bound of 0 means the range has no top. The TJYZList page
 * parameter drives all slot handling: each comma-separated entry "BJnn|caption" names factor slot
 * nn (1 to 20), whose label gets the caption and whose text box is enabled, loaded and saved.
 * LoadRecord snapshots the record key into the txtOLD_* hidden fields, and DataLogicValid uses
 * that snapshot to skip the record itself while rejecting ranges that intersect existing ones.
 * After each save, Master_AfterSaveAction deletes the key's factor rows and inserts one row per
 * listed factor, and the report hooks pivot the same rows into one TZYZ_<id> column per factor.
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

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// SingleCardBase runs the card lifecycle; the overrides below add factor-slot handling, range
    /// overlap checks and the factor-row rewrite after save.
    /// </summary>
    public class TZYZBJDInfo : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLYSID;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
        /// <summary>
        /// The twenty lblTJYZn/txtTJYZn pairs are the factor slots. They are looked up by name
        /// through FindControl and cast without a null check, so renaming any of them breaks every
        /// slot loop.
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
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds the session user ID next to the read-only maintainer name and time; all three are
        /// refreshed on new, on copy and before every save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID of the record, set from the page parameter on new and copy; it is part of every
        /// key lookup, overlap check, insert and delete below.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Set to the FirstYZID page parameter on first load and after each save; it supplies the
        /// YZID key when LoadRecord runs on postback.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Color and bounds as last loaded or saved. The edit-mode overlap check compares against
        /// them to exclude the record being edited, and LoadRecord uses the old color as the key on
        /// postback.
        /// </summary>
        protected HiddenField txtOLD_XLYSID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;

        /// <summary>
        /// Shared with the base page through CurEntity; LoadRecord fills its Param key and
        /// Master_BeforeDeleteAction replaces its delete statement.
        /// </summary>
        TZYZBJ_YZZD entity = new TZYZBJ_YZZD();

        /// <summary>
        /// Hides the base Master so the code here can reach MasterSingleCard's ContentFormControl,
        /// where all slot controls are found.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)((Page)this).Master;
            }
        }

        /// <summary>
        /// CurMaster, CurEntity and the page settings are assigned before InitPage so the base page
        /// works with this master and entity. Captions are set on every request, but the FirstYZID
        /// initialisation runs only on the first one.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860085;
            UMName = "按颜色主芯截面范围调报价";

            this.CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;

            SetTJYZLable();

            if (!IsPostBack)
            {

                InitControls();
            }

            InitPage();           
        }

        /// <summary>
        /// Registers one numeric report field per factor in XLXSTZYZ with MXBH 'BJD' and TJYS 'D',
        /// ordered by display order and then ID. The names TZYZ_&lt;id&gt; must match the column
        /// aliases that ReportRecordSetAdd produces.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder YZSQL = new SqlBuilder(SQLDB);

            YZSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='D' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");

            DataSet YZDS = SQLDB.OpenDataSet(YZSQL);

            for (int i = 0; i < YZDS.Tables[0].Rows.Count; i++)
            {
                string YZID = "TZYZ_" + YZDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string YZMC = YZDS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();

                AddUserReportField("XLXSBJDYZZD", YZID, YZMC, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a pivot over the key's rows. Each factor becomes sum(decode(YZID, id, YZZ, 0)),
        /// so a row adds its value only to its own factor's column, and the sums collapse the key
        /// into one row.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder YZSQL = new SqlBuilder(SQLDB);
            SqlBuilder SQLSQL = new SqlBuilder(SQLDB);

            SQLSQL.Clear();
            SQLSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQLSQL.Add("  from XLXSTZYZ");
            SQLSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='D' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet YZDS = SQLDB.OpenDataSet(SQLSQL);

            for (int i = 0; i < YZDS.Tables[0].Rows.Count; i++)
            {
                // The leading commas follow the constant "select 1". For factors BJ01 and BJ02 the
                // text becomes "select 1,sum(decode(XLXSBJDYZZD_YZID,'BJ01',XLXSBJDYZZD_YZZ,0)) as
                // TZYZ_BJ01,sum(...'BJ02'...) as TZYZ_BJ02 from XLXSBJDYZZD where ...". With no
                // factors it is just "select 1 from ...".
                YZSQL.Add(string.Format(",sum(decode(XLXSBJDYZZD_YZID, '{0}', XLXSBJDYZZD_YZZ, 0)) as TZYZ_{0}", YZDS.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The whole builder text is replaced here. String keys have their single quotes
            // doubled, while the two bounds are written in as the text of the numeric box values.
            YZSQL.Text = "select 1" + YZSQL.Text + " from XLXSBJDYZZD where XLXSBJDYZZD_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZD_XLYSID=  '" + cbxXLYSID.SelectedValue.Trim().Replace("'", "''") 
                + "' and XLXSBJDYZZD_ZXJMSX= " + txtZXJMSX.Value.ToString().Trim() 
                + " and XLXSBJDYZZD_ZXJMXX= " + txtZXJMXX.Value.ToString().Trim() + " ";


            AddUserReportSQL("XLXSBJDYZZD", YZSQL);

            base.ReportRecordSetAdd();
        }
        /// <summary>
        /// Maintainer name and time are always read-only. In Add, Copy or Edit state every slot is
        /// first disabled, and a slot is enabled again only if some TJYZList entry starts with its
        /// "BJnn|" prefix. In other states, slot enablement is left as the base page set it.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if ((ControlState == TControlState.Add) || (ControlState == TControlState.Copy) || (ControlState == TControlState.Edit))
            {
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox tempEdit = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    tempEdit.Enabled = false;
                }
                string TJYZList = PageParam.GetRTrimString("TJYZList");
                string[] temp = TJYZList.Split(',');
                for (int i = 0; i < temp.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // PadLeft gives two digits, so slot 3 matches "BJ03|" and slot 12 matches
                        // "BJ12|". The trailing bar ties the match to the whole ID.
                        string CurYZIDTxt = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox tempEdit = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());

                        if (temp[i].StartsWith(CurYZIDTxt))
                        {
                            tempEdit.Enabled = true;
                        }
                    }
                }
            }
       }

        /// <summary>
        /// On first load the key comes from page parameters. On postback it comes from the hidden
        /// fields and the current bound boxes, with the color taken from the last loaded or saved
        /// value rather than from the combo box.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZD_JGBID", PageParam.GetRTrimString("XLXSBJDYZZD_JGBID"));
                entity.Param.Add("XLXSBJDYZZD_XLYSID", PageParam.GetRTrimString("XLXSBJDYZZD_XLYSID"));
                entity.Param.Add("XLXSBJDYZZD_YZID", PageParam.GetRTrimString("XLXSBJDYZZD_YZID"));
                entity.Param.Add("XLXSBJDYZZD_ZXJMSX", PageParam.GetRTrimString("XLXSBJDYZZD_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZD_ZXJMXX", PageParam.GetRTrimString("XLXSBJDYZZD_ZXJMXX"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZD_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZD_XLYSID", txtOLD_XLYSID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZD_YZID", txtYZID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZD_ZXJMSX", txtZXJMSX.Value.ToString().Trim());
                entity.Param.Add("XLXSBJDYZZD_ZXJMXX", txtZXJMXX.Value.ToString().Trim());
            }

            base.LoadRecord();

            // The snapshot is taken after base.LoadRecord has filled the controls, so it holds the
            // key of the record now shown; DataLogicValid relies on it in edit mode.
            txtOLD_XLYSID.Value = cbxXLYSID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();

            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder YZSQL = new SqlBuilder(SQLDB);

            YZSQL.Clear();
            // The {0} placeholder is always filled with D, so these statements read the
            // XLXSBJDYZZD_* columns of table XLXSBJDYZZD.
            YZSQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "D"));
            YZSQL.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLYSID=:pXLYSID ", "D"));
            YZSQL.Add(string.Format(" and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX ", "D"));
            YZSQL.Add(string.Format(" order by XLXSBJDYZZ{0}_YZID ", "D"));

            YZSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            YZSQL.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
            YZSQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            YZSQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;

            DataSet YZDS = SQLDB.OpenDataSet(YZSQL);
            for (int i = 0; i < YZDS.Tables[0].Rows.Count; i++)
            {
                string YZID = YZDS.Tables[0].Rows[i][0].ToString().Trim();
                double YZZ = CMISproConvert.StrToFloat(YZDS.Tables[0].Rows[i][1].ToString().Trim());

                // A value is shown only if its factor appears in TJYZList, tested as the ID plus a
                // bar, and only in the slot whose BJnn matches exactly; rows for unlisted factors
                // are ignored. For example, a row BJ05 with value 1.2 puts 1.2 into txtTJYZ5.
                if (PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string CurYZIDTxt = "BJ" + j.ToString().PadLeft(2, '0');

                        gtNumTextBox tempEdit = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());

                        if (YZID.Equals(CurYZIDTxt))
                            tempEdit.Value = YZZ;
                    }
                }
            }
        }

        /// <summary>
        /// New records take JGBID from the page parameter and stamp the current user and time into
        /// the read-only maintainer fields.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZD_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Does the same setup as OnNewRecorder, applied after the base copy.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZD_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Both bounds must be non-negative. Because an upper bound of 0 means no upper limit, the
        /// lower-versus-upper check runs only when the upper bound is non-zero. After that, for
        /// each listed factor, an existing row with the same JGBID, factor and color whose range
        /// intersects the new one blocks the save.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            //增加主芯数量上下限能够取到0值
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
            //下限需小于等于上限
            if (txtZXJMSX.Value != 0)
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }

            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLSQL = new SqlBuilder(SQLDB);

            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] temp = TJYZList.Split(',');

            // Endpoints are inclusive, so 0～10 and 10～20 intersect. The three OR clauses catch an
            // existing lower bound inside the new range, an existing upper bound inside it, and an
            // existing range that encloses the new one. For example, existing 16～35 against new
            // 25～50: 16 lies outside, but 35 lies in 25..50, so the save is rejected.
            for (int i = 0; i < temp.Length; i++)
            {
                if ((ControlState == TControlState.Add) || (ControlState == TControlState.Copy))
                {
                    SQLSQL.Clear();
                    SQLSQL.Add("select XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX ");
                    SQLSQL.Add("from XLXSBJDYZZD ");
                    SQLSQL.Add("where XLXSBJDYZZD_JGBID=:pJGBID and XLXSBJDYZZD_YZID=:pYZID and XLXSBJDYZZD_XLYSID =:pXLYSID  ");
                    SQLSQL.Add(" and ((XLXSBJDYZZD_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0) {
                        SQLSQL.Add("   and XLXSBJDYZZD_ZXJMXX<=:pZXJMSX ");
                    }
                    SQLSQL.Add("        ) ");
                    SQLSQL.Add("     or (");
                    // When the new range is open-ended, any existing upper bound at or above the
                    // new lower bound intersects it, and any open-ended existing row always does.
                    if (txtZXJMSX.Value != 0)
                    {
                        SQLSQL.Add("     XLXSBJDYZZD_ZXJMSX>0 and XLXSBJDYZZD_ZXJMSX>=:pZXJMXX and XLXSBJDYZZD_ZXJMSX<=:pZXJMSX ");
                    }
                    else {
                        SQLSQL.Add("     (XLXSBJDYZZD_ZXJMSX>0 and XLXSBJDYZZD_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZD_ZXJMSX=0) ");
                    }
                    SQLSQL.Add("        ) ");
                    SQLSQL.Add("     or (XLXSBJDYZZD_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZD_ZXJMSX=0 or XLXSBJDYZZD_ZXJMSX>=:pZXJMSX))");
                    SQLSQL.Add("      ) ");

                    SQLSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // Only the ID before the bar is bound as the parameter; the full entry,
                    // caption included, goes into the message.
                    SQLSQL.ParamByName("pYZID").Value = temp[i].Split('|')[0];
                    SQLSQL.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();
                    SQLSQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        SQLSQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet SQLDS = SQLDB.OpenDataSet(SQLSQL);
                    if (SQLDS.Tables[0].Rows.Count > 0)
                    {
                        // The message reports the first conflicting row's range, shown as
                        // "lower～--" when its upper bound is 0, together with the color name from
                        // getYSMC.
                        string CompareKey = getYSMC(cbxXLYSID.SelectedValue.Trim());
                        string RecordRange = "";
                        if (CMISproConvert.StrToFloat(SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMSX"].ToString()) != 0) RecordRange = SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMXX"].ToString().Trim() + "～" + SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMSX"].ToString().Trim();
                        else RecordRange = SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMXX"].ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{0}与已有主芯截面区间【{1}】【{2}】的记录有交集，不允许保存！", temp[i]
                            ,RecordRange,CompareKey));
                        return false;
                    }
                }
                else
                {
                    // Edit mode runs the same overlap test but skips the record being edited. A
                    // row counts only if its lower bound, upper bound or color differs from the
                    // txtOLD_* snapshot taken at load or at the last save.
                    SQLSQL.Clear();
                    SQLSQL.Add(" select XLXSBJDYZZD_XLYSID,XLXSBJDYZZD_ZXJMSX,XLXSBJDYZZD_ZXJMXX ");
                    SQLSQL.Add(" from XLXSBJDYZZD ");
                    SQLSQL.Add(" where XLXSBJDYZZD_JGBID=:pJGBID and XLXSBJDYZZD_YZID=:pYZID ");
                    SQLSQL.Add(" and (XLXSBJDYZZD_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZD_ZXJMSX<>:pOLDZXJMSX ");
                    SQLSQL.Add(" or XLXSBJDYZZD_XLYSID<>:pOLDXLYSID )");
                    SQLSQL.Add("and XLXSBJDYZZD_XLYSID =:pXLYSID   ");
                    SQLSQL.Add(" and ((XLXSBJDYZZD_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQLSQL.Add("   and XLXSBJDYZZD_ZXJMXX<=:pZXJMSX ");
                    }
                    SQLSQL.Add("        ) ");
                    SQLSQL.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQLSQL.Add("     XLXSBJDYZZD_ZXJMSX>0 and XLXSBJDYZZD_ZXJMSX>=:pZXJMXX and XLXSBJDYZZD_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        SQLSQL.Add("     (XLXSBJDYZZD_ZXJMSX>0 and XLXSBJDYZZD_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZD_ZXJMSX=0) ");
                    }
                    SQLSQL.Add("        ) ");
                    SQLSQL.Add("     or (XLXSBJDYZZD_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZD_ZXJMSX=0 or XLXSBJDYZZD_ZXJMSX>=:pZXJMSX))");
                    SQLSQL.Add("      ) ");

                    SQLSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQLSQL.ParamByName("pYZID").Value = temp[i].Split('|')[0];
                    SQLSQL.ParamByName("pXLYSID").Value = cbxXLYSID.SelectedValue.Trim();

                    SQLSQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        SQLSQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    
                    SQLSQL.ParamByName("pOLDZXJMXX").Value = txtOLD_ZXJMXX.Value;
                    SQLSQL.ParamByName("pOLDZXJMSX").Value = txtOLD_ZXJMSX.Value;
                    SQLSQL.ParamByName("pOLDXLYSID").Value = txtOLD_XLYSID.Value.Trim();

                    DataSet SQLDS = SQLDB.OpenDataSet(SQLSQL);
                    if (SQLDS.Tables[0].Rows.Count > 0)
                    {
                        string CompareKey = getYSMC(cbxXLYSID.SelectedValue.Trim());
                        string RecordRange = "";
                        if (CMISproConvert.StrToFloat(SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMSX"].ToString()) != 0) RecordRange = SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMXX"].ToString().Trim() + "～" + SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMSX"].ToString().Trim();
                        else RecordRange = SQLDS.Tables[0].Rows[0]["XLXSBJDYZZD_ZXJMXX"].ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{0}与已有主芯截面区间【{1}】【{2}】的记录有交集，不允许保存！", temp[i]
                            , RecordRange, CompareKey));
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Looks up the XLYSB name for a color ID and returns an empty string when no row matches;
        /// it is used only in the overlap message.
        /// </summary>
        private string getYSMC(string sYSID) {
            string CRet = "";
            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLSQL = new SqlBuilder(SQLDB);
            SQLSQL.Clear();
            SQLSQL.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where XLYSB_XLYSID = :pXLYSID ");
            SQLSQL.ParamByName("pXLYSID").Value = sYSID;
            DataSet SQLDS = SQLDB.OpenDataSet(SQLSQL);
            if (SQLDS.Tables[0].Rows.Count > 0)
            {
                CRet = SQLDS.Tables[0].Rows[0]["XLYSB_XLYSMC"].ToString().Trim();
            }

            return CRet;
        }

        /// <summary>
        /// Stamps the current user and time just before the base save, so every save records its
        /// maintainer.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (base.Master_BeforeSaveAction(sender, e) == false) return false;
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        /// <summary>
        /// Runs after the base save. It first moves the snapshot to the saved key, so a later edit
        /// excludes this record. It then rewrites the key's factor rows by deleting every row for
        /// JGBID, color and bounds and inserting one row per listed factor.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_XLYSID.Value = cbxXLYSID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();

            // Resets txtYZID to the FirstYZID page parameter, the same value InitControls sets on
            // first load.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string sJGBID = txtJGBID.Value.Trim();
            string sXLYSID = cbxXLYSID.SelectedValue.Trim();
            string sZXJMSX = txtZXJMSX.Value.ToString().Trim();
            string sZXJMXX = txtZXJMXX.Value.ToString().Trim();

            TDatabase SQLDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQLSQL = new SqlBuilder(SQLDB);

            SQLSQL.Clear();
            SQLSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XLYSID=:pXLYSID and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX ", "D"));
            SQLSQL.ParamByName("pJGBID").Value = sJGBID;
            SQLSQL.ParamByName("pXLYSID").Value = sXLYSID;
            SQLSQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQLSQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            SQLDB.ExecSQL(SQLSQL);
           
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] temp = TJYZList.Split(',');

            // One timestamp is shared by every row inserted in this save.
            DateTime updateTime = DateTime.Now;

            for (int i = 0; i < temp.Length; i++)
            {
                SQLSQL.Clear();
                SQLSQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XLYSID, XLXSBJDYZZ{0}_ZXJMSX, XLXSBJDYZZ{0}_ZXJMXX,  XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)","D"));
                SQLSQL.Add(string.Format(" values(:pJGBID,:XLYSID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));

                SQLSQL.ParamByName("pJGBID").Value = sJGBID;
                SQLSQL.ParamByName("XLYSID").Value = sXLYSID;
                SQLSQL.ParamByName("pZXJMSX").Value = sZXJMSX;
                SQLSQL.ParamByName("pZXJMXX").Value = sZXJMXX;
                SQLSQL.ParamByName("pWHR").Value = tSession.UserName;
                SQLSQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQLSQL.ParamByName("pWHSJ").Value = updateTime;

                // Each entry is matched against the 20 slot prefixes. On a match, the insert runs
                // with YZID "BJnn" (bar trimmed) and that slot's value, reusing the key parameters
                // bound above. For example, entry "BJ07|caption" inserts YZID BJ07 with txtTJYZ7's
                // value; an entry that matches no slot inserts nothing.
                for (int j = 1; j <= 20; j++)
                {
                    string CurYZIDTxt = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    gtNumTextBox tempEdit = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());

                    if (temp[i].StartsWith(CurYZIDTxt))
                    {
                        SQLSQL.ParamByName("pYZID").Value = CurYZIDTxt.TrimEnd('|');
                        SQLSQL.ParamByName("pYZZ").Value = tempEdit.Value;

                        SQLDB.ExecSQL(SQLSQL);
                    }
                }
            }

            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Replaces the entity's delete statement so it removes every row of this key whose YZID
        /// meets the condition CMISproDataBase.GetWhereEqual builds from TZYZBJAInfo.GetYZIDList
        /// applied to TJYZList. The named parameters match the entity Param keys filled in
        /// LoadRecord, and the statement is assigned before delegating to the base handler.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            String sYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZD where XLXSBJDYZZD_JGBID =:XLXSBJDYZZD_JGBID and XLXSBJDYZZD_XLYSID=:XLXSBJDYZZD_XLYSID  and XLXSBJDYZZD_ZXJMSX=:XLXSBJDYZZD_ZXJMSX and XLXSBJDYZZD_ZXJMXX=:XLXSBJDYZZD_ZXJMXX and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZD_YZID", sYZID);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Fills the color combo from XLYSB, with the ID as value and the name as text, ordered by
        /// ID.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxXLYSID, "select XLYSB_XLYSID as ID,XLYSB_XLYSMC as Name from XLYSB where 1=1 order by ID ",false);
            base.SetComboxItems();
        }
        /// <summary>
        /// Called only on the first request, from Page_Load.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// 按照基础属性表中的因子属性设置相应因子文本框控件的显示属性
        /// </summary>
        private void SetTJYZLable()
        {
            // Runs on every request. The caption is the entry with its "BJnn|" prefix removed plus
            // a full-width colon, so "BJ03|caption" puts "caption：" on lblTJYZ3. Slots with no
            // matching entry are left untouched.
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] temp = TJYZList.Split(',');

            for (int i = 0; i < temp.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string CurYZIDTxt = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox tempEdit = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel tempLabel = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());

                    if (temp[i].StartsWith(CurYZIDTxt))
                    {
                        string lblText = temp[i].Replace(CurYZIDTxt, "") + "：";
                        tempLabel.Text = lblText;
                    }
                }
            }
        }
    }
}
