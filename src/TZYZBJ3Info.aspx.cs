/*
 * Runs a single-record Web Forms card page that edits price-adjustment factor values in table
 * XLXSBJDYZZ3, keyed by price table id (JGBID), product usage (CPYT), voltage class (DYDJFL) and a
 * quote-quantity range with a lower bound (BJSLXX) and an upper bound (BJSLSX), where an upper
 * bound of 0 is treated as open-ended. The factors shown come from the comma-separated page
 * parameter "TJYZList", whose entries start with "BJnn|" and map onto twenty fixed label/box pairs
 * numbered nn. LoadRecord fills the factor boxes from one row per factor, DataLogicValid rejects
 * negative bounds, reversed bounds and overlaps, and Master_AfterSaveAction deletes and reinserts
 * the factor rows for the key. The txtOLD_* hidden fields carry the key as last loaded or saved
 * between postbacks, so reloads and edit-mode checks can find the record after the user changes
 * the key controls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.SysUtil;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Overrides the SingleCardBase hooks for loading, state, validation, saving, combo filling and
    /// reporting; every factor value is one row in XLXSBJDYZZ3, so one card covers several rows
    /// that share the same key.
    /// </summary>
    public class TZYZBJ3Info : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtComboBox ProductUsageComboBox;
        protected gtLabel GtLabel9;
        protected gtComboBox VoltageClassComboBox;
        protected gtLabel GtLabel7;
        protected gtNumTextBox QuoteQuantityMinBox;
        protected gtLabel GtLabel10;
        protected gtNumTextBox QuoteQuantityMaxBox;
        protected gtLabel QuoteQuantityUnitLabel;
        /// <summary>
        /// Twenty label/box pairs, always found by the names "lblTJYZ" + n and "txtTJYZ" + n
        /// through FindControl, so renaming them breaks the lookups; pair n serves factor id "BJ" +
        /// n padded to two digits, for example 7 gives "BJ07".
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
        protected gtDateTime OperateTimeBox;
        /// <summary>
        /// Holds the maintainer's user id, which is stamped together with txtWHR and
        /// OperateTimeBox.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price table id of the record; taken from the page parameter on new or copy and used as
        /// the first key part in every query.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id used as the key parameter when LoadRecord runs on a postback; set from
        /// "FirstYZID" on the first load.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The key values of the record as last loaded or saved, stored with an empty usage or
        /// voltage class as a single space so they compare equal to the stored rows; LoadRecord and
        /// Master_AfterSaveAction refresh them.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_CPYT;
        protected HiddenField txtOLD_DYDJFL;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;

        /// <summary>
        /// Parameter carrier handed to the base class through CurEntity; LoadRecord puts the key
        /// into its Param collection before calling base.LoadRecord.
        /// </summary>
        QuotePriceFactorEntity entity = new QuotePriceFactorEntity();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity, master and size are set on every request, before InitPage.
            base.UMID = 100860022; 
            UMName = "按产品用途电压等级分类报价数量区间调报价";
            CurMaster = Master;
            CurEntity = entity as BraraRia.N_MODEL.Page.EntityManager;
            PageHeight = 500;
            PageWidth = 700;
            // Unit option read from option set 100860000; "M" shows metres and any other value,
            // including empty, shows "Km". The label text is also appended to overlap messages in
            // DataLogicValid.
            string BJU003 = XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003"));
            if (BJU003.Equals("M"))
            {
                QuoteQuantityUnitLabel.Text = "M";
            }
            else
            {
                QuoteQuantityUnitLabel.Text = "Km";
            }
            // Runs on postbacks as well, so factor captions and decimal places are set before
            // InitPage runs.
            SetTJYZLable();

            // Only on the first load, so a posted txtYZID value is not overwritten by the page
            // parameter.
            if (!Page.IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }


        /// <summary>
        /// Registers one numeric report field "TZYZ_&lt;factor id&gt;" per factor defined for model
        /// 'BJD' with TJYS '3', ordered by display order then id; these names must match the column
        /// aliases that ReportRecordSetAdd builds.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase UDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder UQuery = new SqlBuilder(UDB);
            UQuery.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='3' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet UTableData = UDB.OpenDataSet(UQuery);
            for (int i = 0; i < UTableData.Tables[0].Rows.Count; i++)
            {
                string ufdname = "TZYZ_" + UTableData.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string caption = UTableData.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZ3", ufdname, caption, "N");
            }

            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {
            TDatabase bdb = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder qhead = new SqlBuilder(bdb);
            SqlBuilder qyzid = new SqlBuilder(bdb);

            // Reads the same factor list, in the same order, as ReportDataSetAdd so the pivot
            // columns line up with the registered fields.
            qyzid.Clear();
            qyzid.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            qyzid.Add("  from XLXSTZYZ");
            qyzid.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='3' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsdy = bdb.OpenDataSet(qyzid);

            for (int i = 0; i < dsdy.Tables[0].Rows.Count; i++)
            {
                // Pivots the factor rows into columns: decode picks YZZ only for rows of that
                // factor and sum collapses them, e.g. factor "BJ03" adds
                // ",sum(decode(XLXSBJDYZZ3_YZID, 'BJ03', XLXSBJDYZZ3_YZZ, 0)) as TZYZ_BJ03".
                qhead.Add(string.Format(",sum(decode(XLXSBJDYZZ3_YZID, '{0}', XLXSBJDYZZ3_YZZ, 0)) as TZYZ_{0}", dsdy.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading "select 1" gives the comma-prefixed pivot columns something to follow,
            // so the statement stays valid when there are no factors; text values are
            // quote-doubled, and an empty combo becomes a single space to match how saves store
            // it.
            qhead.Text = "select 1" + qhead.Text + " from XLXSBJDYZZ3 where XLXSBJDYZZ3_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ3_CPYT = '";
            qhead.Text += ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim().Replace("'", "''");
            qhead.Text += "' and XLXSBJDYZZ3_DYDJFL = '";
            qhead.Text += VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim().Replace("'", "''");
            // The bounds are appended as numbers, so the report returns the one aggregated row for
            // exactly this key.
            qhead.Text += "' and XLXSBJDYZZ3_BJSLSX=  " + QuoteQuantityMaxBox.Value + " and XLXSBJDYZZ3_BJSLXX=  " + QuoteQuantityMinBox.Value + "";

            AddUserReportSQL("XLXSBJDYZZ3", qhead);
            base.ReportRecordSetAdd();
        }



        protected override void SetControlState()
        {
            base.SetControlState();

            // Maintainer and time are always read-only because the save stamps them.
            txtWHR.Enabled = false;
            OperateTimeBox.Enabled = false;

            // In edit, add or copy, every factor box is first disabled and then only the listed
            // ones are re-enabled; in other states the base state is left as is.
            if (ControlState == TControlState.Edit || ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        gtNumTextBox UTXX1 = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                        UTXX1.Enabled = false;
                    }

                    // An empty TJYZList splits into one empty entry that matches no prefix,
                    // leaving all twenty boxes disabled.
                    string[] TJYZarray = PageParam.GetRTrimString("TJYZList").Split(',');
                    for (int i = 0; i < TJYZarray.Length; i++)
                    {
                        for (int m = 1; m <= 20; m++)
                        {
                            // The trailing "|" makes the prefix test cover the whole id, e.g.
                            // "BJ05|" enables only txtTJYZ5.
                            string yzid = "BJ" + m.ToString().PadLeft(2, '0') + "|";
                            gtNumTextBox UTXX1 = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + m.ToString().Trim());
                            if (TJYZarray[i].StartsWith(yzid))
                            {
                                UTXX1.Enabled = true;
                            }
                        }
                    }

                }
            }
        }



        /// <summary>
        /// On the first load the key comes from page parameters; on a postback it comes from the
        /// hidden fields, so the record that was shown is reloaded even if the user has changed the
        /// key controls since. An empty usage or voltage class is sent as a single space, the
        /// stored form of "not set".
        /// </summary>
        protected override void LoadRecord()
        {
            if (!Page.IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ3_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ3_JGBID"));
                entity.Param.Add("XLXSBJDYZZ3_CPYT", PageParam.GetRTrimString("XLXSBJDYZZ3_CPYT").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ3_CPYT"));
                entity.Param.Add("XLXSBJDYZZ3_DYDJFL", PageParam.GetRTrimString("XLXSBJDYZZ3_DYDJFL").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZ3_DYDJFL"));
                entity.Param.Add("XLXSBJDYZZ3_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZ3_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZ3_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZ3_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZ3_YZID", PageParam.GetRTrimString("XLXSBJDYZZ3_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ3_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ3_CPYT", txtOLD_CPYT.Value);
                entity.Param.Add("XLXSBJDYZZ3_DYDJFL", txtOLD_DYDJFL.Value);
                entity.Param.Add("XLXSBJDYZZ3_BJSLSX", txtOLD_BJSLSX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ3_BJSLXX", txtOLD_BJSLXX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ3_YZID", txtYZID.Value.Trim());
            }
            // The base load fills the card controls from the keyed row; the factor boxes are
            // filled separately below because each factor is its own row.
            base.LoadRecord();

            // Records the key of the loaded record so a later edit can exclude the record's own
            // rows in DataLogicValid and the next postback can reload it.
            txtOLD_CPYT.Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
            txtOLD_DYDJFL.Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
            txtOLD_BJSLXX.Value = QuoteQuantityMinBox.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = QuoteQuantityMaxBox.Value.ToString().Trim();

            TDatabase mydb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydb);

            mysql.Clear();
            // The table suffix 3 is formatted into every table and column name.
            mysql.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 3));
            mysql.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_CPYT=:pCPYT and XLXSBJDYZZ{0}_DYDJFL=:pDYDJFL and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX  order by XLXSBJDYZZ{0}_YZID", 3));
            mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
            mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
            mysql.ParamByName("pBJSLSX").Value = QuoteQuantityMaxBox.Value;
            mysql.ParamByName("pBJSLXX").Value = QuoteQuantityMinBox.Value;

            DataSet rds = mydb.OpenDataSet(mysql);

            for (int i = 0; i < rds.Tables[0].Rows.Count; i++)
            {
                string yzid = rds.Tables[0].Rows[i][0].ToString().Trim();
                // The value text is converted to a number before it is put in a box.
                double yzz = CMISproConvert.StrToFloat(rds.Tables[0].Rows[i][1].ToString().Trim());

                // Only factors named in TJYZList are shown; rows for other factor ids are skipped.
                // The test uses Contains, so the id may appear anywhere in the list string.
                if (PageParam.GetRTrimString("TJYZList").Contains(yzid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string yzstr = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox UTX1 = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        // Only ids "BJ01" to "BJ20" map to a box; any other id fills nothing.
                        if (yzid.Equals(yzstr)) UTX1.Value = yzz;
                    }
                }
            }
        }



        /// <summary>
        /// A new record takes its price table id from the page parameter and is stamped with the
        /// current user and time; OnCopyRecorder below does the same for a copy.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ3_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            OperateTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ3_JGBID");

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            OperateTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: base checks, negative bounds,
        /// reversed bounds, one-sided usage/voltage conflicts, then quantity range overlap per
        /// listed factor. Each failure shows a message and returns false.
        /// </summary>
        protected override bool DataLogicValid()
        {
            {
                if (!base.DataLogicValid()) return false;

                if (QuoteQuantityMinBox.Value < 0)
                {
                    ShowMessage("报价数量下限--不允许为负数！");
                    return false;
                }

                if (QuoteQuantityMaxBox.Value < 0)
                {
                    ShowMessage("报价数量上限--不允许为负数！");
                    return false;
                }

                // An upper bound of 0 means no upper limit, so the order check is skipped: min 500
                // with max 0 passes, while min 500 with max 100 fails.
                if (QuoteQuantityMaxBox.Value != 0)
                {
                    if (QuoteQuantityMinBox.Value > QuoteQuantityMaxBox.Value)
                    {
                        ShowMessage("报价数量下限不允许超过报价数量上限！");
                        return false;
                    }
                }

                TDatabase mydb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder mysql = new SqlBuilder(mydb);
                DataSet myds;

                // Usage set and voltage class empty: saving is refused if the same price table
                // already has a row keyed by voltage class alone, so one table never mixes the two
                // one-sided kinds.
                if (VoltageClassComboBox.SelectedValue.Trim().Equals("") && !ProductUsageComboBox.SelectedValue.Trim().Equals(""))
                {
                    // Add and copy compare against the values now entered; edit compares against
                    // the stored key, so rows whose usage and voltage class both equal the
                    // record's values as loaded are left out of the search.
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        mysql.Clear();
                        mysql.Add("select  XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,");
                        // Builds "code|name" for the conflicting usage for the message, or a
                        // single space when that row has no usage.
                        mysql.Add(" case when isnull(XLCPYT_CPYT,' ') = ' ' then ' ' else rtrim(XLCPYT_CPYT) + '|'+ rtrim(XLCPYT_CPYTMC) end as CPYT " );
                        mysql.Add(" from XLXSBJDYZZ3 ");
                        mysql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3_CPYT  ");
                        mysql.Add(" where ISNULL(XLXSBJDYZZ3_CPYT,' ') = ' ' and ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> ' '");
                        mysql.Add(" and (ISNULL(XLXSBJDYZZ3_CPYT,' ') <> :pCPYT");
                        mysql.Add(" or ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> :pDYDJFL)");
                        mysql.Add(" and XLXSBJDYZZ3_JGBID = :pJGBID");
                        
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
                        mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            ShowMessage("与设置的产品用途【" + myds.Tables[0].Rows[0]["CPYT"] + "】、电压等级分类【" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_DYDJFL"] + "】范围重叠，不允许保存！");
                            return false;
                        }
                    }
                    else
                    {
                        mysql.Clear();
                        mysql.Add("select  XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,");
                        mysql.Add(" case when isnull(XLCPYT_CPYT,' ') = ' ' then ' ' else rtrim(XLCPYT_CPYT) + '|'+ rtrim(XLCPYT_CPYTMC) end as CPYT " );
                        mysql.Add(" from XLXSBJDYZZ3 ");
                        mysql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3_CPYT  ");
                        mysql.Add(" where ISNULL(XLXSBJDYZZ3_CPYT,' ') = ' ' and ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> ' '");
                        mysql.Add(" and (ISNULL(XLXSBJDYZZ3_CPYT,' ') <> :pCPYT");
                        mysql.Add(" or ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> :pDYDJFL)");
                        mysql.Add(" and XLXSBJDYZZ3_JGBID = :pJGBID");
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pCPYT").Value = txtOLD_CPYT.Value;
                        mysql.ParamByName("pDYDJFL").Value = txtOLD_DYDJFL.Value;

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            ShowMessage("与设置的产品用途【" + myds.Tables[0].Rows[0]["CPYT"] + "】、电压等级分类【" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_DYDJFL"] + "】范围重叠，不允许保存！");
                            return false;
                        }
                    }
                }


                // The mirror case: voltage class set and usage empty is refused if the price table
                // already has a row keyed by usage alone. When both are set, or both empty,
                // neither one-sided check runs.
                if (!VoltageClassComboBox.SelectedValue.Trim().Equals("") && ProductUsageComboBox.SelectedValue.Trim().Equals(""))
                {
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        mysql.Clear();
                        mysql.Add("select  XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,");
                        mysql.Add(" case when isnull(XLCPYT_CPYT,' ') = ' ' then ' ' else rtrim(XLCPYT_CPYT) + '|'+ rtrim(XLCPYT_CPYTMC) end as CPYT " );
                        mysql.Add(" from XLXSBJDYZZ3 ");
                        mysql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3_CPYT  ");
                        mysql.Add(" where ISNULL(XLXSBJDYZZ3_CPYT,' ') <> ' ' and ISNULL(XLXSBJDYZZ3_DYDJFL,' ') = ' '");
                        mysql.Add(" and (ISNULL(XLXSBJDYZZ3_CPYT,' ') <> :pCPYT");
                        mysql.Add(" or ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> :pDYDJFL)");
                        mysql.Add(" and XLXSBJDYZZ3_JGBID = :pJGBID");
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
                        mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            ShowMessage("与设置的产品用途【" + myds.Tables[0].Rows[0]["CPYT"] + "】、电压等级分类【" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_DYDJFL"] + "】范围重叠，不允许保存！");
                            return false;
                        }
                    }
                    else
                    {
                        mysql.Clear();
                        mysql.Add("select  XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,");
                        mysql.Add(" case when isnull(XLCPYT_CPYT,' ') = ' ' then ' ' else rtrim(XLCPYT_CPYT) + '|'+ rtrim(XLCPYT_CPYTMC) end as CPYT " );
                        mysql.Add(" from XLXSBJDYZZ3 ");
                        mysql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ3_CPYT  ");
                        mysql.Add(" where ISNULL(XLXSBJDYZZ3_CPYT,' ') <> ' ' and ISNULL(XLXSBJDYZZ3_DYDJFL,' ') = ' '");
                        mysql.Add(" and (ISNULL(XLXSBJDYZZ3_CPYT,' ') <> :pCPYT");
                        mysql.Add(" or ISNULL(XLXSBJDYZZ3_DYDJFL,' ') <> :pDYDJFL)");
                        mysql.Add(" and XLXSBJDYZZ3_JGBID = :pJGBID");
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pCPYT").Value = txtOLD_CPYT.Value;
                        mysql.ParamByName("pDYDJFL").Value = txtOLD_DYDJFL.Value;

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            ShowMessage("与设置的产品用途【" + myds.Tables[0].Rows[0]["CPYT"] + "】、电压等级分类【" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_DYDJFL"] + "】范围重叠，不允许保存！");
                            return false;
                        }
                    }
                }


                // Checks each listed factor separately; its id is the text before the first "|" of
                // the entry.
                string[] arr = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                    {
                        mysql.Clear();
                        mysql.Add("select XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX ");
                        mysql.Add("from XLXSBJDYZZ3 ");
                        mysql.Add("where XLXSBJDYZZ3_JGBID=:pJGBID and XLXSBJDYZZ3_YZID=:pYZID ");
                        mysql.Add(" and XLXSBJDYZZ3_CPYT=:pCPYT and XLXSBJDYZZ3_DYDJFL =:pDYDJFL ");
                        // Three ways an existing row can overlap: its lower bound falls in the new
                        // range; its non-zero upper bound falls in it, or it is open-ended while
                        // the new range is open too; or it starts below the new minimum and ends
                        // above the new maximum or is open-ended. Existing 100–500 against new
                        // 300–800 matches the second test; existing 100–300 against new 300–800
                        // matches none, so ranges may share an endpoint.
                        mysql.Add(" and ((XLXSBJDYZZ3_BJSLXX>=:pBJSLXX ");
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.Add("   and XLXSBJDYZZ3_BJSLXX<:pBJSLSX ");
                        }
                        mysql.Add("        ) ");
                        mysql.Add("     or (");
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.Add("     XLXSBJDYZZ3_BJSLSX>0 and XLXSBJDYZZ3_BJSLSX>:pBJSLXX and XLXSBJDYZZ3_BJSLSX<=:pBJSLSX ");
                        }
                        else
                        {
                            mysql.Add("     (XLXSBJDYZZ3_BJSLSX>0 and XLXSBJDYZZ3_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ3_BJSLSX=0) ");
                        }
                        mysql.Add("        ) ");
                        mysql.Add("     or (XLXSBJDYZZ3_BJSLXX<:pBJSLXX and (XLXSBJDYZZ3_BJSLSX=0 or XLXSBJDYZZ3_BJSLSX>:pBJSLSX))");
                        mysql.Add("      ) ");
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
                        mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
                        mysql.ParamByName("pYZID").Value = arr[i].Split('|')[0];
                        mysql.ParamByName("pBJSLXX").Value = QuoteQuantityMinBox.Value;
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.ParamByName("pBJSLSX").Value = QuoteQuantityMaxBox.Value;
                        }

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            string strmemo = "";
                            // The message shows the existing range as "lower～upper" plus the unit,
                            // or "lower～--" when its upper bound is 0.
                            if (CMISproConvert.StrToFloat(myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLSX"].ToString()) != 0)
                                strmemo = myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLXX"].ToString().Trim() + "～" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLSX"].ToString().Trim() + QuoteQuantityUnitLabel.Text.Trim();
                            else
                                strmemo = myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLXX"].ToString().Trim() + "～--" + QuoteQuantityUnitLabel.Text.Trim();
                            // The factor is shown as its full list entry with "(X)" removed.
                            ShowMessage(string.Format("因子{1}与已有报价数量区间【{0}】的记录有交集，不允许保存！", strmemo,arr[i].Replace("(X)","")));
                            return false;
                        }
                    }
                    else
                    {
                        mysql.Clear();
                        mysql.Add("select XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX ");
                        mysql.Add("from XLXSBJDYZZ3 ");
                        mysql.Add("where XLXSBJDYZZ3_JGBID=:pJGBID and XLXSBJDYZZ3_YZID=:pYZID ");
                        // In edit mode the rows carrying exactly the old key are left out, so the
                        // record does not collide with its own rows; the old bounds are bound as
                        // the strings held in the hidden fields.
                        mysql.Add(" and (XLXSBJDYZZ3_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZ3_BJSLSX<>:pOLDBJSLSX or XLXSBJDYZZ3_CPYT<>:pOLDCPYT or XLXSBJDYZZ3_DYDJFL<>:pOLDDYDJFL) ");
                        mysql.Add(" and ((XLXSBJDYZZ3_BJSLXX>=:pBJSLXX ");
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.Add("   and XLXSBJDYZZ3_BJSLXX<:pBJSLSX ");
                        }
                        mysql.Add("        ) ");
                        mysql.Add("     or (");
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.Add("     XLXSBJDYZZ3_BJSLSX>0 and XLXSBJDYZZ3_BJSLSX>:pBJSLXX and XLXSBJDYZZ3_BJSLSX<=:pBJSLSX ");
                        }
                        else
                        {
                            mysql.Add("     (XLXSBJDYZZ3_BJSLSX>0 and XLXSBJDYZZ3_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ3_BJSLSX=0) ");
                        }
                        mysql.Add("        ) ");
                        mysql.Add("     or (XLXSBJDYZZ3_BJSLXX<:pBJSLXX and (XLXSBJDYZZ3_BJSLSX=0 or XLXSBJDYZZ3_BJSLSX>:pBJSLSX))");
                        mysql.Add("      ) ");
                        // Usage and voltage class must still equal the new values, so only rows
                        // with the same key categories count, as in the add branch.
                        mysql.Add("      and ( XLXSBJDYZZ3_CPYT=:pCPYT and XLXSBJDYZZ3_DYDJFL=:pDYDJFL )");
                        mysql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                        mysql.ParamByName("pYZID").Value = arr[i].Split('|')[0];
                        mysql.ParamByName("pOLDCPYT").Value = txtOLD_CPYT.Value;
                        mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim() ;
                        mysql.ParamByName("pOLDDYDJFL").Value = txtOLD_DYDJFL.Value;
                        mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
                        mysql.ParamByName("pOLDBJSLXX").Value = txtOLD_BJSLXX.Value;
                        mysql.ParamByName("pOLDBJSLSX").Value = txtOLD_BJSLSX.Value;
                        mysql.ParamByName("pBJSLXX").Value = QuoteQuantityMinBox.Value;
                        if (QuoteQuantityMaxBox.Value != 0)
                        {
                            mysql.ParamByName("pBJSLSX").Value = QuoteQuantityMaxBox.Value;
                        }

                        myds = mydb.OpenDataSet(mysql);
                        if (myds.Tables[0].Rows.Count > 0)
                        {
                            string strmemo = "";
                            if (CMISproConvert.StrToFloat(myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLSX"].ToString()) != 0)
                                strmemo = myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLXX"].ToString().Trim() + "～" + myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLSX"].ToString().Trim() + QuoteQuantityUnitLabel.Text.Trim();
                            else
                                strmemo = myds.Tables[0].Rows[0]["XLXSBJDYZZ3_BJSLXX"].ToString().Trim() + "～--" + QuoteQuantityUnitLabel.Text.Trim();
                            ShowMessage(string.Format("因子{1}与已有报价数量区间【{0}】的记录有交集，不允许保存！", strmemo,arr[i].Replace("(X)","")));
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Stamps the maintainer and time only after the base checks pass; when the base returns
        /// false nothing is changed.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {

            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            OperateTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;

        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {

            // Moves the hidden key to the values just saved, so the next postback reloads this
            // record and the next edit excludes its rows.
            txtOLD_CPYT.Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
            txtOLD_DYDJFL.Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
            txtOLD_BJSLXX.Value = QuoteQuantityMinBox.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = QuoteQuantityMaxBox.Value.ToString().Trim();

            string JGBID = txtJGBID.Value.Trim();
            string CPYT = ProductUsageComboBox.SelectedValue.Trim();
            string DYDJFL = VoltageClassComboBox.SelectedValue.Trim();
            string BJSLXX = QuoteQuantityMinBox.Value.ToString().Trim();
            string BJSLSX = QuoteQuantityMaxBox.Value.ToString().Trim();
            TDatabase mydb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mysql = new SqlBuilder(mydb);

            mysql.Clear();
            // Deletes every factor row for the key as now entered before reinserting, so saving
            // the same key again replaces its rows instead of adding duplicates.
            mysql.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and  XLXSBJDYZZ{0}_CPYT=:pCPYT and  XLXSBJDYZZ{0}_DYDJFL=:pDYDJFL and  XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX ", 3));
            mysql.ParamByName("pJGBID").Value = JGBID;
            mysql.ParamByName("pCPYT").Value = ProductUsageComboBox.SelectedValue.Trim().Equals("") ? " " : ProductUsageComboBox.SelectedValue.Trim();
            mysql.ParamByName("pDYDJFL").Value = VoltageClassComboBox.SelectedValue.Trim().Equals("") ? " " : VoltageClassComboBox.SelectedValue.Trim();
            mysql.ParamByName("pBJSLSX").Value = QuoteQuantityMaxBox.Value;
            mysql.ParamByName("pBJSLXX").Value = QuoteQuantityMinBox.Value;
            mydb.ExecSQL(mysql);
            string[] my_array = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is shared by all rows inserted in this save.
            DateTime dt = DateTime.Now;
            for (int i = 0; i < my_array.Length; i++)
            {
                mysql.Clear();
                mysql.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_CPYT , XLXSBJDYZZ{0}_DYDJFL , XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 3));
                // The voltage class parameter is named "DYDJFL", without the p prefix; it must
                // stay equal to the name bound below.
                mysql.Add(string.Format(" values(:pJGBID,:pCPYT,:DYDJFL, :pBJSLSX, :pBJSLXX, :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                mysql.ParamByName("pJGBID").Value = JGBID;
                mysql.ParamByName("pCPYT").Value = CPYT.Equals("") ? " " : CPYT;
                mysql.ParamByName("DYDJFL").Value = DYDJFL.Equals("") ? " " : DYDJFL;
                // The bounds are bound as the text of the numeric box values.
                mysql.ParamByName("pBJSLSX").Value = BJSLSX;
                mysql.ParamByName("pBJSLXX").Value = BJSLXX;
                mysql.ParamByName("pWHR").Value = tSession.UserName;
                mysql.ParamByName("pWHRID").Value = tSession.UserId;
                mysql.ParamByName("pWHSJ").Value = dt;
                // The key and maintainer parameters are set once per entry and only YZID and YZZ
                // change; an entry inserts a row only if its id is BJ01 to BJ20, and a factor
                // listed twice is inserted twice.
                for (int j = 1; j <= 20; j++)
                {
                    string yzid = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox UTXX = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (my_array[i].StartsWith(yzid))
                    {
                        mysql.ParamByName("pYZID").Value = yzid.TrimEnd('|');
                        mysql.ParamByName("pYZZ").Value = UTXX.Value;
                        mydb.ExecSQL(mysql);
                    }
                }
            }

            // The base after-save hook runs last, and its result becomes the result of this one.
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // Usage choices come from every XLCPYT row; voltage classes are the distinct classes
            // from XLDYDJB not flagged 'Y' in TYBZ, with null read as 'N'.
            TComboBox.SetComboBox("DBERP", ProductUsageComboBox, "select XLCPYT_CPYT as ID, XLCPYT_CPYTMC as Name from XLCPYT where 1=1 order by XLCPYT_CPYT ", true);
            TComboBox.SetComboBox("DBERP", VoltageClassComboBox, "select distinct XLDYDJB_DYDJFL as ID,XLDYDJB_DYDJFL as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID", true);
            base.SetComboxItems();
        }

        /// <summary>
        /// Seeds the factor id used as the load key on postbacks; only called on the first load.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }
        /// <summary>
        /// For each list entry beginning "BJnn|", sets label nn to the rest of the entry with "(X)"
        /// removed plus a full-width colon, and sets the box's decimal places from the suffix: 2
        /// for "(%)" or "(元)", 4 for "(X)", otherwise unchanged. For example "BJ03|rate(%)" gives
        /// label 3 the text "rate(%)：" and two decimals. Pairs not named in the list keep their
        /// markup text.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] arr = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string yzid = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox UTXX = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lblUTXX = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (arr[i].StartsWith(yzid))
                    {
                        string yzmc = arr[i].Replace(yzid, "").Replace("(X)", "") + "：";
                        lblUTXX.Text = yzmc;
                        if (arr[i].EndsWith("(%)") || arr[i].EndsWith("(元)"))
                        {
                            UTXX.DecimalPlaces = 2;
                        }
                        else if (arr[i].EndsWith("(X)"))
                        {
                            UTXX.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hides the inherited Master with a typed cast so ContentFormControl is reachable; the
        /// cast throws InvalidCastException if the page's master is not a MasterSingleCard.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return ((MasterSingleCard)this.Page.Master); }
        }
}
}
