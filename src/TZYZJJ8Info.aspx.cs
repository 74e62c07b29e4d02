/*
 * Edits one group of price-adjustment rows in table XLXSJGBYZZ8. A group is the rows that share
 * JGBID, XLXHID, XLGGID, XLBZID and DYDJID, and each row holds one factor value (YZZ) under a
 * factor ID from JZ01 to JZ10. The page parameter TJYZList is a comma-separated list of "ID|label"
 * entries, and it decides which of the ten factor boxes are labelled, enabled, loaded and saved.
 * LoadRecord copies the loaded key into the hidden OLD fields, and validation and the update SQL
 * compare the edited key against those fields. A save runs the base checks, then an UpdateSql that
 * moves rows from the old key to the new one, then a delete and reinsert of one row per listed
 * factor; the report hooks pivot the same rows into one TZYZ_ column per factor.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按材料重量每吨调价调表价    
    /// 作用:用于调价表调表价,材料重量每吨调价
    /// </summary>
    public class TZYZJJ8Info : SingleCardBase
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        /// <summary>
        /// The ten lblTJYZn/txtTJYZn pairs map by number to factor IDs JZ01..JZ10. SetTJYZLable,
        /// SetControlState, LoadRecord and Master_AfterSaveAction all hard-code that numbering, and
        /// SetControlState also finds the boxes by the name "txtTJYZ" plus the number, so renaming
        /// or renumbering a box breaks those lookups.
        /// </summary>
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// These hidden fields carry state across postbacks. txtJGBID holds the group's JGBID and
        /// txtYZID the factor ID used on reload. The txtOLD_ fields hold the key as it was last
        /// loaded or saved, so LoadRecord, DataLogicValid and the update SQL can still find the
        /// stored rows after the user has edited the key controls.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_XLBZID;
        protected HiddenField txtOLD_DYDJID;

        /// <summary>
        /// Casts the page's master page; any page using this class must run under a
        /// MasterSingleCard master, or every access throws an invalid cast.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        /// <summary>
        /// One entity instance is handed to the base class as CurEntity. LoadRecord adds its key
        /// parameters, and the delete and save hooks overwrite its DeleteSql and UpdateSql before
        /// the base class runs them.
        /// </summary>
        private SpecPriceAdjustEntity entity = new SpecPriceAdjustEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMName and the page size are set on every request, and CurMaster and CurEntity are
            // assigned before InitPage is called.
            UMID = 100860096;
            UMName = "按材料重量每吨加价调表价";
            this.CurMaster = Master;
            this.CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            // Labels are rebuilt from TJYZList on every request, postbacks included, before
            // InitPage runs.
            SetTJYZLable();
            InitPage();
            // cbxST is filled only on the first request; postbacks keep whatever the control
            // already holds.
            if (!IsPostBack)
            {
                InitControls();
            }
        }

        /// <summary>
        /// 增加数据集字段
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            // Registers one report field per active factor of model 'JZJ' (TJYS = '1'), named
            // TZYZ_ plus the factor ID, in the XLXSCLQD dataset.
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tdb);

            //调价因子
            tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = tdb.OpenDataSet(tsql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // This name must equal the column alias that ReportRecordSetAdd builds. Both
                // methods read the same factor query, so the fields and the columns line up one to
                // one.
                string fieldName = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string desc = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSCLQD", fieldName, desc, "N");
            }

            // The base call runs after the custom fields are added.
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// 添加打印 主、从表记录集sql语句
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tdb);
            // The factor list is read with sql, while tsql collects the pivot column fragments for
            // the report query.
            SqlBuilder sql = new SqlBuilder(tdb);
            sql.Clear();

            //调价因子
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsTZYZ = tdb.OpenDataSet(sql);
            for (int i = 0; i < dsTZYZ.Tables[0].Rows.Count; i++)
            {
                // Each factor adds one pivot column. For factors JZ01 and JZ02 the fragments are
                // ",sum(decode(XLXSJGBYZZ8_YZID, 'JZ01', XLXSJGBYZZ8_YZZ, 0)) as TZYZ_JZ01" and
                // the same for JZ02. decode picks the row's value only for its own factor and 0
                // otherwise, so the sum collapses the group's rows into one report row.
                tsql.Add(string.Format(",sum(decode(XLXSJGBYZZ8_YZID, '{0}', XLXSJGBYZZ8_YZZ, 0)) as TZYZ_{0}", dsTZYZ.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // "select 1" sits in front because every fragment starts with a comma; with no active
            // factors the query returns just that constant. The key values come from the current
            // controls, each quote doubled by EscapeSql, and an empty DYDJID becomes a single
            // space to match how it is stored.
            tsql.Text = "select 1" + tsql.Text
                + " from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID='" + EscapeSql(txtJGBID.Value.Trim()) + "'"
                + " and XLXSJGBYZZ8_XLXHID='" + EscapeSql(cbxXLXHID.SelectedValue.Trim()) + "'"
                + " and XLXSJGBYZZ8_XLGGID='" + EscapeSql(txtXLGGID.Text.Trim()) + "'"
                + " and XLXSJGBYZZ8_XLBZID='" + EscapeSql(cbxST.SelectedValue.Trim()) + "'"
                + " and XLXSJGBYZZ8_DYDJID='" + EscapeSql(cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim()) + "' ";
            // Binds the pivot query to the XLXSCLQD dataset named in ReportDataSetAdd.
            AddUserReportSQL("XLXSCLQD", tsql);

            base.ReportRecordSetAdd();
        }

        #region 重载、扩展实现的方法

        /// <summary>
        /// 控件状态
        /// </summary>
        protected override void SetControlState()
        {
            // The base state is applied first so the overrides below win. The maintainer name and
            // time are never user-editable, because the save hooks stamp them.
            base.SetControlState();
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            // In the editable states, all ten factor boxes are disabled first. Only those whose ID
            // prefix appears in TJYZList are then re-enabled, so factors not in the list cannot be
            // typed into.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                //先处理因子
                for (int i = 1; i <= 10; i++)
                {
                    // Finds the box by its generated ID; the cast throws if a box with that name
                    // is missing or of another type.
                    gtNumTextBox tj = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    tj.Enabled = false;
                }
                string TJYZList = PageParam.GetRTrimString("TJYZList");
                // Split on an empty TJYZList gives one empty entry, which matches no prefix, so
                // every box stays disabled.
                string[] aList = TJYZList.Split(',');
                for (int i = 0; i < aList.Length; i++)
                {
                    if (aList[i].StartsWith("JZ01|"))
                    {
                        // GetXSWS runs one database query per enabled factor to decide how many
                        // decimal places the box shows (2 or 5).
                        txtTJYZ1.DecimalPlaces = GetXSWS("JZ01");
                        txtTJYZ1.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ02|"))
                    {
                        txtTJYZ2.DecimalPlaces = GetXSWS("JZ02");
                        txtTJYZ2.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ03|"))
                    {
                        txtTJYZ3.DecimalPlaces = GetXSWS("JZ03");
                        txtTJYZ3.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ04|"))
                    {
                        txtTJYZ4.DecimalPlaces = GetXSWS("JZ04");
                        txtTJYZ4.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ05|"))
                    {
                        txtTJYZ5.DecimalPlaces = GetXSWS("JZ05");
                        txtTJYZ5.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ06|"))
                    {
                        txtTJYZ6.DecimalPlaces = GetXSWS("JZ06");
                        txtTJYZ6.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ07|"))
                    {
                        txtTJYZ7.DecimalPlaces = GetXSWS("JZ07");
                        txtTJYZ7.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ08|"))
                    {
                        txtTJYZ8.DecimalPlaces = GetXSWS("JZ08");
                        txtTJYZ8.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ09|"))
                    {
                        txtTJYZ9.DecimalPlaces = GetXSWS("JZ09");
                        txtTJYZ9.Enabled = true;
                    }
                    else if (aList[i].StartsWith("JZ10|"))
                    {
                        txtTJYZ10.DecimalPlaces = GetXSWS("JZ10");
                        txtTJYZ10.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the record key comes from the page parameters. On a postback it
            // comes from the hidden fields, because the key controls may already hold unsaved
            // edits.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ8_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ8_JGBID"));
                entity.Param.Add("XLXSJGBYZZ8_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ8_XLXHID"));
                entity.Param.Add("XLXSJGBYZZ8_XLGGID", PageParam.GetRTrimString("XLXSJGBYZZ8_XLGGID"));
                entity.Param.Add("XLXSJGBYZZ8_XLBZID", PageParam.GetRTrimString("XLXSJGBYZZ8_XLBZID"));
                // A blank DYDJID is stored as a single space, so the lookup parameter uses " " for
                // it.
                entity.Param.Add("XLXSJGBYZZ8_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ8_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ8_DYDJID"));
                entity.Param.Add("XLXSJGBYZZ8_YZID", PageParam.GetRTrimString("XLXSJGBYZZ8_YZID"));
            }
            else
            {
                // The postback key uses the txtOLD_ values, i.e. the key as last loaded or saved,
                // not the edited controls. Here a blank XLBZID becomes " ", while DYDJID relies on
                // txtOLD_DYDJID already holding " " when it was saved.
                entity.Param.Add("XLXSJGBYZZ8_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ8_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ8_XLGGID", txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ8_XLBZID", txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ8_DYDJID", txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ8_YZID", txtYZID.Value.Trim());
            }

            // Once the base class fills the controls, their key values are copied into the OLD
            // fields. Later edits and saves then have the original key to locate and move the
            // stored rows.
            base.LoadRecord();
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxST.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tdb);

            // Reads every factor row of the loaded group; each row's YZID says which numbered box
            // receives its value.
            tsql.Add("select XLXSJGBYZZ8_YZID, XLXSJGBYZZ8_YZZ, XLXSJGBYZZ8_WHR, XLXSJGBYZZ8_WHRID, XLXSJGBYZZ8_WHSJ from XLXSJGBYZZ8 ");
            tsql.Add("where XLXSJGBYZZ8_JGBID=:pJGBID and XLXSJGBYZZ8_XLXHID=:pXLXHID and XLXSJGBYZZ8_XLGGID=:pXLGGID and XLXSJGBYZZ8_XLBZID=:pXLBZID and XLXSJGBYZZ8_DYDJID=:pDYDJID order by XLXSJGBYZZ8_YZID");
            tsql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            tsql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            tsql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim();
            tsql.ParamByName("pXLBZID").Value = cbxST.SelectedValue.Trim();
            tsql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            DataSet ds = tdb.OpenDataSet(tsql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sYZID = ds.Tables[0].Rows[i]["XLXSJGBYZZ8_YZID"].ToString().Trim();
                double dYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSJGBYZZ8_YZZ"].ToString().Trim());
                // A row is shown only if its factor ID appears in TJYZList as "ID|". Rows for
                // factors not in the list are skipped, so their boxes keep their defaults.
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    //根据因子类型决定小数位数
                    if (sYZID.Equals("JZ01"))
                    {
                        // Decimal places are set before the value, so the box shows the value at
                        // the precision GetXSWS chooses for that factor.
                        txtTJYZ1.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ1.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ02"))
                    {
                        txtTJYZ2.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ2.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ03"))
                    {
                        txtTJYZ3.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ3.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ04"))
                    {
                        txtTJYZ4.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ4.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ05"))
                    {
                        txtTJYZ5.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ5.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ06"))
                    {
                        txtTJYZ6.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ6.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ07"))
                    {
                        txtTJYZ7.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ7.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ08"))
                    {
                        txtTJYZ8.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ8.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ09"))
                    {
                        txtTJYZ9.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ9.Value = dYZZ;
                    }
                    else if (sYZID.Equals("JZ10"))
                    {
                        txtTJYZ10.DecimalPlaces = GetXSWS(sYZID);
                        txtTJYZ10.Value = dYZZ;
                    }
                }
            }
        }

        /// <summary>
        /// 添加时
        /// </summary>
        protected override void OnNewRecorder()
        {
            // For a new record, the group ID comes from the page parameters, and the maintainer
            // name, user ID and current time are pre-filled.
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ8_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // When the CLYLZDSZ parameter is present, the whole key is pre-filled from the
            // XLXSJGBYZZ8_ parameters.
            if (PageParam.ContainsKey("CLYLZDSZ"))
            {
                //材料验收明细溢重管理的时候参数 
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ8_XLXHID");
                txtXLGGID.Text = PageParam.GetRTrimString("XLXSJGBYZZ8_XLGGID");
                cbxST.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ8_XLBZID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ8_DYDJID");
            }
            // Runs after the CLYLZDSZ block, so a non-empty XLXHID parameter overrides the model
            // chosen there.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }

        /// <summary>
        /// 复制时
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // A copy resets the group ID from the parameters and re-stamps the maintainer and
            // time. The remaining control values are left as the base copy sets them.
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ8_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// 增加、修改时的逻辑检查,没什么特殊可以不用重载
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            // Option XLJGU007 decides which characters are banned in the spec text. Any value
            // other than "A" or "B" skips this check.
            string sZDSZ = GetOption(102579000, "XLJGU007");
            if (sZDSZ.Equals("A"))
            {
                // Under "A", '*', 'x' and 'X' are rejected, but '×' is allowed.
                if (txtXLGGID.Text.Contains("*")
                    || (txtXLGGID.Text.Contains("x"))
                    || (txtXLGGID.Text.Contains("X")))
                {
                    ShowMessage("规格中出现*、x、X，不允许保存！");
                    return false;
                }
            }
            else if (sZDSZ.Equals("B"))
            {
                // Under "B", '×', 'x' and 'X' are rejected, but '*' is allowed.
                if (txtXLGGID.Text.Contains("×")
                    || (txtXLGGID.Text.Contains("x"))
                    || (txtXLGGID.Text.Contains("X")))
                {
                    ShowMessage("规格中出现×、x、X，不允许保存！");
                    return false;
                }
            }

            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tdb);

            //检查是否存在相同的编号
            string s = PageParam.GetRTrimString("TJYZList");
            // One duplicate check runs per TJYZList entry, using the ID before the '|'. An empty
            // list still gives one entry with an empty ID, so one check runs with YZID ''.
            string[] aList = s.Split(',');
            for (int i = 0; i < aList.Length; i++)
            {
                // When adding or copying, any stored row with the same key and factor ID blocks
                // the save.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    string sDB = "DBERP";
                    string sql = "select 1 from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID='{0}' and XLXSJGBYZZ8_XLXHID='{1}' and XLXSJGBYZZ8_XLGGID='{2}' and XLXSJGBYZZ8_XLBZID='{3}' and XLXSJGBYZZ8_DYDJID='{4}' and XLXSJGBYZZ8_YZID='{5}'";
                    object[] sqlParam = {txtJGBID.Value.Trim()
                                           ,cbxXLXHID.SelectedValue.Trim(),
                        txtXLGGID.Text.Trim()
                          ,cbxST.SelectedValue.Trim()
                                           ,cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim()
                         ,aList[i].Split('|')[0] };
                    // Every value has its single quotes doubled before string.Format inserts it
                    // between the quotes of the SQL text.
                    if (CMISproDataBase.ExistsRecord(sDB, string.Format(sql, Array.ConvertAll(sqlParam, p => (object)EscapeSql(Convert.ToString(p))))))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    string sDB = "DBERP";
                    // When editing, a conflict is a row with the new key and factor whose key
                    // differs from the old key in at least one of the four fields. Example: old
                    // XLGGID "10" changed to "16" conflicts only if a "16" row for that factor
                    // exists; saving with the key unchanged finds only the record's own rows,
                    // which the inner condition excludes.
                    string sql = "select 1 from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID='{0}' and XLXSJGBYZZ8_XLXHID='{1}' and XLXSJGBYZZ8_XLGGID='{2}' and XLXSJGBYZZ8_XLBZID='{3}' and XLXSJGBYZZ8_DYDJID='{4}' and XLXSJGBYZZ8_YZID='{9}'\r\n" +
                                   "                                                         and (XLXSJGBYZZ8_XLXHID<>'{5}' or XLXSJGBYZZ8_XLGGID<>'{6}' or XLXSJGBYZZ8_XLBZID<>'{7}' or XLXSJGBYZZ8_DYDJID<>'{8}') ";
                    object[] sqlParam = { txtJGBID.Value.Trim()
                                               , cbxXLXHID.SelectedValue.Trim()
                                               , txtXLGGID.Text.Trim()
                                               , cbxST.SelectedValue.Trim()
                                               ,cbxDYDJID.SelectedValue.Trim().Equals("")?" ":cbxDYDJID.SelectedValue.Trim()
                                               , txtOLD_XLXHID.Value.Trim()
                                               , txtOLD_XLGGID.Value.Trim()
                                               , txtOLD_XLBZID.Value.Trim()
                                               , txtOLD_DYDJID.Value.Trim().Equals("")?" ":txtOLD_DYDJID.Value.Trim()
                                               ,aList[i].Split('|')[0] };
                    if (CMISproDataBase.ExistsRecord(sDB, string.Format(sql, Array.ConvertAll(sqlParam, p => (object)EscapeSql(Convert.ToString(p))))))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
            }

            // The base validation runs only after every factor has passed the duplicate check.
            return base.DataLogicValid();
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            return base.Master_BeforeEditAction(sender, e);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {

            // The base delete is limited to the group's key and to the factor IDs that
            // TZYZBJAInfo.GetYZIDList derives from TJYZList. Rows for factors outside the list
            // survive the delete.
            string yzs = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_XLXHID =:XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:XLXSJGBYZZ8_XLGGID and XLXSJGBYZZ8_XLBZID=:XLXSJGBYZZ8_XLBZID and XLXSJGBYZZ8_DYDJID=:XLXSJGBYZZ8_DYDJID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ8_YZID", yzs);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// 保存时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // If the base checks fail, the save stops before UpdateSql is replaced.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string yzs = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The UpdateSql moves the group's rows from the OLD_ key to the new key values,
            // limited to the listed factor IDs; isnull maps a null DYDJID to ' '. The factor
            // values themselves are rewritten later in Master_AfterSaveAction.
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZ8  set XLXSJGBYZZ8_XLXHID= :XLXSJGBYZZ8_XLXHID, XLXSJGBYZZ8_XLGGID = :XLXSJGBYZZ8_XLGGID,  XLXSJGBYZZ8_XLBZID = :XLXSJGBYZZ8_XLBZID, XLXSJGBYZZ8_DYDJID = isnull(:XLXSJGBYZZ8_DYDJID,' ')   where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID and XLXSJGBYZZ8_XLXHID =:OLD_XLXSJGBYZZ8_XLXHID and XLXSJGBYZZ8_XLGGID =:OLD_XLXSJGBYZZ8_XLGGID and XLXSJGBYZZ8_XLBZID=:OLD_XLXSJGBYZZ8_XLBZID  and XLXSJGBYZZ8_DYDJID=:OLD_XLXSJGBYZZ8_DYDJID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ8_YZID", yzs);

            // Re-stamps the maintainer and time on every save, so these fields reflect the last
            // save rather than creation.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        /// <summary>
        /// 保存后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //记录修改前的输入的合金牌号，规格，表面类型，电压等级
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            // Points the OLD fields at the key just saved, so the next postback load, validation
            // or update targets the rows under their new key.
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim();
            txtOLD_XLBZID.Value = cbxST.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            // txtYZID is set from the FirstYZID page parameter and is used as the factor ID on
            // postback loads.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            //保存主键信息
            string sJGBID = txtJGBID.Value.Trim();
            string sXLXHID = cbxXLXHID.SelectedValue.Trim();
            string sXLGGID = txtXLGGID.Text.Trim();
            string sXLBZID = cbxST.SelectedValue.Trim();
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(tdb);

            sql.Clear();
            //首先删除这些主键下的数据信息
            string yzs = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // All listed factor rows under the new key are deleted first, then one row per factor
            // is inserted. A save therefore never leaves two rows for the same key and factor.
            tdb.ExecSQL(string.Format("delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID='{0}' and XLXSJGBYZZ8_XLXHID='{1}' and XLXSJGBYZZ8_XLGGID='{2}' and XLXSJGBYZZ8_XLBZID='{3}' and XLXSJGBYZZ8_DYDJID='{4}' and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ8_YZID", yzs), EscapeSql(sJGBID), EscapeSql(sXLXHID), EscapeSql(sXLGGID), EscapeSql(sXLBZID), EscapeSql(sDYDJID.Equals("") ? " " : sDYDJID)));

            //根据参数保存记录
            string[] aList = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken before the loop, so every row inserted by this save carries
            // the same WHSJ.
            DateTime dtNow = DateTime.Now;
            for (int i = 0; i < aList.Length; i++)
            {

                // The same builder is cleared and refilled for each entry.
                sql.Clear();
                sql.Add("insert into XLXSJGBYZZ8(XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)");
                sql.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;

                sql.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = dtNow;
                // Each entry is matched by its ID prefix. An entry whose prefix is not JZ01..JZ10
                // inserts nothing, and a factor missing from TJYZList gets no row, even if one was
                // deleted above.
                if (aList[i].StartsWith("JZ01|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ01";
                    sql.ParamByName("pYZZ").Value = txtTJYZ1.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ02|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ02";
                    sql.ParamByName("pYZZ").Value = txtTJYZ2.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ03|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ03";
                    sql.ParamByName("pYZZ").Value = txtTJYZ3.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ04|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ04";
                    sql.ParamByName("pYZZ").Value = txtTJYZ4.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ05|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ05";
                    sql.ParamByName("pYZZ").Value = txtTJYZ5.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ06|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ06";
                    sql.ParamByName("pYZZ").Value = txtTJYZ6.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ07|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ07";
                    sql.ParamByName("pYZZ").Value = txtTJYZ7.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ08|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ08";
                    sql.ParamByName("pYZZ").Value = txtTJYZ8.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ09|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ09";
                    sql.ParamByName("pYZZ").Value = txtTJYZ9.Value;
                    tdb.ExecSQL(sql);
                }
                else if (aList[i].StartsWith("JZ10|"))
                {
                    sql.ParamByName("pYZID").Value = "JZ10";
                    sql.ParamByName("pYZZ").Value = txtTJYZ10.Value;
                    tdb.ExecSQL(sql);
                }
            }

            // Runs after all inserts on the same database object and session.
            XLBJDUtils.SyncSpecHistoryByGroupYzz8(tdb, tSession);

            // The base after-save hook runs last, after the rows have been rewritten.
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// 初始控件
        /// </summary>
        protected override void SetComboxItems()
        {
            // In Browse mode each combo is reduced to its current value alone, so the value still
            // displays without loading the full lists.
            if (ControlState == TControlState.Browse)
            {
                cbxXLXHID.ClearItems();
                cbxXLXHID.Items.Add(new ListItem(cbxXLXHID.SelectedValue.Trim(), cbxXLXHID.SelectedValue.Trim()));
                cbxDYDJID.ClearItems();
                cbxDYDJID.Items.Add(new ListItem(cbxDYDJID.SelectedValue.Trim(), cbxDYDJID.SelectedValue.Trim()));
            }
            else if (ControlState == TControlState.Edit || ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                // In editable modes the lists are reloaded with entries whose TYBZ is not 'Y'; a
                // null TYBZ counts as 'N', so those entries are included.
                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);
            }
            base.SetComboxItems();
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitControls()
        {
            //20200727 增加BJDID参数，只能选择表件单在申请单中已经勾选的类型
            string sBJDID = "";
            // With a BJDID, cbxST offers the short XLBZ IDs (LEN < 10) together with any XLBZID
            // used in XLXSBJYLZDMX rows under that BJDID, whatever its length. DISTINCT removes
            // the overlap, and the list is sorted by ID.
            sBJDID = PageParam.GetRTrimString("BJDID");
            if (!sBJDID.Equals(""))
            {
                string sql = " SELECT DISTINCT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM ( SELECT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLBZ WHERE 1=1 AND LEN(XLBZ_XLBZID) < 10";
                sql += "  UNION ALL SELECT DISTINCT XLXSBJYLZDMX_XLBZID AS XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH=XLXSBJYLZD_SQDH LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSBJYLZDMX_XLBZID WHERE XLXSBJYLZD_BJDID ='" + EscapeSql(sBJDID) + "')  T ORDER BY  XLBZ_XLBZID";
                TComboBox.SetComboBox("DBERP", cbxST, sql, false);
            }
            else
            {
                // Without a BJDID, only the IDs shorter than 10 characters are listed, sorted by
                // XLBZ_PX and then by ID.
                TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and len(XLBZ_XLBZID)<10 order by XLBZ_PX,XLBZ_XLBZID", false);
            }
        }
        /// <summary>
        /// 设置调价因子lable名称
        /// </summary>
        private void SetTJYZLable()
        {
            // Sets each label from its TJYZList entry. For "JZ01|A,JZ03|B", lblTJYZ1 becomes "A："
            // and lblTJYZ3 becomes "B：", and the other labels keep their markup text.
            string s = PageParam.GetRTrimString("TJYZList");
            string[] aList = s.Split(',');
            for (int i = 0; i < aList.Length; i++)
            {
                if (aList[i].StartsWith("JZ01|"))
                {
                    // Replace strips every occurrence of the prefix, not just the leading one, and
                    // the full-width colon is appended.
                    lblTJYZ1.Text = aList[i].Replace("JZ01|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ02|"))
                {
                    lblTJYZ2.Text = aList[i].Replace("JZ02|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ03|"))
                {
                    lblTJYZ3.Text = aList[i].Replace("JZ03|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ04|"))
                {
                    lblTJYZ4.Text = aList[i].Replace("JZ04|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ05|"))
                {
                    lblTJYZ5.Text = aList[i].Replace("JZ05|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ06|"))
                {
                    lblTJYZ6.Text = aList[i].Replace("JZ06|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ07|"))
                {
                    lblTJYZ7.Text = aList[i].Replace("JZ07|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ08|"))
                {
                    lblTJYZ8.Text = aList[i].Replace("JZ08|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ09|"))
                {
                    lblTJYZ9.Text = aList[i].Replace("JZ09|", "") + "：";
                }
                else if (aList[i].StartsWith("JZ10|"))
                {
                    lblTJYZ10.Text = aList[i].Replace("JZ10|", "") + "：";
                }
            }
        }
        /// <summary>
        /// Returns the number of decimal places for a factor box. The default is 2, and a factor of
        /// model 'JZJ' with TJYS '1' whose JJFS is "JJ" gets 5. An unknown factor ID finds no row
        /// and keeps 2.
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            int iJD = 2;
            TDatabase tdb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(tdb);

            //调价因子
            tsql.Clear();
            tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tsql.Add("  from XLXSTZYZ");
            tsql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            tsql.Add(" and XLXSTZYZ_YZID = :pYZID ");
            tsql.ParamByName("pYZID").Value = sYZID;

            DataSet ds = tdb.OpenDataSet(tsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    iJD = 5;
            }
            return iJD;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, for example
        /// a'b becomes a''b. A null input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
