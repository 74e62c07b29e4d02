/*
 * Runs an edit card for one set of adjustable price-factor values in table XLXSBJDYZZ5, keyed by
 * organisation, sales region, model, standard, voltage grade and a main-core cross-section range
 * from lower bound ZXJMXX to upper bound ZXJMSX, where an upper bound of 0 means the range has no
 * upper end. The page parameter TJYZList lists the factors as comma-separated entries beginning
 * "BJnn|", and each entry maps to one of twenty numeric slots, txtTJYZ1 to txtTJYZ20. The hidden
 * txtOLD_ fields carry the key the record was last loaded or saved under across postbacks, so
 * edits can still find the old rows. Loading reads the values for that key, validation rejects
 * ranges that overlap existing rows, and saving runs the base update and then deletes and
 * re-inserts one row per listed factor.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

#endregion

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Card page whose record spans several database rows, one per factor, all sharing the same key
    /// columns.
    /// </summary>
    public class TZYZBJ5Info : SingleCardBase
    {
        #region  Web 窗体设计器生成的代码

        protected gtLabel GtLabel3;
        protected gtComboBox cbxXSQYID;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxXLBZID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        protected gtNumTextBox txtZXJMSX;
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
        /// Holds the maintainer's user id, filled from the session when a record is created, copied
        /// or saved.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Organisation id for the record; it is taken from the page parameters rather than from a
        /// visible control.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id used as part of the load key on postbacks; it is seeded from the FirstYZID
        /// page parameter.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The txtOLD_ fields hold the key as last loaded or saved, not as currently edited.
        /// LoadRecord, the edit-mode overlap check and the update's where clause read them, and
        /// LoadRecord and Master_AfterSaveAction refresh them.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_XSQYID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLBZID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;

        /// <summary>
        /// Typed view of the page's master, used to find the twenty factor controls by name.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard) Page.Master; }
        }

        #endregion

        #region 加载事件，生成报表字段定义及初始化界面   

        /// <summary>
        /// Sets up the page identity, size and factor slots on every request, and runs the one-time
        /// control setup only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860029;
            UMName = "按销售区域型号标准电压主芯截面范围调报价";

            // The master and entity are handed to the base class before base.InitPage runs at the
            // end of this method.
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            // Runs on postbacks too, not only on the first request, so the slot labels and decimal
            // places always follow the current TJYZList.
            SetTJYZLable();

            if (!IsPostBack)
            {
                // Runs only on the first request; on postbacks txtYZID keeps the value it already
                // holds.
                InitControls();
            }
            // Base initialisation runs last, after the master, entity and factor slots are set up.
            base.InitPage();
        }

        #endregion

        #region 生成报表数据集

        /// <summary>
        /// Defines one numeric report column per factor whose MXBH is 'BJD' and TJYS is '5', in
        /// display order. Each field is named "TZYZ_" plus the factor id, for example BJ03 becomes
        /// TZYZ_BJ03. These names must match the aliases built in ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(db);
            tSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='5' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet ds = db.OpenDataSet(tSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string field = "TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string haderN = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZ5", field, haderN, "N");
            }
            base.ReportDataSetAdd();
        }

        #endregion

        #region 生成报表数据记录

        /// <summary>
        /// Builds a pivot query that returns one report row for the current key, with one summed
        /// column per factor.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder userSQL = new SqlBuilder(db);
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='5' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            // Reads the same factor list and order as ReportDataSetAdd, so the column aliases here
            // match the field names defined there.
            DataSet dsYZ = db.OpenDataSet(sql);

            for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
            {
                // decode yields the row's YZZ only when its YZID equals this factor and 0
                // otherwise, so summing over the key's rows places each factor's value in its own
                // column TZYZ_{id}.
                userSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ5_YZID, '{0}', XLXSBJDYZZ5_YZZ, 0)) as TZYZ_{0}",
                    dsYZ.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // The fragments are captured as text before the builder is cleared and reused for the
            // full statement.
            string fields = userSQL.Text;
            userSQL.Clear();
            // The leading "select 1" keeps the column list valid because every fragment starts
            // with a comma, and this also holds when the factor list is empty.
            userSQL.Add("select 1" + fields
                    + " from XLXSBJDYZZ5 where XLXSBJDYZZ5_JGBID=:pJGBID"
                    + " and XLXSBJDYZZ5_XSQYID=:pXSQYID"
                    + " and XLXSBJDYZZ5_XLXHID=:pXLXHID"
                    + " and XLXSBJDYZZ5_XLBZID=:pXLBZID"
                    + " and XLXSBJDYZZ5_DYDJID=:pDYDJID"
                    + " and XLXSBJDYZZ5_ZXJMSX=:pZXJMSX"
                    + " and XLXSBJDYZZ5_ZXJMXX=:pZXJMXX");
            // Binds the key from the current controls, not from the txtOLD_ fields, so the report
            // follows what is on screen.
            userSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            userSQL.ParamByName("pXSQYID").Value = cbxXSQYID.SelectedValue.Trim();
            userSQL.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            userSQL.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim();
            userSQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            userSQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            userSQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;

            AddUserReportSQL("XLXSBJDYZZ5", userSQL);
            base.ReportRecordSetAdd();
        }

        #endregion

        #region 窗口控件状态 状态：是否可调，是否可见

        /// <summary>
        /// Applies the base control state first and then overrides it: the maintainer fields are
        /// always read-only, and in Add, Copy or Edit only the listed factors' slots can be edited.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;

            if (ControlState == TControlState.Add
                || ControlState == TControlState.Copy
                || ControlState == TControlState.Edit)
            {
                // Every slot is disabled first, so any slot not named in TJYZList stays read-only.
                // This expects the controls txtTJYZ1 to txtTJYZ20 to exist in the form.
                for (int i = 1; i <= 20; i++)
                {
                    var txtTJYZ = (gtNumTextBox) Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txtTJYZ.Enabled = false;
                }

                string TJYZList = PageParam.GetRTrimString("TJYZList");
                string[] strYZList = TJYZList.Split(',');
                for (int j = 0; j < strYZList.Length; j++)
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        // Slot numbers are zero-padded and followed by '|', so entry
                        // "BJ03|Name(%)" matches only slot 3 and enables txtTJYZ3, and slot 1
                        // cannot match "BJ10|...".
                        string strTJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                        var txtTJYZ = (gtNumTextBox) Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                        if (strYZList[j].StartsWith(strTJYZID))
                        {
                            //为可调控的因子
                            txtTJYZ.Enabled = true;
                        }
                    }
                }

            }
        }

        #endregion

        #region 按查询条件请求当前行

        /// <summary>
        /// Sets the entity key, lets the base class load the record, records the loaded key in the
        /// txtOLD_ fields, and then fills the factor slots from the rows stored for that key.
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameters. On postbacks it comes
            // from the txtOLD_ fields, because the user may already have changed the combos.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ5_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ5_JGBID"));
                // An empty region or standard is replaced by a single space, matching the ' ' that
                // the update and delete statements store through isnull(...,' ').
                entity.Param.Add("XLXSBJDYZZ5_XSQYID",
                    PageParam.GetRTrimString("XLXSBJDYZZ5_XSQYID").Equals("")
                        ? " "
                        : PageParam.GetRTrimString("XLXSBJDYZZ5_XSQYID"));
                entity.Param.Add("XLXSBJDYZZ5_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZ5_XLXHID"));
                entity.Param.Add("XLXSBJDYZZ5_XLBZID",
                    PageParam.GetRTrimString("XLXSBJDYZZ5_XLBZID").Equals("")
                        ? " "
                        : PageParam.GetRTrimString("XLXSBJDYZZ5_XLBZID"));
                entity.Param.Add("XLXSBJDYZZ5_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZ5_DYDJID"));
                entity.Param.Add("XLXSBJDYZZ5_ZXJMSX", PageParam.GetRTrimString("XLXSBJDYZZ5_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZ5_ZXJMXX", PageParam.GetRTrimString("XLXSBJDYZZ5_ZXJMXX"));
                entity.Param.Add("XLXSBJDYZZ5_YZID", PageParam.GetRTrimString("XLXSBJDYZZ5_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ5_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ5_XSQYID", txtOLD_XSQYID.Value.Trim().Equals("") ? " " : txtOLD_XSQYID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ5_XLXHID", txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ5_XLBZID", txtOLD_XLBZID.Value.Trim().Equals("") ? " " : txtOLD_XLBZID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ5_DYDJID", txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ5_ZXJMSX", txtOLD_ZXJMSX.Value);
                entity.Param.Add("XLXSBJDYZZ5_ZXJMXX", txtOLD_ZXJMXX.Value);
                entity.Param.Add("XLXSBJDYZZ5_YZID", txtYZID.Value.Trim());
            }
            base.LoadRecord();

            // Copies the loaded key back into the txtOLD_ fields, with the same single-space rule
            // for empty values, so the next postback reloads this record and the update finds its
            // rows.
            txtOLD_XSQYID.Value = cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : cbxXSQYID.SelectedValue.Trim();
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();


            // Reads each factor's stored value for the key now shown in the controls, ordered by
            // factor id.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 5));
            sql.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XSQYID=:pXSQYID  ", 5));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and XLXSBJDYZZ{0}_XLBZID=:pXLBZID  ", 5));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", 5));
            sql.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_XLXHID=:pXLXHID " +
                                  " order by XLXSBJDYZZ{0}_YZID", 5));
            sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sql.ParamByName("pXSQYID").Value = cbxXSQYID.SelectedValue.Trim().Equals("")
                ? " "
                : cbxXSQYID.SelectedValue.Trim();
            sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            sql.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("")
                ? " "
                : cbxXLBZID.SelectedValue.Trim();
            sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
            sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;

            DataSet ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string yz = ds.Tables[0].Rows[i][0].ToString().Trim();
                // The value is converted with CMISproConvert.StrToFloat before it is placed in a
                // slot.
                double yzz = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());

                // Only factors listed in TJYZList are shown. The trailing '|' makes "BJ01" match
                // the entry "BJ01|..." but not "BJ010|...".
                if (PageParam.GetRTrimString("TJYZList").Contains(yz + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // Maps the factor id to its slot number. For example, a row with YZID
                        // "BJ07" and YZZ "1.5" sets txtTJYZ7 to 1.5.
                        string strTJYZID = "BJ" + j.ToString().PadLeft(2, '0');
                        var txtTJYZ = (gtNumTextBox) Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yz.Equals(strTJYZID))
                            txtTJYZ.Value = yzz;
                    }
                }
            }
        }

        #endregion

        #region 框架窗口新增/保存

        /// <summary>
        /// Base initialisation runs first, then the organisation and maintainer are stamped, and
        /// the combos may be prefilled from the page parameters.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            //每次新增记录的时候加载查询条件的机构
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ5_JGBID");

            // The maintainer name, id and time come from the session and the current clock, not
            // from user input.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            // When CLYLZDSQ is "Y", the model, standard and voltage grade are prefilled from the
            // query parameters.
            if (PageParam.GetRTrimString("CLYLZDSQ") == "Y")
            {
                //从条件窗体调取时自动填充型号标准电压等级
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZ5_XLXHID");
                cbxXLBZID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZ5_XLBZID");
                cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSBJDYZZ5_DYDJID");
            }

            // This check runs after the CLYLZDSQ block, so a non-empty XLXHID parameter overrides
            // the model selected there.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                //不需要调取因子的界面调用
                cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }

        /// <summary>
        /// Copying keeps the copied field values but takes the organisation from the page
        /// parameters again and restamps the maintainer and time.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ5_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        #endregion

        #region 检查录入是否正确,不符合录入规定时，返回false

        /// <summary>
        /// Checks the cross-section bounds first and then, for each factor in TJYZList, makes sure
        /// no other row with the same organisation, factor, region, model, standard and voltage
        /// grade has an overlapping range. It stops at the first failure with a message.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            // Negative bounds are rejected. Zero is allowed for both bounds.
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

            // An upper bound of 0 means the range is open, so the lower-above-upper check is
            // skipped. For example, 10 to 0 passes and 10 to 6 fails.
            if (!(txtZXJMSX.Value == 0))
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value)
                {
                    ShowMessage("主芯截面下限不允许超过主芯截面上限！");
                    return false;
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] strYZList = TJYZList.Split(',');
            for (int j = 0; j < strYZList.Length; j++)
            {
                // In Add or Copy mode every matching row is a conflict. In the other modes the
                // record's own rows, found by the txtOLD_ key, are excluded.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {
                    //因子调整价格本次调整的记录的性质范围不允许有交集
                    sql.Clear();
                    sql.Add(
                        "select  rtrim(XLXSBJDYZZ5_XSQYID)|| '|' || XSQY_XSQYMC as XLXSBJDYZZ5_XSQYID,XLXSBJDYZZ5_XLXHID,rtrim(XLXSBJDYZZ5_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLXSBJDYZZ5_XLBZID, XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMXX,XLXSBJDYZZ5_ZXJMSX ");
                    sql.Add("from XLXSBJDYZZ5 ");
                    sql.Add(" left join XSQY on XSQY_XSQYID=XLXSBJDYZZ5_XSQYID ");
                    sql.Add(" left join XLBZ on XLBZ_XLBZID=XLXSBJDYZZ5_XLBZID ");
                    sql.Add("where XLXSBJDYZZ5_JGBID=:pJGBID and XLXSBJDYZZ5_YZID=:pYZID ");
                    // The range is a conflict when one of three conditions holds. For example,
                    // with a new range of 16 to 35: an existing 25 to 50 conflicts because 25 lies
                    // between 16 and 35, an existing 10 to 20 conflicts because 20 lies in the
                    // range, and an existing 10 to 0 conflicts because it starts below 16 and has
                    // no upper end.
                    sql.Add(" and XLXSBJDYZZ5_XSQYID=:pXSQYID and XLXSBJDYZZ5_XLXHID=:pXLXHID " +
                            " and XLXSBJDYZZ5_XLBZID=:pXLBZID and XLXSBJDYZZ5_DYDJID=:pDYDJID " +
                            " and ((XLXSBJDYZZ5_ZXJMXX>=:pZXJMXX ");
                    // The upper-bound comparisons are added only when the new upper bound is
                    // non-zero.
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.Add("   and XLXSBJDYZZ5_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.Add(
                            "     XLXSBJDYZZ5_ZXJMSX>0 and XLXSBJDYZZ5_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ5_ZXJMSX<=:pZXJMSX ");                        
                    }
                    else
                    {
                        sql.Add("     (XLXSBJDYZZ5_ZXJMSX>0 and XLXSBJDYZZ5_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ5_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZ5_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ5_ZXJMSX=0 or XLXSBJDYZZ5_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The factor id is the part of the entry before '|', so "BJ03|Name(%)" becomes
                    // "BJ03".
                    sql.ParamByName("pYZID").Value = strYZList[j].Split('|')[0];
                    sql.ParamByName("pXSQYID").Value = cbxXSQYID.SelectedValue.Trim().Equals("")
                        ? " "
                        : cbxXSQYID.SelectedValue.Trim();
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("")
                        ? " "
                        : cbxXLBZID.SelectedValue.Trim();
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                    sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet ds = db.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strOldKey;
                        // The message reports the first conflicting row. Its region and standard
                        // show as "id|name" through the left joins, and an open upper bound shows
                        // as "～--".
                        string strNewKey = "（销售区域：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XSQYID"].ToString().Trim()
                                           + "，型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XLXHID"].ToString().Trim()
                                           + "，标准：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XLBZID"].ToString().Trim()
                                           + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_DYDJID"].ToString().Trim()
                                           + "）";
                        if (!(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMSX"].ToString()) == 0))
                            strOldKey = ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim() + "～" +
                                        ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim();
                        else
                            strOldKey = ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim() + "～--";

                        // The factor name is shown without its "(X)" suffix.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！",
                            strOldKey, strYZList[j].Replace("(X)", ""), strNewKey));
                        return false;
                    }
                }
                else
                {
                    //因子调整价格本次调整的记录的性质范围不允许有交集
                    sql.Clear();
                    sql.Add(
                        "select rtrim(XLXSBJDYZZ5_XSQYID)|| '|' || XSQY_XSQYMC as XLXSBJDYZZ5_XSQYID,XLXSBJDYZZ5_XLXHID,rtrim(XLXSBJDYZZ5_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLXSBJDYZZ5_XLBZID, XLXSBJDYZZ5_DYDJID,XLXSBJDYZZ5_ZXJMXX,XLXSBJDYZZ5_ZXJMSX ");
                    sql.Add("from XLXSBJDYZZ5 ");
                    sql.Add(" left join XSQY on XSQY_XSQYID=XLXSBJDYZZ5_XSQYID ");
                    sql.Add(" left join XLBZ on XLBZ_XLBZID=XLXSBJDYZZ5_XLBZID ");
                    sql.Add("where XLXSBJDYZZ5_JGBID=:pJGBID and XLXSBJDYZZ5_YZID=:pYZID ");
                    // Excludes the record being edited: a row counts only when at least one of its
                    // key fields differs from the key saved in the txtOLD_ fields.
                    sql.Add(" and (XLXSBJDYZZ5_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZ5_ZXJMSX<>:pOLDZXJMSX ");
                    sql.Add(" or XLXSBJDYZZ5_XSQYID<>:pOLDXSQYID or XLXSBJDYZZ5_XLXHID<>:pOLDXLXHID ");
                    sql.Add(" or XLXSBJDYZZ5_XLBZID<>:pOLDXLBZID or XLXSBJDYZZ5_DYDJID<>:pOLDDYDJID )");
                    sql.Add(" and ((XLXSBJDYZZ5_ZXJMXX>=:pZXJMXX ");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.Add("   and XLXSBJDYZZ5_ZXJMXX<=:pZXJMSX ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.Add(
                            "     XLXSBJDYZZ5_ZXJMSX>0 and XLXSBJDYZZ5_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ5_ZXJMSX<=:pZXJMSX ");                        
                    }
                    else
                    {
                        sql.Add("     (XLXSBJDYZZ5_ZXJMSX>0 and XLXSBJDYZZ5_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ5_ZXJMSX=0) ");
                    }
                    sql.Add("        ) ");
                    sql.Add("     or (XLXSBJDYZZ5_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ5_ZXJMSX=0 or XLXSBJDYZZ5_ZXJMSX>=:pZXJMSX))");
                    sql.Add("      ) ");
                    sql.Add(
                        "      and ( XLXSBJDYZZ5_XSQYID=:pXSQYID and XLXSBJDYZZ5_XLXHID=:pXLXHID");
                    sql.Add(" and XLXSBJDYZZ5_XLBZID=:pXLBZID and XLXSBJDYZZ5_DYDJID=:pDYDJID )");
                    
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = strYZList[j].Split('|')[0];
                    
                    // The old region and standard get the same single-space rule, so they compare
                    // equal to the stored values.
                    sql.ParamByName("pOLDXSQYID").Value = txtOLD_XSQYID.Value.Trim().Equals("")
                        ? " "
                        : txtOLD_XSQYID.Value.Trim();
                    sql.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim();
                    sql.ParamByName("pOLDXLBZID").Value = txtOLD_XLBZID.Value.Trim().Equals("")
                        ? " "
                        : txtOLD_XLBZID.Value.Trim();
                    sql.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim();
                    sql.ParamByName("pOLDZXJMXX").Value = txtOLD_ZXJMXX.Value;
                    sql.ParamByName("pOLDZXJMSX").Value = txtOLD_ZXJMSX.Value;

                    sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    sql.ParamByName("pXSQYID").Value = cbxXSQYID.SelectedValue.Trim().Equals("")
                        ? " "
                        : cbxXSQYID.SelectedValue.Trim();
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pXLBZID").Value = cbxXLBZID.SelectedValue.Trim().Equals("")
                        ? " "
                        : cbxXLBZID.SelectedValue.Trim();
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim();
                    if (!(txtZXJMSX.Value == 0))
                    {
                        sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet ds = db.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strOldKey;
                        string strNewKey = "（销售区域：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XSQYID"].ToString().Trim()
                                           + "，型号：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XLXHID"].ToString().Trim()
                                           + "，标准：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_XLBZID"].ToString().Trim()
                                           + "，电压等级：" + ds.Tables[0].Rows[0]["XLXSBJDYZZ5_DYDJID"].ToString().Trim()
                                           + "）";
                        if (!(CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMSX"].ToString()) == 0))
                            strOldKey = ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim() + "～" +
                                        ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMSX"].ToString().Trim();
                        else
                            strOldKey = ds.Tables[0].Rows[0]["XLXSBJDYZZ5_ZXJMXX"].ToString().Trim() + "～--";

                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！",
                            strOldKey, strYZList[j].Replace("(X)", ""), strNewKey));
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        #region 主界面删除 

        /// <summary>
        /// Restricts the base delete to this key and to the factor ids listed in TJYZList, so one
        /// card delete removes every factor row of the record. A null region or standard is matched
        /// as ' '.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string strYZID = GetTJYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The id condition is built by CMISproDataBase.GetWhereEqual from the list that
            // GetTJYZIDList returns.
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZ5 where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID and XLXSBJDYZZ5_XSQYID=isnull(:XLXSBJDYZZ5_XSQYID,' ') and XLXSBJDYZZ5_XLXHID=:XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=isnull(:XLXSBJDYZZ5_XLBZID,' ') and XLXSBJDYZZ5_DYDJID=:XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:XLXSBJDYZZ5_ZXJMSX and XLXSBJDYZZ5_ZXJMXX=:XLXSBJDYZZ5_ZXJMXX and " +
                                           CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", strYZID);

            return base.Master_BeforeDeleteAction(sender, e);
        }

        #endregion

        #region 主界面保存后事件

        /// <summary>
        /// After the base checks pass, this sets the update statement and restamps the maintainer
        /// fields before the base save runs.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            // The old region and standard must be ' ' rather than empty so the where clause
            // matches rows stored with ' '.
            if (txtOLD_XSQYID.Value.Trim().Equals(""))
                txtOLD_XSQYID.Value = " ";
            if (txtOLD_XLBZID.Value.Trim().Equals(""))
                txtOLD_XLBZID.Value = " ";
            string strYZID = GetTJYZIDList(PageParam.GetRTrimString("TJYZList"));
            // The SET part writes the new key and the values, storing a null region or standard as
            // ' ' and null bounds or values as 0. The where clause uses the OLD_ parameters, so
            // the rows under the previous key are updated even after key fields change.
            entity.EntityTable.UpdateSql =
                "  update XLXSBJDYZZ5  set XLXSBJDYZZ5_JGBID = :XLXSBJDYZZ5_JGBID,  XLXSBJDYZZ5_XSQYID =isnull(:XLXSBJDYZZ5_XSQYID,' '),"
                +
                "XLXSBJDYZZ5_XLXHID=:XLXSBJDYZZ5_XLXHID, XLXSBJDYZZ5_XLBZID=isnull(:XLXSBJDYZZ5_XLBZID,' '),   XLXSBJDYZZ5_DYDJID =:XLXSBJDYZZ5_DYDJID,"
                +
                " XLXSBJDYZZ5_ZXJMSX=isnull(:XLXSBJDYZZ5_ZXJMSX,0), XLXSBJDYZZ5_ZXJMXX=isnull(:XLXSBJDYZZ5_ZXJMXX,0),"
                + "XLXSBJDYZZ5_YZZ=isnull(:XLXSBJDYZZ5_YZZ,0),  XLXSBJDYZZ5_WHR=:XLXSBJDYZZ5_WHR,"
                + " XLXSBJDYZZ5_WHRID=:XLXSBJDYZZ5_WHRID, XLXSBJDYZZ5_WHSJ=:XLXSBJDYZZ5_WHSJ "
                + " where XLXSBJDYZZ5_JGBID =:XLXSBJDYZZ5_JGBID and XLXSBJDYZZ5_XSQYID=:OLD_XLXSBJDYZZ5_XSQYID " +
                " and XLXSBJDYZZ5_XLXHID =:OLD_XLXSBJDYZZ5_XLXHID and XLXSBJDYZZ5_XLBZID=:OLD_XLXSBJDYZZ5_XLBZID " +
                " and XLXSBJDYZZ5_DYDJID =:OLD_XLXSBJDYZZ5_DYDJID and XLXSBJDYZZ5_ZXJMSX=:OLD_XLXSBJDYZZ5_ZXJMSX" +
                " and XLXSBJDYZZ5_ZXJMXX=:OLD_XLXSBJDYZZ5_ZXJMXX and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ5_YZID", strYZID);

            // The maintainer name, id and time are refreshed so the saved record carries the
            // current user and time.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        /// <summary>
        /// Runs after the base save. It records the new key in the txtOLD_ fields, then rewrites
        /// the per-factor rows: it deletes the rows for this key and the listed factors and inserts
        /// one row per entry in TJYZList with the value from its slot.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            txtOLD_XSQYID.Value = cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : cbxXSQYID.SelectedValue.Trim();
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLBZID.Value = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();

            // txtYZID is reset to FirstYZID, so the next postback reload uses that factor id as
            // part of its key.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();

            string jgbid = txtJGBID.Value.Trim();
            string xsqyid = cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : cbxXSQYID.SelectedValue.Trim();
            string xlxhid = cbxXLXHID.SelectedValue.Trim();
            string xlbzid = cbxXLBZID.SelectedValue.Trim().Equals("") ? " " : cbxXLBZID.SelectedValue.Trim();
            string dydjid = cbxDYDJID.SelectedValue.Trim();
            // The "{0}" inside the column name passed to GetWhereEqual is filled with 5 by the
            // outer string.Format, together with the other placeholders.
            sql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_XSQYID=:pXSQYID and XLXSBJDYZZ{0}_XLXHID=:pXLXHID and XLXSBJDYZZ{0}_XLBZID=:pXLBZID  and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and " +
                CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", GetTJYZIDList(PageParam.GetRTrimString("TJYZList"))), 5));
            sql.ParamByName("pJGBID").Value = jgbid;
            sql.ParamByName("pXSQYID").Value = xsqyid;
            sql.ParamByName("pXLXHID").Value = xlxhid;
            sql.ParamByName("pXLBZID").Value = xlbzid;
            sql.ParamByName("pDYDJID").Value = dydjid;
            sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            // Deleting first stops the inserts below from adding duplicate rows for factors that
            // already had values under this key.
            db.ExecSQL(sql);

            string[] strYZList = PageParam.GetRTrimString("TJYZList").Split(',');

            // One timestamp is taken here so that every inserted row gets the same maintenance
            // time.
            DateTime dt = DateTime.Now;
            for (int j = 0; j < strYZList.Length; j++)
            {
                sql.Clear();
                sql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_XSQYID, XLXSBJDYZZ{0}_XLXHID, XLXSBJDYZZ{0}_XLBZID,XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_ZXJMSX,  XLXSBJDYZZ{0}_ZXJMXX, ", 5));
                sql.Add(string.Format("                         XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 5));
                sql.Add(string.Format(" values(:pJGBID,:pXSQYID,:pXLXHID,:pXLBZID,:pDYDJID,:pZXJMSX,:pZXJMXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                sql.ParamByName("pJGBID").Value = jgbid;
                sql.ParamByName("pXSQYID").Value = xsqyid;
                sql.ParamByName("pXLXHID").Value = xlxhid;
                sql.ParamByName("pXLBZID").Value = xlbzid;
                sql.ParamByName("pDYDJID").Value = dydjid;
                sql.ParamByName("pZXJMSX").Value = txtZXJMSX.Value.ToString().Trim();
                sql.ParamByName("pZXJMXX").Value = txtZXJMXX.Value.ToString().Trim();
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = dt;
                // For example, with TJYZList "BJ01|A(%),BJ05|B(X)" two rows are inserted: BJ01
                // with the value of txtTJYZ1 and BJ05 with the value of txtTJYZ5. Entries that
                // match no slot insert nothing.
                for (int i = 1; i <= 20; i++)
                {
                    string strTJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    var txtTJYZ = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                    if (strYZList[j].StartsWith(strTJYZID))
                    {
                        sql.ParamByName("pYZID").Value = strTJYZID.TrimEnd('|');
                        sql.ParamByName("pYZZ").Value = txtTJYZ.Value;

                        db.ExecSQL(sql);
                    }
                }
            }
            // The base after-save action runs only after all the factor rows have been written.
            return base.Master_AfterSaveAction(sender, e);
        }

        #endregion

        #region 窗口控件数据源
        /// <summary>
        /// Fills the four key combos from their master tables, leaving out rows whose TYBZ is 'Y'.
        /// The model and voltage combos use the id as both value and display text. The standard
        /// combo lists only ids shorter than 10 characters, ordered by XLBZ_PX.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxXSQYID
                , "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where isnull(XSQY_TYBZ,' ')<>'Y' order by XSQY_XSQYID ", true); //销售区域

            TComboBox.SetComboBox("DBERP", cbxXLXHID
                , "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false); //线路型号

            TComboBox.SetComboBox("DBERP", cbxXLBZID
                , "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and len(XLBZ_XLBZID) < 10  order by XLBZ_PX,XLBZ_XLBZID ", true); //线路标准

            TComboBox.SetComboBox("DBERP", cbxDYDJID
                , "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", false); //电压等级
            base.SetComboxItems();
        }

        #endregion

        #region 初始化界面上的控件

        /// <summary>
        /// Created when the page object is constructed, so it already exists when Page_Load assigns
        /// it to CurEntity and when LoadRecord adds key parameters to it.
        /// </summary>
        PriceFactorByRegionEntity entity = new PriceFactorByRegionEntity();

        /// <summary>
        /// Seeds txtYZID with the first factor id passed in the page parameters.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// 取因子列表中可调控因子（BJ01～BJ20）的因子ID条件值
        /// </summary>
        private static string GetTJYZIDList(string tjyzList)
        {
            // Collects each entry's slot prefix, including its trailing '|'. For example,
            // "BJ02|A,BJ11|B(X)" yields "BJ02|,BJ11|", which is passed to TZYZBJAInfo.GetYZIDList.
            // Entries that do not begin with BJ01 to BJ20 add nothing.
            var ids = new List<string>();
            foreach (string item in tjyzList.Split(','))
            {
                for (int i = 1; i <= 20; i++)
                {
                    string strTJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    if (item.StartsWith(strTJYZID))
                        ids.Add(strTJYZID);
                }
            }
            return TZYZBJAInfo.GetYZIDList(string.Join(",", ids.ToArray()));
        }

        /// <summary>
        /// 设置因子的标签、文本框，可录入的也点亮处理
        /// </summary>
        private void SetTJYZLable()
        {
            // Sets each listed slot's label to the entry's name, without the "BJnn|" prefix and
            // the "(X)" marker, followed by "：". For example, "BJ04|Name(X)" gives the label
            // "Name：".
            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] strYZList = TJYZList.Split(',');
            for (int j = 0; j < strYZList.Length; j++)
            {
                for (int i = 1; i <= 20; i++)
                {
                    string strTJYZID = "BJ" + i.ToString().PadLeft(2, '0') + "|";
                    var txtTJYZ = (gtNumTextBox) Master.ContentFormControl.FindControl("txtTJYZ" + i.ToString().Trim());
                    var lblTJYZ = (gtLabel) Master.ContentFormControl.FindControl("lblTJYZ" + i.ToString().Trim());
                    if (strYZList[j].StartsWith(strTJYZID))
                    {
                        string lblName = strYZList[j].Replace(strTJYZID, "").Replace("(X)", "") + "：";
                        lblTJYZ.Text = lblName;
                        // Entries ending in "(%)" or "(元)" get 2 decimal places and entries ending
                        // in "(X)" get 4. Any other suffix leaves the slot's decimal places
                        // unchanged.
                        if (strYZList[j].EndsWith("(%)") || strYZList[j].EndsWith("(元)"))
                        {
                            txtTJYZ.DecimalPlaces = 2;
                        }
                        else if (strYZList[j].EndsWith("(X)"))
                        {
                            txtTJYZ.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
