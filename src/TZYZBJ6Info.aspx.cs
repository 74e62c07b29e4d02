/*
 * Edits one quote-quantity range for a price table: a lower and upper bound plus up to twenty
 * factor values, stored as one XLXSBJDYZZ6 row per factor. The TJYZList page parameter drives the
 * page. It is a comma-separated list whose entries start with "BJnn|" and a display name, and nn
 * (01 to 20) picks the input txtTJYZnn and its labels. Page_Load picks the unit (M or Km) and
 * labels the listed factors on every request, before the base InitPage. LoadRecord fills the
 * factor boxes, DataLogicValid rejects negative bounds and ranges that overlap stored ones, and
 * Master_AfterSaveAction rewrites the factor rows. The hidden OLD bound fields carry the bounds as
 * last loaded or saved across postbacks, and an upper bound of 0 means the range has no upper
 * limit.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility.Page;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ6Info : SingleCardBase
    {
        protected gtLabel GtLabel7;
        /// <summary>
        /// Lower bound of the range; the label text "&lt;= quantity &lt;" treats the range as
        /// including the lower bound and excluding the upper.
        /// </summary>
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel lblBJSL;
        /// <summary>
        /// Upper bound of the range; 0 is treated by validation and messages as open-ended.
        /// </summary>
        protected gtNumTextBox txtBJSLSX;
        protected gtLabel lblTJYZ1;
        /// <summary>
        /// Twenty numbered groups follow (label, value box, unit label); the number n matches the
        /// "BJnn" factor id in TJYZList, so lookups build control names like "txtTJYZ" + n.
        /// </summary>
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblYZDW1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblYZDW11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblYZDW2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblYZDW12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblYZDW3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblYZDW13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblYZDW4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblYZDW14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblYZDW5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblYZDW15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblYZDW6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblYZDW16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblYZDW7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblYZDW17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblYZDW8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblYZDW18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblYZDW9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblYZDW19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblYZDW10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel lblYZDW20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Hidden fields keep keys and previous values through postbacks, since the form posts them
        /// back.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Bounds as last loaded or saved; on postback they locate the stored record and exclude it
        /// from the overlap check while editing.
        /// </summary>
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;

        /// <summary>
        /// Handed to the base as CurEntity; LoadRecord adds its key values to Param before
        /// base.LoadRecord.
        /// </summary>
        BidRangeAdjustEntity entity = new BidRangeAdjustEntity();
        /// <summary>
        /// Unit suffix "M" or "Km", set again in Page_Load on each request and used in unit labels
        /// and overlap messages.
        /// </summary>
        string sBJSLDW = "";

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860030; //调用程序号
            this.UMName = "按报价数量区间调价米数/报价数量调报价";

            //初始化
            this.CurMaster = Master;
            // The base class needs master and entity set before InitPage runs below.
            this.CurEntity = (EntityManager)entity;

            this.PageHeight = 400;
            this.PageWidth = 700;

            // Option BJU003 of program 100860000 selects meters; any other result falls to
            // kilometers.
            if (XLBJDUtils.GetDefaultBJU003(this.GetOption(100860000, "BJU003")).Equals("M"))
            {
                lblBJSL.Text = "<= 报价数量(M) <";
                sBJSLDW = "M";
            }
            else
            {
                lblBJSL.Text = "<= 报价数量(Km) <";
                sBJSLDW = "Km";
            }

            // Runs on postbacks too, not only the first request, so factor labels and decimal
            // places are set each time.
            SetTJYZLable();

            if (!IsPostBack)
            {
                ///在这里初始化界面
                InitControls();
            }
            //Base.Page基类中的方法 
            this.InitPage();
        }

        /// <summary>
        /// Adds one report field per factor configured for BJD with TJYS '6', named TZYZ_&lt;factor
        /// id&gt; and titled with the factor name, in the same order ReportRecordSetAdd uses for
        /// its columns.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);

            //要打印的明细表存储参数变量值（根据调价因子数量变化）
            vSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='6' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            System.Data.DataSet dsTemp = vDB.OpenDataSet(vSQL);
            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
            {
                string fieldname = "TZYZ_" + dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string title = dsTemp.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                this.AddUserReportField("XLXSBJDYZZ6", fieldname, title, "N");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds a pivot query that folds the current range's factor rows into one record with one
        /// column per configured factor. For example, rows (BJ01, 2) and (BJ03, 1.5) give TZYZ_BJ01
        /// = 2, TZYZ_BJ03 = 1.5 and 0 for every other factor, because decode yields 0 when the id
        /// differs and sum adds them.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);
            SqlBuilder vSQLYZZ = new SqlBuilder(vDB);
            vSQLYZZ.Clear();
            vSQLYZZ.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            vSQLYZZ.Add("  from XLXSTZYZ");
            vSQLYZZ.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='6' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            System.Data.DataSet dsYZZ = vDB.OpenDataSet(vSQLYZZ);
            for (int i = 0; i < dsYZZ.Tables[0].Rows.Count; i++)
            {
                vSQL.Add(string.Format(",sum(decode(XLXSBJDYZZ6_YZID, '{0}', XLXSBJDYZZ6_YZZ, 0)) as TZYZ_{0}", dsYZZ.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The text opens with "select 1" so the comma-led factor columns follow a first
            // column; with no factors configured it is just "select 1 from ...". Single quotes in
            // the id are doubled before it is inlined, and the bounds are appended as numbers.
            vSQL.Text = "select 1" + vSQL.Text.ToString() + " from XLXSBJDYZZ6 where XLXSBJDYZZ6_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZ6_BJSLSX=  " + this.txtBJSLSX.Value + " and XLXSBJDYZZ6_BJSLXX=  " + this.txtBJSLXX.Value + "";

            this.AddUserReportSQL("XLXSBJDYZZ6", vSQL);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// Unit labels are rewritten for all twenty rows in every state. In Add, Edit and Copy,
        /// every factor box is first disabled and then only the boxes named in TJYZList are enabled
        /// again.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            for (int i = 1; i <= 20; i++)
            {
                Label lblYZDW = (Label)Master.ContentFormControl.FindControl("lblYZDW" + i);
                lblYZDW.Text = "(" + sBJSLDW + ")/报价数量(" + sBJSLDW + ")";
            }

            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit||this.ControlState==TControlState.Copy)
            {
                //先禁用中间表区间列表所有的控件
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox gtNTxt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    gtNTxt.Enabled = false;
                }
                string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
                for (int i = 0; i < TJYZList.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // PadLeft turns 2 into "BJ02", and the trailing '|' makes the prefix match
                        // one whole id, so an entry "BJ02|Rate(%)" enables txtTJYZ2 only.
                        string flag = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox gtNTxt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (TJYZList[i].StartsWith(flag))
                        {
                            gtNTxt.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On the first request the record keys come from page parameters. On postback they come
        /// from hidden fields, using the OLD bounds because the bound boxes may hold edited values
        /// not yet saved.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZ6_JGBID", PageParam.GetRTrimString("XLXSBJDYZZ6_JGBID"));
                entity.Param.Add("XLXSBJDYZZ6_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZ6_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZ6_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZ6_BJSLXX"));
                entity.Param.Add("XLXSBJDYZZ6_YZID", PageParam.GetRTrimString("XLXSBJDYZZ6_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZ6_JGBID", this.txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ6_BJSLSX", this.txtOLD_BJSLSX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ6_BJSLXX", this.txtOLD_BJSLXX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZ6_YZID", this.txtYZID.Value.Trim());
            }

            base.LoadRecord();

            // Records the bounds just loaded, so later postbacks and the edit overlap check refer
            // to the stored row even after the user changes the boxes.
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();
            
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);
            vSQL.Clear();
            // Reads the stored factor values for this price table and range; {0} is filled with 6
            // to form the XLXSBJDYZZ6 table and column names.
            vSQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", 6));
            vSQL.Add(string.Format(" where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX  order by XLXSBJDYZZ{0}_YZID", 6));
            vSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            vSQL.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
            vSQL.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
            System.Data.DataSet ds = vDB.OpenDataSet(vSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string TJYZ_BJCBYZ_ID = ds.Tables[0].Rows[i][0].ToString().Trim();
                double TJYZ_BJCBYZ_ZHI = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                // A stored factor is shown only if TJYZList still lists it; stored rows for
                // unlisted ids are ignored.
                if (PageParam.GetRTrimString("TJYZList").Contains(TJYZ_BJCBYZ_ID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string flag = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox gtNTxt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        // Exact match on "BJnn", so each stored row fills at most one box; e.g. id
                        // "BJ07" fills txtTJYZ7.
                        if (TJYZ_BJCBYZ_ID.Equals(flag)) gtNTxt.Value = TJYZ_BJCBYZ_ZHI;
                    }
                }
            }
        }

        /// <summary>
        /// A new record takes its price table id from the page parameter and the maintainer and
        /// time from the current session.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ6_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// A copy gets the same defaults as a new record, so the copy is tied to the page's price
        /// table and current user.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZ6_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: base checks, sign of each bound,
        /// bound order, then overlap per listed factor.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            if (this.txtBJSLXX.Value< 0)
            {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }
            if (this.txtBJSLSX.Value < 0)
            {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }

            // Order is checked only with a real upper bound; lower 100 with upper 0 passes
            // (open-ended), lower 100 with upper 50 fails.
            if (txtBJSLSX.Value != 0)
            {
                if (this.txtBJSLXX.Value > this.txtBJSLSX.Value)
                {
                    ShowMessage("报价数量下限不允许超过报价数量上限！");
                    return false;
                }
            }

            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);

            // Overlap is checked separately for each listed factor, because rows are stored per
            // factor; the first conflict shows a message and stops.
            string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                // Add and Copy compare against every stored range of the factor; the Edit branch
                // below also excludes the record's own row.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    //比较
                    vSQL.Clear();
                    vSQL.Add("select XLXSBJDYZZ6_BJSLXX,XLXSBJDYZZ6_BJSLSX ");
                    vSQL.Add("from XLXSBJDYZZ6 ");
                    vSQL.Add("where XLXSBJDYZZ6_JGBID=:pJGBID and XLXSBJDYZZ6_YZID=:pYZID ");
                    // Three alternatives find a conflict: a stored lower bound inside the new
                    // range; a stored upper bound inside it (with a new open-ended range any
                    // open-ended stored row counts too); or a stored range reaching past both
                    // sides of the new lower bound. For stored 0~100 and new 50~200 the second
                    // applies (100 > 50 and 100 <= 200). Stored 100~200 and new 0~100 match none,
                    // so ranges may touch at a shared bound.
                    vSQL.Add(" and ((XLXSBJDYZZ6_BJSLXX>=:pBJSLXX ");
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.Add("   and XLXSBJDYZZ6_BJSLXX<:pBJSLSX ");
                    }
                    vSQL.Add("        ) ");
                    vSQL.Add("     or (");
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.Add("     XLXSBJDYZZ6_BJSLSX>0 and XLXSBJDYZZ6_BJSLSX>:pBJSLXX and XLXSBJDYZZ6_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        vSQL.Add("     (XLXSBJDYZZ6_BJSLSX>0 and XLXSBJDYZZ6_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ6_BJSLSX=0) ");
                    }
                    vSQL.Add("        ) ");
                    vSQL.Add("     or (XLXSBJDYZZ6_BJSLXX<:pBJSLXX and (XLXSBJDYZZ6_BJSLSX=0 or XLXSBJDYZZ6_BJSLSX>:pBJSLSX))");
                    vSQL.Add("      ) ");
                    vSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    vSQL.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                    vSQL.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    }
                    System.Data.DataSet ds = vDB.OpenDataSet(vSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strBJSL = "";
                        // The message shows the first conflicting range, with "--" for an
                        // open-ended upper bound, e.g. "500～--Km".
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLSX"].ToString()) != 0.0)
                            strBJSL = ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLSX"].ToString().Trim() + sBJSLDW;
                        else
                            strBJSL = ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLXX"].ToString().Trim() + "～--" + sBJSLDW;
                        // The factor label is the TJYZList entry with "(X)" removed.
                        ShowMessage(string.Format("因子{1}与已有报价数量区间【{0}】的记录有交集，不允许保存！", strBJSL, TJYZList[i].Replace("(X)", "")));
                        return false;
                    }
                }
                else
                {
                    vSQL.Clear();
                    vSQL.Add("select XLXSBJDYZZ6_BJSLXX,XLXSBJDYZZ6_BJSLSX ");
                    vSQL.Add("from XLXSBJDYZZ6 ");
                    vSQL.Add("where XLXSBJDYZZ6_JGBID=:pJGBID and XLXSBJDYZZ6_YZID=:pYZID ");
                    // Excludes the row stored under the OLD bounds, so moving 0~100 to 0~150 is
                    // not reported as overlapping itself.
                    vSQL.Add(" and (XLXSBJDYZZ6_BJSLXX<>:pOLDBJSLXX or XLXSBJDYZZ6_BJSLSX<>:pOLDBJSLSX) ");
                    vSQL.Add(" and ((XLXSBJDYZZ6_BJSLXX>=:pBJSLXX ");
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.Add("   and XLXSBJDYZZ6_BJSLXX<:pBJSLSX ");
                    }
                    vSQL.Add("        ) ");
                    vSQL.Add("     or (");
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.Add("     XLXSBJDYZZ6_BJSLSX>0 and XLXSBJDYZZ6_BJSLSX>:pBJSLXX and XLXSBJDYZZ6_BJSLSX<=:pBJSLSX ");
                    }
                    else
                    {
                        vSQL.Add("     (XLXSBJDYZZ6_BJSLSX>0 and XLXSBJDYZZ6_BJSLSX>:pBJSLXX) or (XLXSBJDYZZ6_BJSLSX=0) ");
                    }
                    vSQL.Add("        ) ");
                    vSQL.Add("     or (XLXSBJDYZZ6_BJSLXX<:pBJSLXX and (XLXSBJDYZZ6_BJSLSX=0 or XLXSBJDYZZ6_BJSLSX>:pBJSLSX))");
                    vSQL.Add("      ) ");
                    vSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    vSQL.ParamByName("pYZID").Value = TJYZList[i].Split('|')[0];
                    vSQL.ParamByName("pOLDBJSLXX").Value = txtOLD_BJSLXX.Value;
                    vSQL.ParamByName("pOLDBJSLSX").Value = txtOLD_BJSLSX.Value;
                    vSQL.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    if (txtBJSLSX.Value != 0)
                    {
                        vSQL.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    }
                    System.Data.DataSet ds = vDB.OpenDataSet(vSQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string strBJSL = "";
                        if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLSX"].ToString()) != 0.0)
                            strBJSL = ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLSX"].ToString().Trim() + sBJSLDW;
                        else
                            strBJSL = ds.Tables[0].Rows[0]["XLXSBJDYZZ6_BJSLXX"].ToString().Trim() + "～--" + sBJSLDW;
                        ShowMessage(string.Format("因子{1}与已有报价数量区间【{0}】的记录有交集，不允许保存！", strBJSL, TJYZList[i].Replace("(X)", "")));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Maintainer and time are refreshed to the saving user and the current time before the
        /// base save runs.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //更新状态
            txtOLD_BJSLXX.Value = this.txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = this.txtBJSLSX.Value.ToString().Trim();

            string BJDestination_JGBID = this.txtJGBID.Value.Trim();
            string BJSLXX = this.txtBJSLXX.Value.ToString().Trim();
            string BJSLSX = this.txtBJSLSX.Value.ToString().Trim();

            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDB);
            vSQL.Clear();
            //先删除原来此单据的因子明细记录。
            vSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and  XLXSBJDYZZ{0}_BJSLSX=:pBJSLSX and XLXSBJDYZZ{0}_BJSLXX=:pBJSLXX ", 6));
            vSQL.ParamByName("pJGBID").Value = BJDestination_JGBID;
            vSQL.ParamByName("pBJSLSX").Value = this.txtBJSLSX.Value;
            vSQL.ParamByName("pBJSLXX").Value = this.txtBJSLXX.Value;
            vDB.ExecSQL(vSQL);
            //保存因子明细
            string[] BJCBYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            // One timestamp is taken for all inserted rows, so they share the same maintenance
            // time.
            DateTime t = DateTime.Now;
            for (int i = 0; i < BJCBYZList.Length; i++)
            {
                vSQL.Clear();
                vSQL.Add(string.Format("insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_BJSLSX, XLXSBJDYZZ{0}_BJSLXX, XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", 6));
                vSQL.Add(string.Format(" values(:pJGBID,:pBJSLSX, :pBJSLXX, :pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                vSQL.ParamByName("pJGBID").Value = BJDestination_JGBID;
                // Bounds are bound here as trimmed text, while the delete above binds the numeric
                // box values.
                vSQL.ParamByName("pBJSLSX").Value = BJSLSX;
                vSQL.ParamByName("pBJSLXX").Value = BJSLXX;
                vSQL.ParamByName("pWHR").Value = tSession.UserName;
                vSQL.ParamByName("pWHRID").Value = tSession.UserId;
                vSQL.ParamByName("pWHSJ").Value = t;

                for (int j = 1; j <= 20; j++)
                {
                    string flag = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox gtNTxt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    // Entries without a "BJnn|" prefix for n from 1 to 20 insert nothing; each
                    // matching entry inserts one row.
                    if (BJCBYZList[i].StartsWith(flag))
                    {
                        // The id is stored as "BJnn" without the '|', the form LoadRecord compares
                        // against.
                        vSQL.ParamByName("pYZID").Value = flag.TrimEnd('|');
                        vSQL.ParamByName("pYZZ").Value = gtNTxt.Value;
                        vDB.ExecSQL(vSQL);
                    }
                }
            }
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Runs only on the first request; after that the hidden field keeps FirstYZID, which
        /// LoadRecord uses as the factor key on postback.
        /// </summary>
        private void InitControls()
        {
            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// For each listed factor, the label becomes the entry text without its "BJnn|" prefix and
        /// "(X)", plus a full-width colon, HTML-encoded. The number of decimals comes from the
        /// entry's ending: for "BJ05|Rate(X)" the label is "Rate：" and txtTJYZ5 gets 4 decimals. An
        /// ending of "(%)" or "(元)" gives 2 decimals, and any other ending keeps the control's
        /// default.
        /// </summary>
        private void SetTJYZLable()
        {
            string[] TJYZList = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < TJYZList.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string flag = "BJ" + j.ToString().PadLeft(2, '0')+"|";
                    gtNumTextBox gtNTxt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
										gtLabel lblBJSLDW = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (TJYZList[i].StartsWith(flag))
                    {
                        // Replace removes every occurrence of the prefix and of "(X)", not only
                        // the first.
                        string name = TJYZList[i].Replace(flag,"").Replace("(X)","") + "：";
                        lblBJSLDW.Text = HttpUtility.HtmlEncode(name);
                        if (TJYZList[i].EndsWith("(%)") || TJYZList[i].EndsWith("(元)"))
                        {
                            gtNTxt.DecimalPlaces = 2;
                        }
                        else if(TJYZList[i].EndsWith("(X)"))
                        {
                            gtNTxt.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }
    }
}
