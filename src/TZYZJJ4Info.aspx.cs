/*
 * Edits the rows of table XLXSJGBYZZ4 that share one key: JGBID, XLXHID, DYDJID, XXJGID and the
 * main-core cross-section range ZXJMXX to ZXJMSX. Each key holds one row per adjustment factor
 * JZ01 to JZ10, with its value in YZZ. The page parameter TJYZList lists the factors as
 * comma-separated "ID|name" entries, and it decides which of the ten txtTJYZn boxes get a label,
 * are enabled, are loaded and are saved. LoadRecord fills the boxes from the stored rows,
 * DataLogicValid rejects bad or overlapping ranges, and Master_AfterSaveAction deletes and
 * re-inserts the key's factor rows. The hidden txtOLD_* fields carry the key the record was loaded
 * or saved with across postbacks, so updates and the overlap check can still find the row after
 * the user changes key fields.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;



namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ4Info : BraraRia.N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Shared by the load, update and delete steps: LoadRecord puts the key values into
        /// entity.Param, and the Before* actions replace its EntityTable SQL.
        /// </summary>
        PriceAdjustmentFactor entity = new PriceAdjustmentFactor();
        /// <summary>
        /// The page setup fields and CurEntity are assigned before InitPage runs, because InitPage
        /// is the last step here.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860047;     //按型号电压芯线结构主芯截面范围调表价 
            UMName = "按型号电压芯线结构主芯截面范围调表价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 450;
            PageWidth = 500;
            // Runs on every request, not only the first, so the factor labels and decimal places
            // are set before the base page does any work on postback.
            SetTJYZLable();
            if (!IsPostBack)
            {
                // Only the first request seeds txtYZID; after that the hidden field keeps its
                // value through postbacks.
                InitControls();
            }
            InitPage();
        }
        //对报表数据集增加自定义字段
        protected override void ReportDataSetAdd()
        {
            // Adds one numeric report field per factor configured in XLXSTZYZ, so
            // ReportRecordSetAdd has a field to fill for each pivot column it builds.
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='4' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");

            DataSet YZZDataSet = Database.OpenDataSet(SQL);
            for (int i = 0; i < YZZDataSet.Tables[0].Rows.Count; i++)
            {
                // For a factor row with YZID "JZ01" the field becomes TZYZ_JZ01, the same alias
                // ReportRecordSetAdd gives to its column.
                string YZID = "TZYZ_" + YZZDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string YZMC = YZZDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSJGBYZZ4", YZID, YZMC, "N");
            }
            // Custom fields are registered before the base call, so the base report setup already
            // sees them.
            base.ReportDataSetAdd();
        }
        //对报表记录集生成SQL
        //动态生成调整因子的SQL
        protected override void ReportRecordSetAdd()
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder ReportSQL = new SqlBuilder(Database);
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            // Same filter and ORDER BY as in ReportDataSetAdd, so the generated columns match the
            // fields registered there one for one.
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='4' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");

            DataSet YZZDataSet = Database.OpenDataSet(SQL);

            for (int i = 0; i < YZZDataSet.Tables[0].Rows.Count; i++)
            {
                // Builds one pivot column per factor. For JZ01 and JZ02 the text becomes
                // ",sum(decode(XLXSJGBYZZ4_YZID, 'JZ01', XLXSJGBYZZ4_YZZ, 0)) as
                // TZYZ_JZ01,sum(...'JZ02'...) as TZYZ_JZ02". A factor with no stored row therefore
                // sums to 0.
                ReportSQL.Add(string.Format(",sum(decode(XLXSJGBYZZ{0}_YZID, '{1}', XLXSJGBYZZ{0}_YZZ, 0)) as TZYZ_{1}", 4, YZZDataSet.Tables[0].Rows[i][0].ToString().Trim()));
            }

            //下面的部分是跟上报表要查询的SQL、
            ReportSQL.Text = "select 1" + ReportSQL.Text + " from XLXSJGBYZZ" + 4 + " where XLXSJGBYZZ" + 4 + "_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSJGBYZZ" + 4 + "_XLXHID = '" + cbxXLXHID.SelectedValue.Trim().Replace("'", "''") + "' and XLXSJGBYZZ" + 4 + "_DYDJID = '" + (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim().Replace("'", "''")) + "' and XLXSJGBYZZ" + 4 + "_XXJGID= '" + (((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Replace("'", "''")) + "' and XLXSJGBYZZ" + 4 + "_ZXJMSX= " + ((double)txtZXJMSX.Value) + " and XLXSJGBYZZ" + 4 + "_ZXJMXX= " + ((double)txtZXJMXX.Value) + "";
            // The "select 1" prefix gives the leading commas something to follow. The statement is
            // limited to the current key: quotes in text values are doubled, an empty DYDJID or
            // XXJGID becomes " ", and both bounds are written as numbers.
            AddUserReportSQL("XLXSJGBYZZ" + 4, ReportSQL);
            base.ReportRecordSetAdd();
        }
        //*********************************************************************
        //*                      界面操作的实现过程                           *
        //*********************************************************************
        //子类负责本窗体的按钮状态设置
        //控件状态决定了按钮的状态，本按钮才有效。
        protected override void SetControlState()
        {
            base.SetControlState();
            //日期、人员不可维护
            txtWHR.Enabled = false;
            // The maintainer name and time are always read-only; they are set in code on new, copy
            // and save.
            datWHSJ.Enabled = false;
            // Only in Browse, Add and Copy are the factor boxes reset here. In any other state the
            // enabled flags come from base.SetControlState.
            if ((ControlState == TControlState.Browse) || (ControlState == TControlState.Add)
                || (ControlState == TControlState.Copy))//浏览、新增、复制
            {
                //使调表价系数输入框一直不可维护 
                for (int i = 1; i <= 10; i++)
                {
                    // All ten boxes are disabled first, so that afterwards only factors named in
                    // TJYZList end up enabled.
                    gtNumTextBox aTextBox = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString()));
                    aTextBox.Enabled = false;
                }
                string[] TJYZSplit = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < TJYZSplit.Length; i++)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        // The trailing "|" makes the test match the whole ID: the entry
                        // "JZ01|name" enables txtTJYZ1 only, and no entry can match two boxes.
                        string YZIDString = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox aTextBox = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString()));
                        if (TJYZSplit[i].StartsWith(YZIDString))
                        {
                            aTextBox.Enabled = true;
                        }
                    }
                }
            }
        }

        protected override void LoadRecord()
        {
            // On the first request the record key comes from the page parameters. An empty DYDJID
            // or XXJGID is stored as " ", the same placeholder that every insert and query here
            // uses.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_JGBID"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_XLXHID"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_DYDJID"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_XXJGID", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_XXJGID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_XXJGID"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_ZXJMSX", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_ZXJMSX"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_ZXJMXX", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_ZXJMXX"));
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_YZID", PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_YZID"));
            }
            else
            {
                // On postback the key comes from the hidden txtOLD_* fields, which hold the key
                // that was loaded or saved last. Edits to the visible key fields do not change
                // which record is read.
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_XXJGID", txtOLD_XXJGID.Value.Trim().Equals("") ? " " : txtOLD_XXJGID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_ZXJMSX", txtOLD_ZXJMSX.Value);
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_ZXJMXX", txtOLD_ZXJMXX.Value);
                entity.Param.Add("XLXSJGBYZZ" + 4 + "_YZID", txtYZID.Value.Trim());
            }
            // Once the base load has filled the controls, their key values are copied into the
            // txtOLD_* fields. These become the old key for the next update and overlap check.
            base.LoadRecord();

            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XXJGID.Value = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            // Reads every factor value stored under the key now shown, including any changes made
            // by the base load, with parameters rather than concatenated text.
            SQL.Add(string.Format(" select XLXSJGBYZZ{0}_YZID, XLXSJGBYZZ{0}_YZZ from XLXSJGBYZZ{0} ", 4));
            SQL.Add(string.Format(" where   XLXSJGBYZZ{0}_JGBID=:pJGBID and XLXSJGBYZZ{0}_XLXHID=:pXLXHID  ", 4));
            SQL.Add(string.Format("     and XLXSJGBYZZ{0}_DYDJID=:pDYDJID and XLXSJGBYZZ{0}_XXJGID=:pXXJGID  ", 4));
            SQL.Add(string.Format("     and XLXSJGBYZZ{0}_ZXJMXX=:pZXJMXX and XLXSJGBYZZ{0}_ZXJMSX=:pZXJMSX ", 4));
            SQL.Add(string.Format("     order by XLXSJGBYZZ{0}_YZID", 4));
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            SQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            SQL.ParamByName("pXXJGID").Value = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;

            DataSet showTJDataSet = Database.OpenDataSet(SQL);

            for (int i = 0; i < showTJDataSet.Tables[0].Rows.Count; i++)
            {
                string YZID = showTJDataSet.Tables[0].Rows[i][0].ToString().Trim();
                double TJYZValue = CMISproConvert.StrToFloat(showTJDataSet.Tables[0].Rows[i][1].ToString().Trim());
                // Only factors listed in TJYZList are shown. A stored JZ03 row is written to
                // txtTJYZ3 only when TJYZList contains "JZ03|". Values that StrToFloat cannot
                // parse still get assigned.
                if (PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        string YZIDString = "JZ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox aTextBox = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString()));
                        if (YZID.Equals(YZIDString))
                            aTextBox.Value = TJYZValue;
                    }
                }
            }

        }
        //新增一条记录
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record takes JGBID from the page parameters and is stamped with the current
            // user and time.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            //从调价系数录入界面过来的
            if (PageParam.GetRTrimString("YCLQDCXWSZ").Equals("Y"))
            {
                // When YCLQDCXWSZ is "Y", the model and voltage combos are preset from the
                // XLXSJGBYZZ4_* parameters.
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ4_XLXHID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ4_DYDJID");
            }
            // Runs after the block above, so a non-empty XLXHID parameter wins over
            // XLXSJGBYZZ4_XLXHID.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // A copy keeps the copied fields but takes JGBID and the maintainer stamp fresh, as a
            // new record does.
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ" + 4 + "_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }


        //数据逻辑合法性检查
        protected override bool DataLogicValid()
        {
            // Checks run in order and stop at the first failure: base rules, negative bounds,
            // bound order, then overlap for each factor.
            if (!base.DataLogicValid()) return false;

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
            // An upper bound of 0 means the range has no upper limit. So lower 50 with upper 0
            // passes, while lower 50 with upper 25 is rejected.
            if (txtZXJMSX.Value != 0)//主芯截面上下限都不为空
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);

            // Each factor in TJYZList is checked on its own, because ranges only have to be
            // disjoint among rows with the same JGBID, YZID, XLXHID, DYDJID and XXJGID.
            string[] TJYZSplit = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZSplit.Length; i++)
            {
                // For new, copied or browsed records, any matching row counts, since the record
                // being saved is not stored yet.
                if ((ControlState == TControlState.Browse) || (ControlState == TControlState.Add) || (ControlState == TControlState.Copy))
                {
                    SQL.Clear();
                    SQL.Add("select XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX ");
                    SQL.Add("from XLXSJGBYZZ4 ");
                    SQL.Add("where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                    SQL.Add(" and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                    SQL.Add(" and XLXSJGBYZZ4_XXJGID=:pXXJGID  ");
                    //交集
                    SQL.Add(" and ((XLXSJGBYZZ4_ZXJMXX>=:pZXJMXX ");
                    // Bounds are inclusive. A conflict exists if an existing start lies inside the
                    // new range, an existing end lies inside it, or an existing range covers it.
                    // Existing 10～25 against new 25～50 conflicts through the end test (25 lies in
                    // 25..50). Existing 10～25 against new 35～50 passes all three tests.
                    if (txtZXJMSX.Value != 0)
                    {

                        SQL.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJMSX "); 

                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("     XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ4_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With no new upper limit, the new range is [ZXJMXX, ∞). Any existing open
                        // range overlaps it, and so does any closed range ending at or above the
                        // new start.
                        SQL.Add("     (XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ4_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    // The covering test: the existing row starts at or below the new start and
                    // ends at or above the new end, or has no upper limit.
                    SQL.Add("     or (XLXSJGBYZZ4_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ4_ZXJMSX=0 or XLXSJGBYZZ4_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The part before "|" is the factor ID, so "JZ02|name" queries with YZID
                    // "JZ02".
                    SQL.ParamByName("pYZID").Value = TJYZSplit[i].Split('|')[0];
                    SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    SQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    SQL.ParamByName("pXXJGID").Value = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet ds = Database.OpenDataSet(SQL);
                    // Only the first conflicting row is reported. The message shows its range, the
                    // full TJYZList entry and its key values.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string tempRange = "";
                        string tempMSG = "（型号：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XLXHID"].ToString().Trim() +
                            "，电压等级：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_DYDJID"].ToString().Trim() +
                            "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XXJGID"].ToString().Trim() + "）";
                        // An open-ended existing row is shown as "lower～--" in the message.
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString()) != 0)
                            tempRange = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                        else
                            tempRange = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！",
                            tempRange, TJYZSplit[i], tempMSG));
                        return false;
                    }

                }
                else
                //-------------------------修改情况，排除自己的记录
                {
                    // When editing, the record's own stored row is excluded: a row counts only if
                    // at least one key column differs from the old key kept in txtOLD_*. Without
                    // this, moving a range would always clash with itself.
                    SQL.Clear();
                    SQL.Add("select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX ");
                    SQL.Add("from XLXSJGBYZZ4 ");
                    SQL.Add("where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                    SQL.Add(" and (XLXSJGBYZZ4_ZXJMXX<>:pOLDZXJMXX or XLXSJGBYZZ4_ZXJMSX<>:pOLDZXJMSX ");
                    SQL.Add(" or XLXSJGBYZZ4_XLXHID<>:pOLDXLXHID or XLXSJGBYZZ4_DYDJID<>:pOLDDYDJID ");
                    SQL.Add(" or XLXSJGBYZZ4_XXJGID<>:pOLDXXJGID )");

                    //交集
                    SQL.Add(" and ((XLXSJGBYZZ4_ZXJMXX>=:pZXJMXX ");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJMSX ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.Add("     XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ4_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        SQL.Add("     (XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ4_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (XLXSJGBYZZ4_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ4_ZXJMSX=0 or XLXSJGBYZZ4_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");


                    // Compared with the new-record branch, the equality on the new XLXHID, DYDJID
                    // and XXJGID sits here, after the overlap conditions; the result is the same.
                    SQL.Add("      and ( XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID");
                    SQL.Add(" and XLXSJGBYZZ4_XXJGID=:pXXJGID )");

                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQL.ParamByName("pYZID").Value = TJYZSplit[i].Split('|')[0];
                    SQL.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim();
                    SQL.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                    SQL.ParamByName("pOLDXXJGID").Value = txtOLD_XXJGID.Value.Trim().Equals("") ? " " : txtOLD_XXJGID.Value.Trim();
                    SQL.ParamByName("pOLDZXJMXX").Value = txtOLD_ZXJMXX.Value;
                    SQL.ParamByName("pOLDZXJMSX").Value = txtOLD_ZXJMSX.Value;
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    SQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    SQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    SQL.ParamByName("pXXJGID").Value = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();
                    if (txtZXJMSX.Value != 0)
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }

                    DataSet ds = Database.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string tempRange = "";
                        string tempMSG = "（型号：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XLXHID"].ToString().Trim() +
                            "，电压等级：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_DYDJID"].ToString().Trim() +
                            "，芯线结构：" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_XXJGID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString()) != 0)
                            tempRange = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                        else
                            tempRange = ds.Tables[0].Rows[0]["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～--";
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！",
                            tempRange, TJYZSplit[i], tempMSG));
                        return false;
                    }
                }
            }

            return true;
        }

        //删除子表记录
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            //生成子表删除SQL
            string TJYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // Deletes the rows for the current key and for the factor IDs in the condition
            // GetWhereEqual builds from TJYZList. isnull(...,' ') maps a null DYDJID or XXJGID to
            // the stored " " placeholder.
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ" + 4 + " where XLXSJGBYZZ" + 4 + "_JGBID =:XLXSJGBYZZ" + 4 + "_JGBID " +
                    " and XLXSJGBYZZ" + 4 + "_XLXHID=:XLXSJGBYZZ" + 4 + "_XLXHID and XLXSJGBYZZ" + 4 + "_DYDJID=isnull(:XLXSJGBYZZ" + 4 + "_DYDJID,' ') and XLXSJGBYZZ" + 4 + "_XXJGID=isnull(:XLXSJGBYZZ" + 4 + "_XXJGID,' ') " +
                     " and XLXSJGBYZZ" + 4 + "_ZXJMSX=:XLXSJGBYZZ" + 4 + "_ZXJMSX and XLXSJGBYZZ" + 4 + "_ZXJMXX=:XLXSJGBYZZ" + 4 + "_ZXJMXX and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ" + 4 + "_YZID", TJYZID);
            return base.Master_BeforeDeleteAction(sender, e);
        }
        //处理单头UPDATE更新语句
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The base check runs first; if it fails, the update SQL is left unchanged.
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }
            //生成单头UPDATE
            string TJYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The update matches the stored row by JGBID and the OLD_ key parameters, and sets the
            // new key values. Rows can therefore move to a new model or range. Null bounds and
            // values are written as 0, and null DYDJID or XXJGID as " ".
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZ" + 4 + "  set XLXSJGBYZZ" + 4 + "_JGBID = :XLXSJGBYZZ" + 4 + "_JGBID,XLXSJGBYZZ" + 4 + "_BZ=:XLXSJGBYZZ" + 4 + "_BZ, " +
                  " XLXSJGBYZZ" + 4 + "_XLXHID=:XLXSJGBYZZ" + 4 + "_XLXHID, XLXSJGBYZZ" + 4 + "_DYDJID=isnull(:XLXSJGBYZZ" + 4 + "_DYDJID,' '),  " +
                  " XLXSJGBYZZ" + 4 + "_XXJGID =isnull(:XLXSJGBYZZ" + 4 + "_XXJGID,' '), XLXSJGBYZZ" + 4 + "_ZXJMSX=isnull(:XLXSJGBYZZ" + 4 + "_ZXJMSX,0), XLXSJGBYZZ" + 4 + "_ZXJMXX=isnull(:XLXSJGBYZZ" + 4 + "_ZXJMXX,0)," +
                  "XLXSJGBYZZ" + 4 + "_YZZ=isnull(:XLXSJGBYZZ" + 4 + "_YZZ,0), " +
                  " XLXSJGBYZZ" + 4 + "_WHR=:XLXSJGBYZZ" + 4 + "_WHR, XLXSJGBYZZ" + 4 + "_WHRID=:XLXSJGBYZZ" + 4 + "_WHRID, XLXSJGBYZZ" + 4 + "_WHSJ=:XLXSJGBYZZ" + 4 + "_WHSJ " +
                  " where XLXSJGBYZZ" + 4 + "_JGBID =:XLXSJGBYZZ" + 4 + "_JGBID " +
                  " and XLXSJGBYZZ" + 4 + "_XLXHID =:OLD_XLXSJGBYZZ" + 4 + "_XLXHID and XLXSJGBYZZ" + 4 + "_DYDJID=:OLD_XLXSJGBYZZ" + 4 + "_DYDJID " +
                  " and XLXSJGBYZZ" + 4 + "_XXJGID =:OLD_XLXSJGBYZZ" + 4 + "_XXJGID and XLXSJGBYZZ" + 4 + "_ZXJMSX=:OLD_XLXSJGBYZZ" + 4 + "_ZXJMSX and XLXSJGBYZZ" + 4 + "_ZXJMXX=:OLD_XLXSJGBYZZ" + 4 + "_ZXJMXX and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ" + 4 + "_YZID", TJYZID);

            // The maintainer stamp is refreshed before the save goes ahead, so the stored row
            // records the user who saved it.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        //业务单据保存，保存业务单据子表
        //先删除子表档期记录，然后循环写入字表记录
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //取旧- 原始的键值
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            // The key just saved becomes the old key, so the next update, overlap check or
            // LoadRecord postback finds the row under its new values.
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_XXJGID.Value = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            // txtYZID goes back to the first factor ID, the same value InitControls gives it on
            // the first request.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            String JGBID = txtJGBID.Value.Trim();
            String XLXHID = cbxXLXHID.SelectedValue.Trim();
            String DYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            String XXJGID = ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim().Equals("") ? " " : ((System.Web.UI.WebControls.TextBox)txtXXJGID).Text.Trim();

            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(Database);
            SQL.Clear();
            string TJYZID = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // All factor rows for the saved key are deleted first, and the inserts below then
            // write each listed factor once. Saving twice therefore gives no duplicates.
            SQL.Add(string.Format(
                "delete from XLXSJGBYZZ{0} where XLXSJGBYZZ{0}_JGBID=:pJGBID and XLXSJGBYZZ{0}_XLXHID=:pXLXHID and XLXSJGBYZZ{0}_DYDJID=:pDYDJID "
                + " and XLXSJGBYZZ{0}_XXJGID=:pXXJGID and XLXSJGBYZZ{0}_ZXJMSX=:pZXJMSX and XLXSJGBYZZ{0}_ZXJMXX=:pZXJMXX and "
                + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ{0}_YZID", TJYZID),
                4));
            SQL.ParamByName("pJGBID").Value = JGBID;
            SQL.ParamByName("pXLXHID").Value = XLXHID;
            SQL.ParamByName("pDYDJID").Value = DYDJID;
            SQL.ParamByName("pXXJGID").Value = XXJGID;
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            Database.ExecSQL(SQL);

            // One insert per TJYZList entry. The entry's ID must be JZ01 to JZ10, or no textbox
            // matches and nothing is inserted for it.
            String[] TJYZSplit = PageParam.GetRTrimString("TJYZList").Split(',');
            // Taken once, so every factor row of this save gets the same WHSJ.
            DateTime date = DateTime.Now;//获取当前日期  
            for (int i = 0; i < TJYZSplit.Length; i++)
            {
                SQL.Clear();
                SQL.Add(string.Format("insert into XLXSJGBYZZ{0}(XLXSJGBYZZ{0}_JGBID, XLXSJGBYZZ{0}_XLXHID, XLXSJGBYZZ{0}_DYDJID,XLXSJGBYZZ{0}_XXJGID,XLXSJGBYZZ{0}_ZXJMSX,XLXSJGBYZZ{0}_ZXJMXX, ", 4));
                SQL.Add(string.Format("                         XLXSJGBYZZ{0}_YZID, XLXSJGBYZZ{0}_YZZ,XLXSJGBYZZ{0}_BZ,XLXSJGBYZZ{0}_WHR, XLXSJGBYZZ{0}_WHRID, XLXSJGBYZZ{0}_WHSJ)", 4));
                SQL.Add(string.Format(" values(:pJGBID,:pXLXHID, :pDYDJID, :pXXJGID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pBZ,:pWHR,:pWHRID,:pWHSJ)"));
                SQL.ParamByName("pJGBID").Value = JGBID;
                SQL.ParamByName("pXLXHID").Value = XLXHID;
                SQL.ParamByName("pDYDJID").Value = DYDJID;
                SQL.ParamByName("pXXJGID").Value = XXJGID;
                SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value.ToString().Trim();
                SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value.ToString().Trim();
                SQL.ParamByName("pBZ").Value = txtBZ.Text.Trim();
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = date;
                // Only the box whose prefix matches the entry runs the insert. For "JZ04|name" the
                // row gets YZID "JZ04" and the value of txtTJYZ4.
                for (int j = 1; j <= 10; j++)
                {
                    string YZIDString = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox aTextBox = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString()));
                    if (TJYZSplit[i].StartsWith(YZIDString))
                    {
                        SQL.ParamByName("pYZID").Value = YZIDString.TrimEnd('|');
                        SQL.ParamByName("pYZZ").Value = aTextBox.Value;
                        Database.ExecSQL(SQL);
                    }
                }

            }
            return base.Master_AfterSaveAction(sender, e);
        }
        //填写下拉框控件的数据
        protected override void SetComboxItems()
        {
            // Both lists leave out rows whose TYBZ is 'Y'; a null TYBZ counts as 'N' and is kept.
            // Models are sorted by ID, voltage grades by XH.
            TComboBox.SetComboBox("DBERP", cbxXLXHID,
                    "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ",
                    false);
            TComboBox.SetComboBox("DBERP", cbxDYDJID,
                    "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ",
                    true);
            base.SetComboxItems();
        }

        //初始化页面控件
        private void InitControls()
        {
            //字段赋置
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }


        //设置每个调价因子的名称描述
        private void SetTJYZLable()
        {
            // For each TJYZList entry, the box with the matching number gets its label from the
            // entry's name part. An empty TJYZList splits into a single empty entry that matches
            // no box.
            string[] TJYZSplit = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZSplit.Length; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    string YZIDString = "JZ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox aTextBox = ((gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString()));
                    // Decimal places are set on all ten boxes, listed or not, from
                    // XLBJDUtils.JGBYZZDecimal.
                    aTextBox.DecimalPlaces =XLBJDUtils.JGBYZZDecimal;//小数点
                    gtLabel aLabel = ((gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString()));
                    if (TJYZSplit[i].StartsWith(YZIDString))
                    {
                        // Removes the "JZnn|" prefix and adds a full-width colon, so "JZ03|name"
                        // becomes the label text "name：".
                        string tempMC = TJYZSplit[i].Replace(YZIDString, "") + "：";
                        aLabel.Text = tempMC;
                    }
                }
            }
        }

        /// <summary>
        /// Typed view of the master page. Its ContentFormControl is where the txtTJYZn and lblTJYZn
        /// controls are looked up by name.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
    }
}
