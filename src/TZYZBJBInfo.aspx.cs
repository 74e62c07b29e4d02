/*
 * Edits the price-adjustment factor values that one sales unit applies to one price table, and
 * stores them as one row per factor. The page parameter TJYZList, a comma-separated list of
 * entries such as "BJ03|Name(X)", decides which of the twenty fixed input slots are labelled,
 * shown and enabled; slot n serves the entry that starts with "BJ", n padded to two digits, and a
 * bar. SetTJYZLable runs on every request, SetControlState shows and enables slots by card state,
 * LoadRecord fills them from the table, DataLogicValid checks ranges and duplicates, and
 * Master_AfterSaveAction rewrites the stored rows. The hidden fields txtJGBID, txtYZID and
 * txtOLD_SYDWID carry the record keys between postbacks.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Every factor slot n is a pair of rows, "tr"+n and "trTJYZ"+n, holding txtTJYZn, txtMINCTJYZn
    /// and txtMAXCTJYZn; the methods reach them by building these IDs in loops from 1 to 20 instead
    /// of using the fields below.
    /// </summary>
    public class TZYZBJBInfo : SingleCardBase
    {
        /// <summary>
        /// Row lookups go through this table's FindControl, while the slot inputs are looked up
        /// through Master.ContentFormControl.
        /// </summary>
        protected HtmlTable tableYZ;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxSYDWID;
        protected HtmlTableRow tr1;
        protected HtmlTableRow trTJYZ1;
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblMINCTJYZ1;
        protected gtTextBox txtMINCTJYZ1;
        protected gtLabel lblMAXCTJYZ1;
        protected gtTextBox txtMAXCTJYZ1;
        protected HtmlTableRow tr2;
        protected HtmlTableRow trTJYZ2;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblMINCTJYZ2;
        protected gtTextBox txtMINCTJYZ2;
        protected gtLabel lblMAXCTJYZ2;
        protected gtTextBox txtMAXCTJYZ2;
        protected HtmlTableRow tr3;
        protected HtmlTableRow trTJYZ3;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblMINCTJYZ3;
        protected gtTextBox txtMINCTJYZ3;
        protected gtLabel lblMAXCTJYZ3;
        protected gtTextBox txtMAXCTJYZ3;
        protected HtmlTableRow tr4;
        protected HtmlTableRow trTJYZ4;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblMINCTJYZ4;
        protected gtTextBox txtMINCTJYZ4;
        protected gtLabel lblMAXCTJYZ4;
        protected gtTextBox txtMAXCTJYZ4;
        protected HtmlTableRow tr5;
        protected HtmlTableRow trTJYZ5;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblMINCTJYZ5;
        protected gtTextBox txtMINCTJYZ5;
        protected gtLabel lblMAXCTJYZ5;
        protected gtTextBox txtMAXCTJYZ5;
        protected HtmlTableRow tr6;
        protected HtmlTableRow trTJYZ6;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblMINCTJYZ6;
        protected gtTextBox txtMINCTJYZ6;
        protected gtLabel lblMAXCTJYZ6;
        protected gtTextBox txtMAXCTJYZ6;
        protected HtmlTableRow tr7;
        protected HtmlTableRow trTJYZ7;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblMINCTJYZ7;
        protected gtTextBox txtMINCTJYZ7;
        protected gtLabel lblMAXCTJYZ7;
        protected gtTextBox txtMAXCTJYZ7;
        protected HtmlTableRow tr8;
        protected HtmlTableRow trTJYZ8;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblMINCTJYZ8;
        protected gtTextBox txtMINCTJYZ8;
        protected gtLabel lblMAXCTJYZ8;
        protected gtTextBox txtMAXCTJYZ8;
        protected HtmlTableRow tr9;
        protected HtmlTableRow trTJYZ9;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblMINCTJYZ9;
        protected gtTextBox txtMINCTJYZ9;
        protected gtLabel lblMAXCTJYZ9;
        protected gtTextBox txtMAXCTJYZ9;
        protected HtmlTableRow tr10;
        protected HtmlTableRow trTJYZ10;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblMINCTJYZ10;
        protected gtTextBox txtMINCTJYZ10;
        protected gtLabel lblMAXCTJYZ10;
        protected gtTextBox txtMAXCTJYZ10;
        protected HtmlTableRow tr11;
        protected HtmlTableRow trTJYZ11;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblMINCTJYZ11;
        protected gtTextBox txtMINCTJYZ11;
        protected gtLabel lblMAXCTJYZ11;
        protected gtTextBox txtMAXCTJYZ11;
        protected HtmlTableRow tr12;
        protected HtmlTableRow trTJYZ12;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblMINCTJYZ12;
        protected gtTextBox txtMINCTJYZ12;
        protected gtLabel lblMAXCTJYZ12;
        protected gtTextBox txtMAXCTJYZ12;
        protected HtmlTableRow tr13;
        protected HtmlTableRow trTJYZ13;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblMINCTJYZ13;
        protected gtTextBox txtMINCTJYZ13;
        protected gtLabel lblMAXCTJYZ13;
        protected gtTextBox txtMAXCTJYZ13;
        protected HtmlTableRow tr14;
        protected HtmlTableRow trTJYZ14;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblMINCTJYZ14;
        protected gtTextBox txtMINCTJYZ14;
        protected gtLabel lblMAXCTJYZ14;
        protected gtTextBox txtMAXCTJYZ14;
        protected HtmlTableRow tr15;
        protected HtmlTableRow trTJYZ15;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblMINCTJYZ15;
        protected gtTextBox txtMINCTJYZ15;
        protected gtLabel lblMAXCTJYZ15;
        protected gtTextBox txtMAXCTJYZ15;
        protected HtmlTableRow tr16;
        protected HtmlTableRow trTJYZ16;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblMINCTJYZ16;
        protected gtTextBox txtMINCTJYZ16;
        protected gtLabel lblMAXCTJYZ16;
        protected gtTextBox txtMAXCTJYZ16;
        protected HtmlTableRow tr17;
        protected HtmlTableRow trTJYZ17;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblMINCTJYZ17;
        protected gtTextBox txtMINCTJYZ17;
        protected gtLabel lblMAXCTJYZ17;
        protected gtTextBox txtMAXCTJYZ17;
        protected HtmlTableRow tr18;
        protected HtmlTableRow trTJYZ18;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblMINCTJYZ18;
        protected gtTextBox txtMINCTJYZ18;
        protected gtLabel lblMAXCTJYZ18;
        protected gtTextBox txtMAXCTJYZ18;
        protected HtmlTableRow tr19;
        protected HtmlTableRow trTJYZ19;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblMINCTJYZ19;
        protected gtTextBox txtMINCTJYZ19;
        protected gtLabel lblMAXCTJYZ19;
        protected gtTextBox txtMAXCTJYZ19;
        protected HtmlTableRow tr20;
        protected HtmlTableRow trTJYZ20;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel lblMINCTJYZ20;
        protected gtTextBox txtMINCTJYZ20;
        protected gtLabel lblMAXCTJYZ20;
        protected gtTextBox txtMAXCTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price table key for the record; set from the XLXSBJDYZZB_JGBID page parameter on new and
        /// copy, and used as the key on postback reloads, in the duplicate checks and in the save.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor key used when the record is reloaded on postback; set from the FirstYZID page
        /// parameter on first load and again after each save.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Sales unit of the record as loaded or last saved. On postback it is the key used to
        /// reload the record, and in edit mode a difference from the combo box is what triggers the
        /// duplicate check.
        /// </summary>
        protected HiddenField txtOLD_SYDWID;

        /// <summary>
        /// 子类要定义自己的母版页，
        /// </summary>
        public MasterSingleCard Master
        {
            // Hides the base Master with a typed cast, so the slot lookups can use
            // ContentFormControl.
            get { return (MasterSingleCard)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //必须设置以下4组参数
            UMID = 100860054;      //设置模块菜单ID号
            UMName = "按销售单位调报价";      //设置模块菜单名称
            CurMaster = Master;         //Master必须定义
            // entity is a field initializer, so it already exists when it is handed to the base
            // class here.
            CurEntity = entity;    //记录集必须定义

            //根据页面内容设置合适的高度和宽度
            PageHeight = 400;
            PageWidth = 600;
            // Runs on every request, postbacks included, so the slot labels and decimal places are
            // set before InitPage.
            SetTJYZLable();

            if (!IsPostBack)
            {
                // txtYZID is filled only on the first request; on postbacks its value comes back
                // from the hidden field.
                InitControls();
            }
            //加载页面时就必须调用此函数
            InitPage();
        }

        /// <summary>
        /// 增加数据集参与打印
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            // Registers one numeric ("N") report field per factor of model BJD whose TJYS is 'B'.
            // Each field code is "TZYZ_" plus the factor ID, which must match the column aliases
            // built in ReportRecordSetAdd.
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='B' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");//获取所有调价因子
            DataSet ds1 = DBERP.OpenDataSet(sql);
            // Example: factors BJ01 and BJ02 give fields TZYZ_BJ01 and TZYZ_BJ02, each captioned
            // with its factor name.
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                string FieldCode = "TZYZ_" + ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string FiledName = ds1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZB", FieldCode, FiledName, "N");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// 增加记录集参与打印
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);

            // sql collects only the column list; sql1 fetches the factor IDs with the same filter
            // and order as ReportDataSetAdd, so the columns line up with the registered fields.
            SqlBuilder sql1 = new SqlBuilder(DBERP);
            sql1.Clear();
            sql1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql1.Add("  from XLXSTZYZ");
            sql1.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='B' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");//获取所有调价因子
            
            DataSet ds1 = DBERP.OpenDataSet(sql1);

            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                // Pivots the per-factor rows into one row: for each factor the sum keeps
                // XLXSBJDYZZB_YZZ where the row's factor ID matches and 0 elsewhere. Each fragment
                // begins with a comma.
                sql.Add(string.Format(",sum(decode(XLXSBJDYZZB_YZID, '{0}', XLXSBJDYZZB_YZZ, 0)) as TZYZ_{0}", ds1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The leading constant 1 gives the comma-prefixed fragments a first column. For
            // factors BJ01 and BJ02 the text reads "select 1,sum(decode(...'BJ01'...)) as
            // TZYZ_BJ01,sum(...) as TZYZ_BJ02 from XLXSBJDYZZB where ...". Both filter values have
            // single quotes doubled so they stay inside their literals.
            sql.Text = "select 1" + sql.Text + " from XLXSBJDYZZB where XLXSBJDYZZB_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZB_SYDWID=  '" + cbxSYDWID.SelectedValue.Trim().Replace("'", "''") + "'";
            AddUserReportSQL("XLXSBJDYZZB", sql);

            base.ReportRecordSetAdd();
        }
        protected override void SetControlState()
        {
            // The maintainer name and time are stamped from the session and are never editable;
            // the sales unit combo is editable only in add, copy and edit.
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            cbxSYDWID.Enabled = false;

            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                cbxSYDWID.Enabled = true;
                // First hides every slot and disables its value box, so slots not in TJYZList stay
                // hidden. Only trTJYZ is null-checked before both rows are hidden.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);

                    HtmlTableRow trTJYZ = (HtmlTableRow)tableYZ.FindControl("trTJYZ" + i);
                    HtmlTableRow tr = (HtmlTableRow)tableYZ.FindControl("tr" + i);
                    if (trTJYZ != null)
                    {
                        trTJYZ.Visible = false;
                        tr.Visible = false;
                    }
                    txtTJYZ.Enabled = false;
                }
                // Shows and enables the value, minimum and maximum boxes of each slot whose ID
                // prefix begins an entry in TJYZList. Example: the entry "BJ03|Name(X)" matches
                // only j = 3, because the prefix is "BJ03|".
                string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < arrTJYZ.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // The two-digit padding and the bar make the prefix exact, so slot 1
                        // ("BJ01|") never matches an entry for slot 10 ("BJ10|").
                        string YZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        gtTextBox txtMINCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMINCTJYZ" + j.ToString().Trim());
                        gtTextBox txtMAXCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMAXCTJYZ" + j.ToString().Trim());
                        if (arrTJYZ[i].StartsWith(YZID))
                        {
                            txtTJYZ.Enabled = true;
                            txtMINCTJYZ.Enabled = true;
                            txtMAXCTJYZ.Enabled = true;

                            HtmlTableRow trTJYZ = (HtmlTableRow)tableYZ.FindControl("trTJYZ" + j);
                            HtmlTableRow tr = (HtmlTableRow)tableYZ.FindControl("tr" + j);
                            if (trTJYZ != null)
                            {
                                trTJYZ.Visible = true;
                                tr.Visible = true;
                            }
                        }
                    }

                }
            }
            else
            {
                // In view modes the same slots are shown, but their value, minimum and maximum
                // boxes stay disabled.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);

                    HtmlTableRow trTJYZ = (HtmlTableRow)tableYZ.FindControl("trTJYZ" + i);
                    HtmlTableRow tr = (HtmlTableRow)tableYZ.FindControl("tr" + i);
                    if (trTJYZ != null)
                    {
                        trTJYZ.Visible = false;
                        tr.Visible = false;
                    }
                    txtTJYZ.Enabled = false;
                }
                string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < arrTJYZ.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string YZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        gtTextBox txtMINCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMINCTJYZ" + j.ToString().Trim());
                        gtTextBox txtMAXCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMAXCTJYZ" + j.ToString().Trim());

                        if (arrTJYZ[i].StartsWith(YZID))
                        {
                            txtTJYZ.Enabled = false;
                            txtMINCTJYZ.Enabled = false;
                            txtMAXCTJYZ.Enabled = false;

                            HtmlTableRow trTJYZ = (HtmlTableRow)tableYZ.FindControl("trTJYZ" + j);
                            HtmlTableRow tr = (HtmlTableRow)tableYZ.FindControl("tr" + j);
                            if (trTJYZ != null)
                            {
                                trTJYZ.Visible = true;
                                tr.Visible = true;
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 按记录后加载单据数据
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the record keys come from page parameters; on postback they
            // come from the hidden fields.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZB_JGBID", PageParam.GetRTrimString("XLXSBJDYZZB_JGBID"));
                entity.Param.Add("XLXSBJDYZZB_SYDWID", PageParam.GetRTrimString("XLXSBJDYZZB_SYDWID"));
                entity.Param.Add("XLXSBJDYZZB_YZID", PageParam.GetRTrimString("XLXSBJDYZZB_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZB_JGBID", txtJGBID.Value.Trim());
                // The reload uses the saved sales unit, not the combo box, so an unsaved change of
                // sales unit still finds the stored record.
                entity.Param.Add("XLXSBJDYZZB_SYDWID", txtOLD_SYDWID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZB_YZID", txtYZID.Value.Trim());
            }

            base.LoadRecord();

            // Records the sales unit now shown after the base load, which DataLogicValid later
            // compares with the combo box.
            txtOLD_SYDWID.Value = cbxSYDWID.SelectedValue.Trim();
            //加载子表信息
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            // The {0} placeholder is filled with 'B', so this reads table XLXSBJDYZZB, the same
            // table the entity keys and the report query name; it fetches every factor row for
            // this price table and sales unit.
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_MINC, XLXSBJDYZZ{0}_MAXC from XLXSBJDYZZ{0} ", 'B'));
            sql.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_SYDWID=:pSYDWID  order by XLXSBJDYZZ{0}_YZID", 'B'));

            sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sql.ParamByName("pSYDWID").Value = cbxSYDWID.SelectedValue.Trim();

            DataSet ds = DBERP.OpenDataSet(sql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sYZID = ds.Tables[0].Rows[i][0].ToString().Trim();
                // StrToFloat converts the stored factor value for the numeric box; the minimum and
                // maximum stay as text.
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                string sMINC = ds.Tables[0].Rows[i][2].ToString().Trim();
                string sMAXC = ds.Tables[0].Rows[i][3].ToString().Trim();

                // Rows whose factor is not in TJYZList are skipped, so no slot shows a factor the
                // page is not configured for.
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // Unlike the other loops, the ID has no bar here because it is compared
                        // for equality with the stored factor ID; for example "BJ07" fills slot 7.
                        string sTJYZID = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        gtTextBox txtMINCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMINCTJYZ" + j.ToString().Trim());
                        gtTextBox txtMAXCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMAXCTJYZ" + j.ToString().Trim());
                        if (sYZID.Equals(sTJYZID))
                        {
                            txtTJYZ.Value = fYZZ;
                            txtMINCTJYZ.Text = sMINC;
                            txtMAXCTJYZ.Text = sMAXC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 单击功能条快捷键，新增按钮的响应函数
        /// </summary>
        protected override void OnNewRecorder()
        {
            // A new record takes its price table from the page parameter and is stamped with the
            // current user and time.
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZB_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        /// <summary>
        /// 单击功能条快捷键，复制按钮的响应函数
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // A copy is stamped the same way as a new record, so the copy belongs to the current
            // user and time.
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZB_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        /// <summary>
        /// 保存之前的要检查的信息
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            // The base checks run first; any failure stops here before the database is queried.
            if (!base.DataLogicValid()) return false;

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);

            // For each configured factor, three checks run in turn: the value against the price
            // table's limits, the value against the duplicate-key rule, and then, in the loop
            // further down, the value against the slot's own minimum and maximum.
            string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                // fTJYZZ keeps 0 if no slot matches the entry, and that 0 is then compared with
                // the limits.
                double fMINC = 0, fMAXC = 0,fTJYZZ = 0;
                for (int j = 1; j <= 20; j++)
                {
                    string YZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (arrTJYZ[i].StartsWith(YZID))
                    {
                        // The break is safe because only one slot prefix can begin a given entry.
                        fTJYZZ = txtTJYZ.Value;
                        break;
                    }
                }
                // The factor ID is the text before the first bar, for example "BJ03" from
                // "BJ03|Name(X)". A limit of 0 or less returned here counts as no limit.
                ConductorVoltageRange.GetTJBYZZFW(arrTJYZ[i].Split('|')[0], ref fMINC, ref fMAXC);
                if (fMINC > 0)
                {
                    // Example: with fMINC 1.5 and a value of 1.2, saving stops with the minimum
                    // message that names 1.5.
                    if (fMINC > fTJYZZ)
                    {
                        ShowMessage("因子值不允许小于调价表最小因子值" + fMINC.ToString().Trim() + "！");
                        return false;
                    }
                }
                if (fMAXC > 0)
                {
                    if (fMAXC < fTJYZZ)
                    {
                        ShowMessage("因子值不允许大于调价表最大因子值" + fMAXC.ToString().Trim() + "！");
                        return false;
                    }
                }
                //做销售单位的逻辑处理
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    //1-查XLXSBJDYZZB表 有相同的因子和销售单位的数据 则不允许
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZB_SYDWID ");
                    sql.Add("from XLXSBJDYZZB ");
                    sql.Add("where XLXSBJDYZZB_JGBID=:pJGBID and XLXSBJDYZZB_YZID=:pYZID and XLXSBJDYZZB_SYDWID =:pSYDWID  ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = arrTJYZ[i].Split('|')[0];
                    sql.ParamByName("pSYDWID").Value = cbxSYDWID.SelectedValue.Trim();
                    DataSet ds = DBERP.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The message shows the sales unit as "ID|name" from GetSYDWMC and drops
                        // "(X)" from the factor entry.
                        string sSYDWID = GetSYDWMC(ds.Tables[0].Rows[0]["XLXSBJDYZZB_SYDWID"].ToString().Trim());
                        ShowMessage(string.Format("因子{0}已经维护了{1}销售单位，不允许保存！", arrTJYZ[i].Replace("(X)", ""), sSYDWID));
                        return false;
                    }
                }
                else
                {
                    // In edit mode the check runs only when the sales unit was changed; otherwise
                    // the existing rows are the record's own rows, which the save replaces.
                    if (!txtOLD_SYDWID.Value.Trim().Equals(cbxSYDWID.SelectedValue.Trim()))
                    {
                        sql.Clear();
                        sql.Add("select XLXSBJDYZZB_SYDWID ");
                        sql.Add("from XLXSBJDYZZB ");
                        sql.Add("where XLXSBJDYZZB_JGBID=:pJGBID and XLXSBJDYZZB_YZID=:pYZID and XLXSBJDYZZB_SYDWID =:pSYDWID   ");
                        sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        sql.ParamByName("pYZID").Value = arrTJYZ[i].Split('|')[0];
                        sql.ParamByName("pSYDWID").Value = cbxSYDWID.SelectedValue.Trim();
                        DataSet ds = DBERP.OpenDataSet(sql);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string sSYDWID = GetSYDWMC(ds.Tables[0].Rows[0]["XLXSBJDYZZB_SYDWID"].ToString().Trim());
                            ShowMessage(string.Format("因子{0}已经维护了{1}销售单位，不允许保存！", arrTJYZ[i].Replace("(X)", ""), sSYDWID));
                            return false;
                        }
                    }
                }
            }

            //检查因子值是否在最小值与最大值之间
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string YZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    double fLimit = 0;
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtTextBox txtMINCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMINCTJYZ" + j.ToString().Trim());
                    gtTextBox txtMAXCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMAXCTJYZ" + j.ToString().Trim());
                    // The minimum text of every slot is parsed, configured or not, so any
                    // non-empty text that double.Parse rejects stops the save. The value is
                    // compared only for the slot matching the current entry.
                    if (!txtMINCTJYZ.Text.Trim().Equals(""))
                    {
                        try
                        {
                            fLimit = double.Parse(txtMINCTJYZ.Text.Trim());
                        }
                        catch
                        {
                            ShowMessage("最小值必须是数字！");
                            return false;
                        }
                        if (arrTJYZ[i].StartsWith(YZID))
                        {
                            // Example: minimum "2" and value 1.5 is rejected; an empty minimum
                            // means no lower limit.
                            if (fLimit > txtTJYZ.Value)
                            {
                                ShowMessage("因子值小于最小值，不允许保存！");
                                return false;
                            }
                        }
                    }
                    if (!txtMAXCTJYZ.Text.Trim().Equals(""))
                    {
                        try
                        {
                            fLimit = double.Parse(txtMAXCTJYZ.Text.Trim());
                        }
                        catch
                        {
                            ShowMessage("最大值必须是数字！");
                            return false;
                        }
                        if (arrTJYZ[i].StartsWith(YZID))
                        {
                            // Example: maximum "10" and value 12 is rejected; the maximum text is
                            // parsed for every slot, as the minimum is.
                            if (fLimit < txtTJYZ.Value)
                            {
                                ShowMessage("因子值大于最大值，不允许保存！");
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            // The maintainer fields are restamped on every save, so the stored maintainer is
            // always the user who saved last.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(System.DateTime.Now);

            return true;
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // These updates make later postback reloads use the saved sales unit and the first
            // factor ID as keys.
            txtOLD_SYDWID.Value = cbxSYDWID.SelectedValue.Trim();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            //保存明细表
            string sJGBID = txtJGBID.Value.Trim();
            string SYDWID = cbxSYDWID.SelectedValue.Trim();
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            // Deletes all rows of this price table and sales unit, which are the same XLXSBJDYZZB
            // rows as above, before inserting one row per configured factor. Factors missing from
            // TJYZList therefore lose their rows, and the result does not depend on how many rows
            // were there before.
            sql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_SYDWID=:pSYDWID ", 'B'));
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pSYDWID").Value = SYDWID;
            DBERP.ExecSQL(sql);


            string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken before the loop, so every row of one save gets the same
            // maintenance time.
            DateTime dWHSJ = DateTime.Now;
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                sql.Clear();
                sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_SYDWID,XLXSBJDYZZ{0}_MINC,XLXSBJDYZZ{0}_MAXC, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 'B'));
                sql.Add(string.Format(" values(:pJGBID,:SYDWID,:pMINC,:pMAXC,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)", new object[0]));
                // Parameters shared by every row are set once per entry; the per-factor ones are
                // set only for the matching slot.
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("SYDWID").Value = SYDWID;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = dWHSJ;
                for (int j = 1; j <= 20; j++)
                {
                    string sTJYZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtTextBox txtMINCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMINCTJYZ" + j.ToString().Trim());
                    gtTextBox txtMAXCTJYZ = (gtTextBox)Master.ContentFormControl.FindControl("txtMAXCTJYZ" + j.ToString().Trim());
                    // Example: the entry "BJ05|Name(%)" matches j = 5 and stores factor ID "BJ05",
                    // the value of txtTJYZ5 and the trimmed minimum and maximum texts. An entry
                    // that matches no slot inserts nothing.
                    if (arrTJYZ[i].StartsWith(sTJYZID))
                    {
                        sql.ParamByName("pYZID").Value = sTJYZID.TrimEnd('|');
                        sql.ParamByName("pYZZ").Value = txtTJYZ.Value;
                        sql.ParamByName("pMINC").Value = txtMINCTJYZ.Text.Trim();
                        sql.ParamByName("pMAXC").Value = txtMAXCTJYZ.Text.Trim();
                        DBERP.ExecSQL(sql);
                    }
                }
            }

            // The base after-save action runs only after the factor rows have been rewritten, and
            // its result is returned.
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// 装载下拉框的信息，根据权限对下拉框进行过滤
        /// </summary>
        protected override void SetComboxItems()
        {
            // Lists every sales unit in GS, showing GS_GSMC with GS_SYDWID as the value, ordered
            // by ID.
            TComboBox.SetComboBox("DBERP", cbxSYDWID, string.Format("select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID"), false);
            base.SetComboxItems();
        }


        private void InitControls()
        {
            // The factor key for postback reloads starts as the FirstYZID page parameter.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

        }
        private void SetTJYZLable()
        {
            // Sets the label and decimal places of each slot named in TJYZList. Example:
            // "BJ03|Name(X)" gives the label "Name：" and 4 decimal places, while "BJ01|Name(%)"
            // keeps its suffix, giving "Name(%)：" and 2 decimal places.
            string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string YZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lblTJYZ = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (arrTJYZ[i].StartsWith(YZID))
                    {
                        string sYZMC = arrTJYZ[i].Replace(YZID, "").Replace("(X)", "") + "：";
                        lblTJYZ.Text = sYZMC;

                        // Entries ending in any other suffix leave the box's decimal places
                        // unchanged.
                        if (arrTJYZ[i].EndsWith("(%)") || arrTJYZ[i].EndsWith("(元)"))
                        {
                            txtTJYZ.DecimalPlaces = 2;
                        }
                        else if (arrTJYZ[i].EndsWith("(X)"))
                        {
                            txtTJYZ.DecimalPlaces = 4;

                        }
                    }
                }

            }
        }
        /// <summary>
        /// Returns the sales unit as "ID|name", for example "S01|Name"; with no matching GS row it
        /// returns "S01|", and for an empty ID it returns only the looked-up name.
        /// </summary>
        private string GetSYDWMC(string sSYDWID)
        {
            string sResut = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select GS_SYDWID,GS_GSMC from GS where GS_SYDWID =:pSYDWID ");
            sql.ParamByName("pSYDWID").Value = sSYDWID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sResut = ds.Tables[0].Rows[0]["GS_GSMC"].ToString().Trim();
            }

            if (!sSYDWID.Equals(""))
            {
                sResut = sSYDWID + "|" + sResut;
            }
            return sResut;

        }
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; LoadRecord adds the JGBID, SYDWID
        /// and YZID key parameters to it before the base load.
        /// </summary>
        private PriceAdjustFactor entity = new PriceAdjustFactor();
    }
}
