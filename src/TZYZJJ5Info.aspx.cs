/*
 * Edits one set of condition-factor values in table XLXSJGBYZZ5. A set is keyed by JGBID, model,
 * voltage grade, a main-core bound pair and a total-core bound pair, and it holds one row per
 * factor. The page parameter TJYZList decides which of the ten FactorBox/FactorLabel pairs are
 * labelled, enabled, loaded and saved. LoadRecord takes the key from page parameters on the first
 * request and from the old-key hidden fields on postbacks, then fills the boxes from the database.
 * DataLogicValid rejects ranges that overlap an existing set for the same factor. Before delete
 * and before save, the entity's SQL is set; after save, the factor rows are rewritten by a delete
 * followed by one insert per factor.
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

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Security;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 按型号电压主芯截面区段调表价
    /// </summary>
    public class TZYZJJ5Info : SingleCardBase
    {
        #region "界面控件"
        protected gtLabel GtLabel7;
        /// <summary>
        /// The selected value is written to and matched against the XLXHID key column;
        /// SetComboxItems fills the list.
        /// </summary>
        protected gtComboBox ModelComboBox;
        protected gtLabel GtLabel9;
        /// <summary>
        /// An empty selection is turned into a single space wherever this value enters SQL, so a
        /// blank voltage grade always matches the same stored form.
        /// </summary>
        protected gtComboBox VoltageGradeComboBox;
        protected gtLabel GtLabel1;
        /// <summary>
        /// MainCoreMinBox and MainCoreMaxBox are the lower and upper main-core bounds (ZXJMXX and
        /// ZXJMSX). An upper bound of 0 is treated as having no upper limit in validation and in
        /// messages.
        /// </summary>
        protected gtNumTextBox MainCoreMinBox;
        protected gtLabel GtLabel10;
        protected gtNumTextBox MainCoreMaxBox;
        protected gtLabel GtLabel2;
        /// <summary>
        /// TotalCoreMinBox and TotalCoreMaxBox play the same role for the total-core bounds (ZXSXX
        /// and ZXSSX), with the same rule that 0 as the upper bound means open-ended.
        /// </summary>
        protected gtNumTextBox TotalCoreMinBox;
        protected gtLabel GtLabel3;
        protected gtNumTextBox TotalCoreMaxBox;
        /// <summary>
        /// The label/box pairs numbered 1 to 10 are looked up by name as "FactorLabel"+n and
        /// "FactorBox"+n in several methods. Renaming any of them makes those lookups return null
        /// and the casts fail.
        /// </summary>
        protected gtLabel FactorLabel1;
        protected gtNumTextBox FactorBox1;
        protected gtLabel FactorLabel2;
        protected gtNumTextBox FactorBox2;
        protected gtLabel FactorLabel3;
        protected gtNumTextBox FactorBox3;
        protected gtLabel FactorLabel4;
        protected gtNumTextBox FactorBox4;
        protected gtLabel FactorLabel5;
        protected gtNumTextBox FactorBox5;
        protected gtLabel FactorLabel6;
        protected gtNumTextBox FactorBox6;
        protected gtLabel FactorLabel7;
        protected gtNumTextBox FactorBox7;
        protected gtLabel FactorLabel8;
        protected gtNumTextBox FactorBox8;
        protected gtLabel FactorLabel9;
        protected gtNumTextBox FactorBox9;
        protected gtLabel FactorLabel10;
        protected gtNumTextBox FactorBox10;
        protected gtLabel GtLabel5;
        /// <summary>
        /// txtWHR and ModifiedTime are disabled in SetControlState. They are stamped with the
        /// session user and the current time on new, on copy and before save.
        /// </summary>
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime ModifiedTime;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds JGBID, copied from the page parameter on new and copy; every query and statement
        /// here filters on it.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Set from the FirstYZID page parameter. On postback loads it supplies the YZID value
        /// passed to the entity.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// The txtOLD_ and Old hidden fields carry the key as last loaded or saved across
        /// postbacks. LoadRecord uses them to reload the same set, and the Edit branch of
        /// DataLogicValid uses them to skip the set being edited. They are refreshed after
        /// base.LoadRecord and in Master_AfterSaveAction.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField OldMainCoreMax;
        protected HiddenField OldMainCoreMin;
        protected HiddenField txtOLD_ZXSSX;
        protected HiddenField txtOLD_ZXSXX;
        #endregion

        /// <summary>
        /// Handed to the base class as CurEntity. LoadRecord fills its Param with the key, and the
        /// before-delete and before-save overrides replace its DeleteSql and UpdateSql.
        /// </summary>
        private CableFactorValue entity = new CableFactorValue();

        #region "窗体事件"
        protected void Page_Load(object sender, EventArgs e)
        {
            // The base class reads the module id and name; the number is used as given.
            UMID = 100860058;
            this.UMName = "按型号电压主芯截面范围总芯数范围调表价";
            //調用單據基類的公用事件添加
            this.CurMaster = this.Master;
            // The base class works on the same object that the overrides below configure, so both
            // share one Param collection and one EntityTable.
            this.CurEntity = (EntityManager)this.entity;
            this.PageHeight = 450;
            this.PageWidth = 500;
            //设置条件因子的名称
            this.SetTJYZLable();
            if (!IsPostBack)
            {
                // Only the first request seeds txtYZID; on postbacks the hidden field keeps its
                // value.
                InitControls();
            }
            //調用單據頁面加載初始化方法
            this.InitPage();
        }
        #endregion

        #region "重载母类函数"
        /// <summary>
        /// Registers one numeric report field per factor defined in XLXSTZYZ before the base class
        /// adds its own fields.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            #region "界面查询条件属性"
            TDatabase XLDatabase = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder XLXSqlText = new SqlBuilder(XLDatabase);
            // Only factor rows with MXBH 'JZJ' and TJYS '5' are read. Ordering by XSXH and then
            // YZID fixes the order of the report fields.
            XLXSqlText.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='5' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet YZMCDS = XLDatabase.OpenDataSet(XLXSqlText);
            for (int i = 0; i < YZMCDS.Tables[0].Rows.Count; i++)
            {
                // The field name is "TZYZ_" plus the trimmed factor id. It has to match the column
                // alias built in ReportRecordSetAdd, or the report field gets no data.
                string YZID = "TZYZ_" + YZMCDS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string YZName = YZMCDS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                //界面查询条件属性
                this.AddUserReportField("XLXSJGBYZZ5", YZID, YZName, "N");
            }
            #endregion
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a pivot query over the current set's factor rows, turning each factor into a
        /// column, and registers it as the report's data source.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            #region "添加打印数据表数据源属性"
            TDatabase myDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mySqlText = new SqlBuilder(myDatabase);

            SqlBuilder XLXSqlText = new SqlBuilder(myDatabase);
            XLXSqlText.Clear();
            XLXSqlText.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            XLXSqlText.Add("  from XLXSTZYZ");
            XLXSqlText.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='5' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet YZDS = myDatabase.OpenDataSet(XLXSqlText);

            for (int i = 0; i < YZDS.Tables[0].Rows.Count; i++)
            {
                // Adds one column per factor definition. For ids A and B this appends
                // ",sum(decode(XLXSJGBYZZ5_YZID, 'A', XLXSJGBYZZ5_YZZ, 0)) as TZYZ_A" and the same
                // fragment for B, so each column sums only its own factor's value.
                mySqlText.Add(string.Format(",sum(decode(XLXSJGBYZZ5_YZID, '{0}', XLXSJGBYZZ5_YZZ, 0)) as TZYZ_{0}", YZDS.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The leading "select 1" lets every fragment start with a comma; with no factor
            // definitions the query selects just the constant. Quotes in text values are doubled,
            // while the four bounds are inserted as bare numbers.
            mySqlText.Text = "select 1" + mySqlText.Text +
                           " from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSJGBYZZ5_XLXHID = '" + ModelComboBox.SelectedValue.Trim().Replace("'", "''") + "'" +
                           " and XLXSJGBYZZ5_DYDJID = '" + (VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageGradeComboBox.SelectedValue.Trim().Replace("'", "''")) + "'"
                           + " and XLXSJGBYZZ5_ZXJMSX= " + MainCoreMaxBox.Value + " and XLXSJGBYZZ5_ZXJMXX= " + MainCoreMinBox.Value
                           + " and XLXSJGBYZZ5_ZXSSX= " + TotalCoreMaxBox.Value + " and XLXSJGBYZZ5_ZXSXX= " + TotalCoreMinBox.Value + "";
            //设置报表数据源
            this.AddUserReportSQL("XLXSJGBYZZ5", mySqlText);
            #endregion
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// After the base state is applied, the maintainer fields are locked and only factor boxes
        /// named in TJYZList are left editable.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.ModifiedTime.Enabled = false;
            // Other control states keep whatever base.SetControlState set on the factor boxes.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit || this.ControlState == TControlState.Copy)
            {
                ///默认将所有条件都置灰
                for (int i = 1; i <= 10; i++)
                {
                    gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("FactorBox" + i);
                    txtYZZ.Enabled = false;
                }
                //获取系统参数参与条件的因子表
                string YZList = PageParam.GetRTrimString("TJYZList");
                // Each comma-separated entry is expected to start with a "JZnn|" prefix followed
                // by a display name, as parsed here and in SetTJYZLable.
                string[] YZArr = YZList.Split(',');
                //相应的条件激活
                for (int j = 0; j < YZArr.Length; j++)
                {
                    for (int i = 1; i <= 10; i++)
                    {
                        // For i = 3 this gives "JZ03|" and for i = 10 "JZ10|". The trailing bar
                        // keeps, for example, a "JZ01" prefix from matching some longer id.
                        string YZID = "JZ" + (i.ToString().PadLeft(2, '0')) + "|";
                        gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("FactorBox" + i.ToString().Trim());
                        // A box is enabled when any entry starts with its prefix. Boxes with no
                        // matching entry stay disabled from the loop above.
                        if (YZArr[j].StartsWith(YZID))
                        {
                            txtYZZ.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自定义对主界面是否需要进行新纪录的加载
        /// </summary>
        /// <returns></returns>
        protected override void LoadRecord()
        {
            //重载主界面赋值事件
            {
                // On the first request the key comes from page parameters. On postbacks it comes
                // from the hidden fields, which Master_AfterSaveAction keeps in step with the last
                // saved key.
                if (!this.IsPostBack)
                {
                    this.entity.Param.Add("XLXSJGBYZZ5_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ5_JGBID"));
                    this.entity.Param.Add("XLXSJGBYZZ5_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ5_XLXHID"));
                    // A blank voltage grade is passed as a single space to match the form written
                    // by insert and update.
                    this.entity.Param.Add("XLXSJGBYZZ5_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ5_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ5_DYDJID"));
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXJMSX", PageParam.GetRTrimString("XLXSJGBYZZ5_ZXJMSX"));
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXJMXX", PageParam.GetRTrimString("XLXSJGBYZZ5_ZXJMXX"));
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXSSX", PageParam.GetRTrimString("XLXSJGBYZZ5_ZXSSX"));
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXSXX", PageParam.GetRTrimString("XLXSJGBYZZ5_ZXSXX"));
                    this.entity.Param.Add("XLXSJGBYZZ5_YZID", PageParam.GetRTrimString("XLXSJGBYZZ5_YZID"));
                }
                else
                {
                    this.entity.Param.Add("XLXSJGBYZZ5_JGBID", txtJGBID.Value.Trim());
                    this.entity.Param.Add("XLXSJGBYZZ5_XLXHID", txtOLD_XLXHID.Value.Trim());
                    this.entity.Param.Add("XLXSJGBYZZ5_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXJMSX", OldMainCoreMax.Value);
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXJMXX", OldMainCoreMin.Value);
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXSSX", txtOLD_ZXSSX.Value);
                    this.entity.Param.Add("XLXSJGBYZZ5_ZXSXX", txtOLD_ZXSXX.Value);
                    this.entity.Param.Add("XLXSJGBYZZ5_YZID", txtYZID.Value.Trim());
                }
                // The base load runs between filling Param and the lines below. Those lines read
                // the controls in whatever state the base load leaves them.
                base.LoadRecord();

                // Records the loaded key in the hidden fields. Later saves, deletes and the Edit
                // overlap check depend on these values.
                this.txtOLD_XLXHID.Value = ModelComboBox.SelectedValue.Trim();
                this.txtOLD_DYDJID.Value = VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageGradeComboBox.SelectedValue.Trim();
                OldMainCoreMax.Value = MainCoreMaxBox.Value.ToString().Trim();
                OldMainCoreMin.Value = MainCoreMinBox.Value.ToString().Trim();
                txtOLD_ZXSSX.Value = TotalCoreMaxBox.Value.ToString().Trim();
                txtOLD_ZXSXX.Value = TotalCoreMinBox.Value.ToString().Trim();

                ///与界面不同之处的代码实现----获取条件因子的值 
                TDatabase myDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder mySqlText = new SqlBuilder(myDatabase);
                mySqlText.Clear();
                // The table number 5 is formatted into each table and column name, while all key
                // values are bound as parameters.
                mySqlText.Add(string.Format(" select XLXSJGBYZZ{0}_YZID, XLXSJGBYZZ{0}_YZZ from XLXSJGBYZZ{0} ", 5));
                mySqlText.Add(string.Format(" where   XLXSJGBYZZ{0}_JGBID=:pJGBID and XLXSJGBYZZ{0}_XLXHID=:pXLXHID  ", 5));
                mySqlText.Add(string.Format("     and XLXSJGBYZZ{0}_DYDJID=:pDYDJID  ", 5));
                mySqlText.Add(string.Format("     and XLXSJGBYZZ{0}_ZXJMXX=:pZXJMXX and XLXSJGBYZZ{0}_ZXJMSX=:pZXJMSX ", 5));
                mySqlText.Add(string.Format("     and XLXSJGBYZZ{0}_ZXSXX=:pZXSXX and XLXSJGBYZZ{0}_ZXSSX=:pZXSSX ", 5));
                mySqlText.Add(string.Format("     order by XLXSJGBYZZ{0}_YZID", 5));
                mySqlText.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                mySqlText.ParamByName("pXLXHID").Value = ModelComboBox.SelectedValue.Trim();
                mySqlText.ParamByName("pDYDJID").Value = (VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageGradeComboBox.SelectedValue.Trim());
                mySqlText.ParamByName("pZXJMSX").Value = MainCoreMaxBox.Value;
                mySqlText.ParamByName("pZXJMXX").Value = MainCoreMinBox.Value;
                mySqlText.ParamByName("pZXSXX").Value = TotalCoreMinBox.Value;
                mySqlText.ParamByName("pZXSSX").Value = TotalCoreMaxBox.Value;
                DataSet YZZ = myDatabase.OpenDataSet(mySqlText);
                // Each returned row is one factor of the set; its value is parsed from text with
                // StrToFloat.
                for (int i = 0; i < YZZ.Tables[0].Rows.Count; i++)
                {
                    string YZID = YZZ.Tables[0].Rows[i][0].ToString().Trim();
                    double YZZValue = CMISproConvert.StrToFloat(YZZ.Tables[0].Rows[i][1].ToString().Trim());
                    //界面显示
                    if (PageParam.GetRTrimString("TJYZList").Contains(YZID + "|"))
                    {
                        for (int j = 1; j <= 10; j++)
                        {
                            string YZ = "JZ" + (j.ToString().PadLeft(2, '0'));
                            gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("FactorBox" + j.ToString().Trim());

                            if (YZID.Equals(YZ))
                                txtYZZ.Value = YZZValue;
                        }
                    }
                }
            }
        }

        protected override void OnNewRecorder()
        {
            // The base class sets up the blank record first; the lines below then preset the key
            // and maintainer fields on top of it.
            base.OnNewRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ5_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTime.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // When CLYLZDSQ is "Y", the model and voltage grade are preselected from the key page
            // parameters.
            if (PageParam.GetRTrimString("CLYLZDSQ") == "Y")
            {
                this.ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ5_XLXHID");
                this.VoltageGradeComboBox.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ5_DYDJID");
            }
            // A non-empty XLXHID parameter wins over the model chosen just above, because it is
            // applied later.
            if (!String.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                this.ModelComboBox.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }
        protected override void OnCopyRecorder()
        {
            // A copy resets only JGBID, the maintainer and the time; the other values stay as the
            // base copy left them.
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ5_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            ModifiedTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override bool DataLogicValid()
        {
            // Checks run in order and stop at the first failure: model, non-negative bounds, min
            // not above a non-zero max, and then overlap with stored sets.
            if (!base.DataLogicValid()) return false;
            if (this.ModelComboBox.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("型号不允许为空！");
                return false;
            }
            if (this.MainCoreMinBox.Value < 0)
            {
                this.ShowMessage("主芯截面下限--不允许为负数！");
                return false;
            }
            if (this.MainCoreMaxBox.Value < 0)
            {
                this.ShowMessage("主芯截面上限--不允许为负数！");
                return false;
            }
            // A max of 0 skips the order check. For example, min 10 with max 0 passes and is read
            // as 10 with no upper limit.
            if (this.MainCoreMaxBox.Value != 0)
            {
                if (this.MainCoreMinBox.Value > this.MainCoreMaxBox.Value)
                {
                    this.ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }

            if (this.TotalCoreMinBox.Value < 0)
            {
                this.ShowMessage("总芯数下限--不允许为负数！");
                return false;
            }
            if (this.TotalCoreMaxBox.Value < 0)
            {
                this.ShowMessage("总芯数上限--不允许为负数！");
                return false;
            }
            if (this.TotalCoreMaxBox.Value != 0)
            {
                if (this.TotalCoreMinBox.Value > this.TotalCoreMaxBox.Value)
                {
                    this.ShowMessage("总芯数下限不允许超过总芯数上限！");
                    return false;
                }
            }
            //查询该芯数截面系数中是否已有区分因子相同的记录
            TDatabase myDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mySqlText = new SqlBuilder(myDatabase);
            //获取系统参数参与条件的因子表
            string YZList = PageParam.GetRTrimString("TJYZList");
            // The overlap check runs once per TJYZList entry. The factor id bound as pYZID is the
            // text before the '|' in that entry.
            string[] YZArr = YZList.Split(',');
            for (int j = 0; j < YZArr.Length; j++)
            {
                #region 
                // Add and Copy compare against all rows. The other state, Edit, excludes the row
                // identified by the old key so the record does not clash with itself.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    mySqlText.Clear();
                    mySqlText.Add("select XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXSXX,XLXSJGBYZZ5_ZXSSX  ");
                    mySqlText.Add("from XLXSJGBYZZ5 ");
                    mySqlText.Add("where XLXSJGBYZZ5_JGBID=:pJGBID and XLXSJGBYZZ5_YZID=:pYZID ");
                    mySqlText.Add(" and XLXSJGBYZZ5_XLXHID=:pXLXHID and XLXSJGBYZZ5_DYDJID=:pDYDJID ");
                    // The main-core ranges clash when any clause holds. First, the stored lower
                    // bound lies inside the new range. Second, the stored non-zero upper bound
                    // lies inside the new range. Third, the stored range starts at or below the
                    // new one and reaches past it. For example, stored 16 to 35 against new 25 to
                    // 50 hits the second clause, because 35 lies between 25 and 50.
                    mySqlText.Add(" and ((XLXSJGBYZZ5_ZXJMXX>=:pZXJMXX ");
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("   and XLXSJGBYZZ5_ZXJMXX<=:pZXJMSX ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (");

                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("     XLXSJGBYZZ5_ZXJMSX>0 and XLXSJGBYZZ5_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ5_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With an open new range, any stored upper bound at or above the new
                        // minimum counts as a clash, and so does any stored open range.
                        mySqlText.Add("     (XLXSJGBYZZ5_ZXJMSX>0 and XLXSJGBYZZ5_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ5_ZXJMSX=0) ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (XLXSJGBYZZ5_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ5_ZXJMSX=0 or XLXSJGBYZZ5_ZXJMSX>=:pZXJMSX))");
                    mySqlText.Add("      ) ");
                    // The total-core bounds get the same three-clause test. A stored set conflicts
                    // only when both its main-core range and its total-core range overlap the new
                    // one.
                    mySqlText.Add(" and ((XLXSJGBYZZ5_ZXSXX>=:pZXSXX ");
                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("   and XLXSJGBYZZ5_ZXSXX<=:pZXSSX ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (");

                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("     XLXSJGBYZZ5_ZXSSX>0 and XLXSJGBYZZ5_ZXSSX>=:pZXSXX and XLXSJGBYZZ5_ZXSSX<=:pZXSSX ");
                    }
                    else
                    {
                        mySqlText.Add("     (XLXSJGBYZZ5_ZXSSX>0 and XLXSJGBYZZ5_ZXSSX>=:pZXSXX) or (XLXSJGBYZZ5_ZXSSX=0) ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (XLXSJGBYZZ5_ZXSXX<=:pZXSXX and (XLXSJGBYZZ5_ZXSSX=0 or XLXSJGBYZZ5_ZXSSX>=:pZXSSX))");
                    mySqlText.Add("      ) ");
                    mySqlText.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    mySqlText.ParamByName("pYZID").Value = YZArr[j].Split('|')[0];
                    mySqlText.ParamByName("pXLXHID").Value = this.ModelComboBox.SelectedValue.Trim();
                    mySqlText.ParamByName("pDYDJID").Value = this.VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageGradeComboBox.SelectedValue.Trim();
                    mySqlText.ParamByName("pZXJMXX").Value = this.MainCoreMinBox.Value;
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.ParamByName("pZXJMSX").Value = this.MainCoreMaxBox.Value;
                    }
                    mySqlText.ParamByName("pZXSXX").Value = this.TotalCoreMinBox.Value;
                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.ParamByName("pZXSSX").Value = this.TotalCoreMaxBox.Value;
                    }
                    DataSet mySWZDS = myDatabase.OpenDataSet(mySqlText);
                    // Only the first conflicting row is reported, and validation stops at the
                    // first factor that has a conflict.
                    if (mySWZDS.Tables[0].Rows.Count > 0)
                    {
                        string jmqj = "";
                        string zxsqj = "";
                        string xlxh = "（型号：" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_XLXHID"].ToString().Trim() + "，电压等级：" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_DYDJID"].ToString().Trim() + "）";
                        // A stored upper bound of 0 is shown as "～--" to mark an open-ended range.
                        if (CMISproConvert.StrToFloat(mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMSX"].ToString()) != 0)
                            jmqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim() + "～" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim();
                        else
                            jmqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim() + "～--";

                        if (CMISproConvert.StrToFloat(mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSSX"].ToString()) != 0)
                            zxsqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim() + "～" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSSX"].ToString().Trim();
                        else
                            zxsqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim() + "～--";
                        // The placeholders are the main-core range {0}, the full TJYZList entry
                        // including its name {1}, the model/voltage text {2} and the total-core
                        // range {3}.
                        this.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】总芯数区间【{3}】{2}的记录有交集，不允许保存！", jmqj, YZArr[j], xlxh, zxsqj));
                        return false;
                    }
                }
                else
                {
                    // Edit compares against stored rows whose key differs from the old key in at
                    // least one of the six key columns. For example, widening a set from 16–35 to
                    // 16–50 skips its own 16–35 row.
                    mySqlText.Clear();
                    mySqlText.Add("select XLXSJGBYZZ5_XLXHID,XLXSJGBYZZ5_DYDJID,XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXJMSX,XLXSJGBYZZ5_ZXSXX,XLXSJGBYZZ5_ZXSSX  ");
                    mySqlText.Add("from XLXSJGBYZZ5 ");
                    mySqlText.Add("where XLXSJGBYZZ5_JGBID=:pJGBID and XLXSJGBYZZ5_YZID=:pYZID ");
                    mySqlText.Add(" and (XLXSJGBYZZ5_ZXJMXX<>:pOLDZXJMXX or XLXSJGBYZZ5_ZXJMSX<>:pOLDZXJMSX ");
                    mySqlText.Add(" or XLXSJGBYZZ5_XLXHID<>:pOLDXLXHID or XLXSJGBYZZ5_DYDJID<>:pOLDDYDJID ");
                    mySqlText.Add(" or XLXSJGBYZZ5_ZXSXX<>:pOLDZXSXX or XLXSJGBYZZ5_ZXSSX<>:pOLDZXSSX )");
                    mySqlText.Add(" and ((XLXSJGBYZZ5_ZXJMXX>=:pZXJMXX ");
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("   and XLXSJGBYZZ5_ZXJMXX<=:pZXJMSX ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (");

                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("     XLXSJGBYZZ5_ZXJMSX>0 and XLXSJGBYZZ5_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ5_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        mySqlText.Add("     (XLXSJGBYZZ5_ZXJMSX>0 and XLXSJGBYZZ5_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ5_ZXJMSX=0) ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (XLXSJGBYZZ5_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ5_ZXJMSX=0 or XLXSJGBYZZ5_ZXJMSX>=:pZXJMSX))");
                    mySqlText.Add("      ) ");
                    mySqlText.Add(" and ((XLXSJGBYZZ5_ZXSXX>=:pZXSXX ");
                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("   and XLXSJGBYZZ5_ZXSXX<=:pZXSSX ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (");

                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.Add("     XLXSJGBYZZ5_ZXSSX>0 and XLXSJGBYZZ5_ZXSSX>=:pZXSXX and XLXSJGBYZZ5_ZXSSX<=:pZXSSX ");
                    }
                    else
                    {
                        mySqlText.Add("     (XLXSJGBYZZ5_ZXSSX>0 and XLXSJGBYZZ5_ZXSSX>=:pZXSXX) or (XLXSJGBYZZ5_ZXSSX=0) ");
                    }
                    mySqlText.Add("        ) ");
                    mySqlText.Add("     or (XLXSJGBYZZ5_ZXSXX<=:pZXSXX and (XLXSJGBYZZ5_ZXSSX=0 or XLXSJGBYZZ5_ZXSSX>=:pZXSSX))");
                    mySqlText.Add("      ) ");
                    // The model and voltage filter goes at the end here; in the Add branch it
                    // comes before the range test, with the same result.
                    mySqlText.Add("      and ( XLXSJGBYZZ5_XLXHID=:pXLXHID and XLXSJGBYZZ5_DYDJID=:pDYDJID)");
                    mySqlText.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    mySqlText.ParamByName("pYZID").Value = YZArr[j].Split('|')[0];
                    mySqlText.ParamByName("pOLDXLXHID").Value = this.txtOLD_XLXHID.Value.Trim();
                    mySqlText.ParamByName("pOLDDYDJID").Value = this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim();
                    mySqlText.ParamByName("pOLDZXJMXX").Value = this.OldMainCoreMin.Value;
                    mySqlText.ParamByName("pOLDZXJMSX").Value = this.OldMainCoreMax.Value;
                    mySqlText.ParamByName("pOLDZXSXX").Value = this.txtOLD_ZXSXX.Value;
                    mySqlText.ParamByName("pOLDZXSSX").Value = this.txtOLD_ZXSSX.Value;
                    mySqlText.ParamByName("pZXJMXX").Value = this.MainCoreMinBox.Value;
                    mySqlText.ParamByName("pZXSXX").Value = this.TotalCoreMinBox.Value;
                    mySqlText.ParamByName("pXLXHID").Value = this.ModelComboBox.SelectedValue.Trim();
                    mySqlText.ParamByName("pDYDJID").Value = this.VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageGradeComboBox.SelectedValue.Trim();
                    if (this.MainCoreMaxBox.Value != 0)
                    {
                        mySqlText.ParamByName("pZXJMSX").Value = this.MainCoreMaxBox.Value;
                    }
                    if (this.TotalCoreMaxBox.Value != 0)
                    {
                        mySqlText.ParamByName("pZXSSX").Value = this.TotalCoreMaxBox.Value;
                    }
                    DataSet mySWZDS = myDatabase.OpenDataSet(mySqlText);
                    if (mySWZDS.Tables[0].Rows.Count > 0)
                    {
                        string jmqj = "";
                        string zxsqj = "";
                        string xlxh = "（型号：" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_XLXHID"].ToString().Trim() + "，电压等级：" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_DYDJID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMSX"].ToString()) != 0)
                            jmqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim() + "～" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMSX"].ToString().Trim();
                        else
                            jmqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXJMXX"].ToString().Trim() + "～--";

                        if (CMISproConvert.StrToFloat(mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSSX"].ToString()) != 0)
                            zxsqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim() + "～" + mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSSX"].ToString().Trim();
                        else
                            zxsqj = mySWZDS.Tables[0].Rows[0]["XLXSJGBYZZ5_ZXSXX"].ToString().Trim() + "～--";
                        this.ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】总芯数区间【{3}】{2}的记录有交集，不允许保存！", jmqj, YZArr[j], xlxh, zxsqj));
                        return false;
                    }
                }
                #endregion
            }
            // Reached only when every factor in TJYZList passed the overlap check.
            return true;
        }
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string YZList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // One statement deletes every factor row of the set whose id satisfies the GetYZIDList
            // condition. isnull maps a null voltage parameter to the single space used for a blank
            // grade.
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID "
                + " and XLXSJGBYZZ5_XLXHID=:XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=isnull(:XLXSJGBYZZ5_DYDJID,' ') "
                + " and XLXSJGBYZZ5_ZXJMSX=:XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:XLXSJGBYZZ5_ZXJMXX "
                + " and XLXSJGBYZZ5_ZXSSX=:XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:XLXSJGBYZZ5_ZXSXX and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", YZList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Nothing is changed when the base checks fail.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            string YZList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The set list writes the current key and values, with 0 for null bounds or a null
            // factor value. The where clause matches on the OLD_ parameters, so a changed key
            // rewrites the key columns of the matched rows.
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZ5 " 
                                        + " set XLXSJGBYZZ5_JGBID = :XLXSJGBYZZ5_JGBID, " 
                                        + " XLXSJGBYZZ5_XLXHID=:XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID=:XLXSJGBYZZ5_DYDJID,  "
                                        + " XLXSJGBYZZ5_ZXJMSX=isnull(:XLXSJGBYZZ5_ZXJMSX,0), XLXSJGBYZZ5_ZXJMXX=isnull(:XLXSJGBYZZ5_ZXJMXX,0), "
                                        + "XLXSJGBYZZ5_ZXSSX=isnull(:XLXSJGBYZZ5_ZXSSX,0), XLXSJGBYZZ5_ZXSXX=isnull(:XLXSJGBYZZ5_ZXSXX,0),XLXSJGBYZZ5_YZZ=isnull(:XLXSJGBYZZ5_YZZ,0), "
                                        + " XLXSJGBYZZ5_WHR=:XLXSJGBYZZ5_WHR, "
                                        + "XLXSJGBYZZ5_WHRID=:XLXSJGBYZZ5_WHRID, "
                                        + "XLXSJGBYZZ5_WHSJ=:XLXSJGBYZZ5_WHSJ "
                                        + " where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID " 
                                        + " and XLXSJGBYZZ5_XLXHID =:OLD_XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=:OLD_XLXSJGBYZZ5_DYDJID " 
                                        + " and XLXSJGBYZZ5_ZXJMSX=:OLD_XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:OLD_XLXSJGBYZZ5_ZXJMXX " 
                                        + " and XLXSJGBYZZ5_ZXSSX=:OLD_XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:OLD_XLXSJGBYZZ5_ZXSXX and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ5_YZID", YZList);

            // The maintainer stamp shown on the page is refreshed after the update SQL has been
            // prepared.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.ModifiedTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Moves the old-key hidden fields to the key just saved. Without this, the next save,
            // delete or Edit check would still target the previous key.
            this.txtOLD_XLXHID.Value = this.ModelComboBox.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageGradeComboBox.SelectedValue.Trim();
            OldMainCoreMax.Value = MainCoreMaxBox.Value.ToString().Trim();
            OldMainCoreMin.Value = MainCoreMinBox.Value.ToString().Trim();
            txtOLD_ZXSSX.Value = TotalCoreMaxBox.Value.ToString().Trim();
            txtOLD_ZXSXX.Value = TotalCoreMinBox.Value.ToString().Trim();

            // Resets txtYZID to FirstYZID, as on the first request.
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string jgbid = this.txtJGBID.Value.Trim();
            string XLXHID = this.ModelComboBox.SelectedValue.Trim();
            // Blank voltage becomes a single space, the same form used by LoadRecord and the
            // checks.
            string DYDJID = this.VoltageGradeComboBox.SelectedValue.Trim().Equals("") ? " " : this.VoltageGradeComboBox.SelectedValue.Trim();

            ///保存条件因子需要新开数据引擎
            TDatabase myDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mySqlText = new SqlBuilder(myDatabase);
            mySqlText.Clear();

            string YZList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            //删除原有条件因子的记录
            myDatabase.ExecSQL(string.Format("delete from XLXSJGBYZZ{0} where XLXSJGBYZZ{0}_JGBID='{1}' and XLXSJGBYZZ{0}_XLXHID='{2}' and XLXSJGBYZZ{0}_DYDJID='{3}'  and XLXSJGBYZZ{0}_ZXJMSX={4} and XLXSJGBYZZ{0}_ZXJMXX={5} and XLXSJGBYZZ{0}_ZXSSX={6} and XLXSJGBYZZ{0}_ZXSXX={7} and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ{0}_YZID", YZList), 5,
                           jgbid.Replace("'", "''"), XLXHID.Replace("'", "''"), DYDJID.Replace("'", "''"), MainCoreMaxBox.Value, MainCoreMinBox.Value, TotalCoreMaxBox.Value, TotalCoreMinBox.Value));
            //保存条件因子指
            string[] YZArr = PageParam.GetRTrimString("TJYZList").Split(',');
            // Taken once, so every row inserted in this save gets the same maintenance time.
            DateTime now = DateTime.Now;
            // Each TJYZList entry matches at most one box prefix, so it inserts at most one row.
            // Entries that do not start with JZ01| to JZ10| insert nothing.
            for (int j = 0; j < YZArr.Length; j++)
            {
                mySqlText.Clear();
                mySqlText.Add(string.Format("insert into XLXSJGBYZZ{0}(XLXSJGBYZZ{0}_JGBID, XLXSJGBYZZ{0}_XLXHID, XLXSJGBYZZ{0}_DYDJID,XLXSJGBYZZ{0}_ZXJMSX,XLXSJGBYZZ{0}_ZXJMXX,XLXSJGBYZZ{0}_ZXSSX,XLXSJGBYZZ{0}_ZXSXX, ", 5));
                mySqlText.Add(string.Format("                         XLXSJGBYZZ{0}_YZID, XLXSJGBYZZ{0}_YZZ, XLXSJGBYZZ{0}_WHR, XLXSJGBYZZ{0}_WHRID, XLXSJGBYZZ{0}_WHSJ)", 5));
                mySqlText.Add(string.Format(" values(:pJGBID,:pXLXHID, :pDYDJID,:pZXJMSX,:pZXJMXX,:pZXSSX,:pZXSXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)", new object[0]));
                mySqlText.ParamByName("pJGBID").Value = jgbid;
                mySqlText.ParamByName("pXLXHID").Value = XLXHID;
                mySqlText.ParamByName("pDYDJID").Value = DYDJID;
                mySqlText.ParamByName("pZXJMSX").Value = MainCoreMaxBox.Value.ToString().Trim();
                mySqlText.ParamByName("pZXJMXX").Value = MainCoreMinBox.Value.ToString().Trim();
                mySqlText.ParamByName("pZXSSX").Value = TotalCoreMaxBox.Value.ToString().Trim();
                mySqlText.ParamByName("pZXSXX").Value = TotalCoreMinBox.Value.ToString().Trim();
                mySqlText.ParamByName("pWHR").Value = tSession.UserName;
                mySqlText.ParamByName("pWHRID").Value = tSession.UserId;
                mySqlText.ParamByName("pWHSJ").Value = now;
                //给出所有条件因子的界面控件
                for (int i = 1; i <= 10; i++)
                {
                    string YZID = "JZ" + (i.ToString().PadLeft(2, '0')) + "|";
                    gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("FactorBox" + i.ToString().Trim());
                    //只针对参与条件的因子处理
                    if (YZArr[j].StartsWith(YZID))
                    {
                        // The stored id drops the bar; for example, "JZ03|" is stored as "JZ03",
                        // the form LoadRecord compares against.
                        mySqlText.ParamByName("pYZID").Value = YZID.TrimEnd('|');
                        mySqlText.ParamByName("pYZZ").Value = txtYZZ.Value;
                        myDatabase.ExecSQL(mySqlText);
                    }
                }
            }
            // The base after-save runs only after the factor rows are rewritten.
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        ///自定义设置combox的下拉项
        /// </summary>
        protected override void SetComboxItems()
        {
            // Lists models with XLXHID as both id and display text, leaving out rows whose TYBZ is
            // 'Y'; a null TYBZ is treated as 'N'.
            TComboBox.SetComboBox("DBERP", this.ModelComboBox, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            // Lists voltage grades the same way, ordered by XH rather than by id.
            TComboBox.SetComboBox("DBERP", this.VoltageGradeComboBox, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            base.SetComboxItems();
        }
        #endregion
        #region "界面和权限初始化处理"
        /// <summary>
        /// 窗体控件字段初始化
        /// </summary>
        private void InitControls()
        {

            //页面隐藏值初始化
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Labels each factor from TJYZList. For example, the entry "JZ03|Abc" sets FactorLabel3 to
        /// "Abc：". Labels with no matching entry keep their markup text.
        /// </summary>
        private void SetTJYZLable()
        {
            string YZList = PageParam.GetRTrimString("TJYZList");
            string[] YZArr = YZList.Split(',');
            for (int j = 0; j < YZArr.Length; j++)
            {
                for (int i = 1; i <= 10; i++)
                {
                    string YZID = "JZ" + (i.ToString().PadLeft(2, '0')) + "|";
                    gtNumTextBox txtYZZ = (gtNumTextBox)Master.ContentFormControl.FindControl("FactorBox" + i.ToString().Trim());
                    gtLabel lblTJYZ = (gtLabel)Master.ContentFormControl.FindControl("FactorLabel" + i.ToString().Trim());

                    if (YZArr[j].StartsWith(YZID))
                    {
                        string yzmc = YZArr[j].Replace(YZID, "") + "：";
                        lblTJYZ.Text = yzmc;
                    }
                }
            }
        }
        #endregion
        #region "自定义属性"
        /// <summary>
        /// 单据MasterPage属性
        /// </summary>
        public MasterSingleCard Master
        {
            // FindControl on this master's ContentFormControl is how the numbered factor controls
            // are located throughout the page.
            get { return (MasterSingleCard)base.Master; }
        }
        #endregion
    }
}
